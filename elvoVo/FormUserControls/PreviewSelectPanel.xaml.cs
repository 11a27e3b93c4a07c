/*
 * A selectable thumbnail tile. The Preview element goes into the view container with a black
 * background behind it, and the border is 1 while the mouse is over the tile or the tile is
 * selected, and 0 otherwise. Releasing the left button sets IsSelected, and the change callback
 * raises Select only when the value becomes true. A click never clears the selection, so
 * deselecting is done from outside by setting IsSelected to false. Index and Text are values for
 * the owner to set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace elvoVo.FormUserControls {
    /// <summary>
    /// PreviewSelectPanel.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewSelectPanel : ContentControl {
        /// <summary>
        /// Defaults to -1 until the owner assigns a position.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.Register("Index", typeof(int), typeof(PreviewSelectPanel), new PropertyMetadata(-1));
        /// <summary>
        /// 控件索引
        /// </summary>
        [System.ComponentModel.Description("控件索引")]
        public int Index {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so setting true on an already
        /// selected tile raises no Select.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(PreviewSelectPanel), new PropertyMetadata(false, OnSelectedChanged));
        /// <summary>
        /// 控件是否被选中
        /// </summary>
        [System.ComponentModel.Description("控件是否被选中")]
        public bool IsSelected {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty PreviewProperty = DependencyProperty.Register("Preview", typeof(UIElement), typeof(PreviewSelectPanel), new PropertyMetadata(null, OnPreviewChanged));
        /// <summary>
        /// 预览面板
        /// </summary>
        [System.ComponentModel.Description("预览面板")]
        public UIElement Preview {
            get { return (UIElement)GetValue(PreviewProperty); }
            set { SetValue(PreviewProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(PreviewSelectPanel), new PropertyMetadata(string.Empty));
        /// <summary>
        /// 控件文本
        /// </summary>
        [System.ComponentModel.Description("控件文本")]
        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public event RoutedEventHandler Select;

        private static void OnSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            PreviewSelectPanel preview = (PreviewSelectPanel)d;
            // Selection forces the border on and then raises Select with the tile as sender, which
            // PreviewViewer uses to clear the previously selected tile.
            if ((bool)e.NewValue) {
                preview.BorderThickness = new Thickness(1);
                // 发布选择事件
                if (preview.Select != null)
                    preview.Select(preview, new RoutedEventArgs());
            } else {
                // On deselection the border stays while the pointer is still over the tile,
                // keeping the same hover rule as OnMouseEnter and OnMouseLeave.
                if (!preview.IsMouseOver)
                    preview.BorderThickness = new Thickness(0);
            }
        }

        /// <summary>
        /// 预览面板
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnPreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            PreviewSelectPanel preview = (PreviewSelectPanel)d;
            // A null preview removes the child and the black background together, so an empty tile
            // shows neither.
            UIElement ele = (UIElement)e.NewValue; 
            preview.view.Child = ele;
            preview.brdBackground.Background = ele == null ? null : new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// 选中预览面板
        /// </summary>
        public PreviewSelectPanel() {
            InitializeComponent();
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e) {
            base.OnMouseEnter(e);
            // Hovering always shows the border; OnMouseLeave removes it only when the tile is not
            // selected.
            BorderThickness = new Thickness(1);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e) {
            base.OnMouseLeave(e);
            if (!IsSelected)
                BorderThickness = new Thickness(0);
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e) {
            base.OnMouseLeftButtonUp(e);
            // Clicking an already selected tile changes nothing, so Select is not raised again.
            IsSelected = true;
        }

        public Image getImage() {
            // Returns null when the preview is not an Image, and also when it is null.
            return view.Child as Image;
        }
    }
}
