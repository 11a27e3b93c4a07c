/*
 * A paged strip of PreviewSelectPanel tiles. AddPreview creates a tile for each element, numbers
 * it by its position in plPreview and selects it. Any selection, whether made in code or through a
 * tile's Select event, moves the strip to the row holding that tile. Rows are paged by giving
 * plPreview a negative top margin of one viewer height per row. SelectPreview, GotoRow and Dispose
 * share intSelectIndex and intRowIndex, while Add and PreviewClick only pass clicks on to the
 * host.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace elvoVo.FormUserControls {
    /// <summary>
    /// PreviewViewer.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewViewer : UserControl {
        public static readonly DependencyProperty AllowAddProperty = DependencyProperty.Register("AllowAdd", typeof(bool), typeof(PreviewViewer), new PropertyMetadata(true, OnAllowAddChanged));
        /// <summary>
        /// 是否允许手动添加预览
        /// </summary>
        [System.ComponentModel.Description("是否允许手动添加预览")]
        public bool AllowAdd {
            get { return (bool)GetValue(AllowAddProperty); } 
            set { SetValue(AllowAddProperty, value); }
        }

        public event RoutedEventHandler Add;
        public event MouseButtonEventHandler PreviewClick;

        private static void OnAllowAddChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            PreviewViewer viewer = (PreviewViewer)d;
            // false collapses the add button so it takes no space; true shows it.
            viewer.btnAdd.Visibility = !(bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Tiles per row; it sets both the scroll viewer's maximum width and which row an index
        /// falls on.
        /// </summary>
        private int PREVIEW_ROWCOUNT = 4;    

        private int intSelectIndex = -1;
        private int intRowIndex = -1;
        public PreviewViewer() {
            InitializeComponent();
            // With an ItemWidth of 100, for example, the viewer is capped at 410: four tiles plus
            // 10 of slack.
            svPreview.MaxWidth = plPreview.ItemWidth * PREVIEW_ROWCOUNT+10;
        }

        private void PreviewSelectPanel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (PreviewClick != null) {
                PreviewClick(sender, e);
            }
        }

        private void PreviewSelectPanel_Select(object sender, RoutedEventArgs e) {
            // A tile selected by its own click is routed back here, so the old selection is
            // cleared and the row follows.
            SelectPreview((sender as PreviewSelectPanel).Index);
        }

        private void btnPreviousPage_Click(object sender, RoutedEventArgs e) {
            GotoRow(intRowIndex - 1);
        }

        private void btnNextPage_Click(object sender, RoutedEventArgs e) {
            GotoRow(intRowIndex + 1);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e) {
            if (Add != null)
                Add(this, e);
        }

        public void AddPreview(UIElement preview, string strPreview) {
            PreviewSelectPanel psp = new PreviewSelectPanel();
            // Each tile is exactly one viewer-height tall, which is what makes GotoRow's margin of
            // one ActualHeight per row line up.
            psp.SetBinding(HeightProperty, new Binding("ActualHeight") { Source = this, Mode = BindingMode.OneWay });
            // Index equals the count before adding, so the first tile gets 0 and each index
            // matches the tile's position in plPreview.Children while tiles are only appended.
            psp.Index = PreviewCount;
            psp.Margin = new Thickness(5, 0, 5, 0);
            psp.Preview = preview;
            psp.Text = strPreview;
            psp.MouseLeftButtonUp += new MouseButtonEventHandler(PreviewSelectPanel_MouseLeftButtonUp);
            psp.Select += new RoutedEventHandler(PreviewSelectPanel_Select);
            plPreview.Children.Add(psp);
            // Forcing layout lets plPreview.ActualHeight include the new tile before GotoRow reads
            // it.
            plPreview.UpdateLayout();
            // 显示翻页按钮
            btnPreviousPage.Visibility = Visibility.Visible;
            btnNextPage.Visibility = Visibility.Visible;
            // 显示预览面板
            svPreview.Visibility = Visibility.Visible;

            // Each added tile becomes the selection; its IsSelected turning true raises Select,
            // which calls SelectPreview again with the same index and returns at once.
            SelectPreview(psp.Index);
        }

        public PreviewSelectPanel GetPreview(int intIndex) 
        {
            try 
            {
                // An index out of range throws inside the collection and is returned as null.
                return (PreviewSelectPanel)plPreview.Children[intIndex];
            }catch {
                return null;
            }
        }

        public void SelectPreview(int intIndex) {
            // Selecting the current index again returns here, which also ends the call made from
            // the tile's Select event.
            if (intSelectIndex == intIndex) return;

            if (intSelectIndex >= 0) {
                try {
                    GetPreview(intSelectIndex).IsSelected = false;
                } catch { }
            }

            // 高亮选择项
            intSelectIndex = intIndex;
            // intSelectIndex is assigned before IsSelected is set, so the Select event raised by
            // this line finds the index already current.
            GetPreview(intSelectIndex).IsSelected = true;
            // Integer division picks the row: index 5 with four per row goes to row 1.
            GotoRow(intIndex / PREVIEW_ROWCOUNT);
        }

        public int PreviewCount {
            get { 
                return plPreview.Children.Count; 
            }
        }

        public void Dispose() {
            // Each tile's CustomImage closes its stream and deletes its file before the tiles are
            // removed.
            foreach (PreviewSelectPanel psp in plPreview.Children) {
                CustomImage img = psp.Preview as CustomImage;
                img.ImageDispose();
            }


            plPreview.Children.Clear();
            // Resetting both to -1 keeps the equality checks in SelectPreview and GotoRow from
            // skipping the next selection and row change.
            intSelectIndex = -1;
            intRowIndex = -1;
        }

        private void GotoRow(int intIndex) {
            if (intRowIndex == intIndex) return;

            Thickness th = plPreview.Margin;
            // Row n shifts the panel up by n viewer heights: row 2 in a viewer 120 high gives a
            // top margin of -240.
            th.Top = -ActualHeight * intIndex;
            plPreview.Margin = th;

            // Previous is enabled whenever the panel is shifted up; next is enabled while the
            // margin is above viewer height minus panel height, so with a viewer 120 high and a
            // panel 360 high, row 2 (-240) disables it.
            btnPreviousPage.IsEnabled = th.Top < 0;
            btnNextPage.IsEnabled = th.Top > this.ActualHeight - plPreview.ActualHeight;
            intRowIndex = intIndex;
        }
    }
}
