/*
 * Builds a strip of eight toggle buttons and reports their state changes upward as one routed
 * event. UserControl_Loaded creates a fresh ToolChilds collection with buttons of type
 * NiteWritePen, WritePen, Ereaser, Mouse, TextInsert, ShapeDrawing, Realia and SmallBlackboard.
 * Each button gets four image paths and a tooltip, and then goes into wp. Both Checked and
 * Unchecked on any button run item_Checked, which raises this control's bubbling ButtonClick with
 * the changed button as its source. The button set is fixed in code, so ToolChilds holds the
 * created buttons rather than taking input.
 */
using evreRelClassBase.BaseControl;
using evreRelClassBase.BaseControl.ToggleButtonControl;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace elvoVo.HomePageUserControls
{
    /// <summary>
    /// DownToggleToolUC.xaml 的交互逻辑
    /// </summary>
    public partial class DownToggleToolUC : UserControl
    {

        public DownToggleToolUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据源依赖属性
        /// </summary>
        public static readonly DependencyProperty ToolChildsProperty =
            DependencyProperty.Register("ToolChilds", typeof(ObservableCollection<ToggleButtonControl>),
            typeof(DownToggleToolUC), new PropertyMetadata(new ObservableCollection<ToggleButtonControl>(), OnIsDefaultChanged));

        /// <summary>
        /// 数据源
        /// </summary>
        public ObservableCollection<ToggleButtonControl> ToolChilds
        {
            // Until Loaded runs, the getter returns the metadata default, which is a single
            // collection instance shared by every DownToggleToolUC. Loaded then swaps in a
            // collection for this control alone.
            get { return (ObservableCollection<ToggleButtonControl>)this.GetValue(ToolChildsProperty); }
            set { this.SetValue(ToolChildsProperty, value); }
        }
        /// <summary>
        /// The change callback has an empty body, so assigning ToolChilds does not rebuild wp; only
        /// UserControl_Loaded puts buttons on screen.
        /// </summary>
        private static void OnIsDefaultChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Loaded can fire more than once, for example when the control is removed from a visual
        /// tree and added back. Each run builds eight new buttons and a new collection, and
        /// clearing wp first keeps the earlier buttons from staying beside them.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // Replacing the collection discards any ToolChilds value a host set before Loaded, so
            // callers cannot supply their own buttons this way.
            ToolChilds = new ObservableCollection<ToggleButtonControl>();
            ToggleButtonControl btnFluorescentPen = new ToggleButtonControl();
            // ButtonType is what tells the buttons apart for code that handles ButtonClick, since
            // item_Checked passes the button itself as the event source.
            btnFluorescentPen.ButtonType = ToolBarButtonType.NiteWritePen;
            // The four paths are relative pack paths into the evreRelClassBase assembly, one image
            // for each state named by the receiving property.
            btnFluorescentPen.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_Fluorescent-_click.png";
            btnFluorescentPen.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_Fluorescent-_nor.png";
            btnFluorescentPen.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_Fluorescent-_mov.png";
            btnFluorescentPen.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_Fluorescent-_udo.png";
            btnFluorescentPen.ToolTip = "荧光笔";
            ToolChilds.Add(btnFluorescentPen);
            ToggleButtonControl btnPen = new ToggleButtonControl();
            btnPen.ButtonType = ToolBarButtonType.WritePen;
            btnPen.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_pen_click.png";
            btnPen.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_pen_nor.png";
            btnPen.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_pen_mov.png";
            btnPen.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_pen_udo.png";
            btnPen.ToolTip = "笔";
            // The pen starts checked. This happens before the Checked handlers are attached
            // further down, so the initial selection raises no ButtonClick.
            btnPen.IsChecked = true;
            ToolChilds.Add(btnPen);
            ToggleButtonControl btnRubber = new ToggleButtonControl();
            btnRubber.ButtonType = ToolBarButtonType.Ereaser;
            btnRubber.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_rubber_click.png";
            btnRubber.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_rubber_nor.png";
            btnRubber.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_rubber_mov.png";
            btnRubber.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_rubber_udo.png";
            btnRubber.ToolTip = "橡皮";
            ToolChilds.Add(btnRubber);
            ToggleButtonControl btnMouse = new ToggleButtonControl();
            btnMouse.ButtonType = ToolBarButtonType.Mouse;
            btnMouse.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_mouse_click.png";
            btnMouse.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_mouse_nor.png";
            btnMouse.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_mouse_mov.png";
            btnMouse.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_mouse_udo.png";
            btnMouse.ToolTip = "鼠标";
            ToolChilds.Add(btnMouse);
            ToggleButtonControl btnText = new ToggleButtonControl();
            btnText.ButtonType = ToolBarButtonType.TextInsert;
            btnText.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_text_click.png";
            btnText.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_text_nor.png";
            btnText.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_text_mov.png";
            btnText.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_text_udo.png";
            btnText.ToolTip = "插入文本";
            ToolChilds.Add(btnText);
            ToggleButtonControl btnGraphics = new ToggleButtonControl();
            btnGraphics.ButtonType = ToolBarButtonType.ShapeDrawing;
            btnGraphics.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_graphics_click.png";
            btnGraphics.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_graphics_nor.png";
            btnGraphics.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_graphics_mov.png";
            btnGraphics.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_graphics_udo.png";
            btnGraphics.ToolTip = "添加图形";
            ToolChilds.Add(btnGraphics);
            ToggleButtonControl btnTools = new ToggleButtonControl();
            btnTools.ButtonType = ToolBarButtonType.Realia;
            btnTools.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_tool_click.png";
            btnTools.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_tool_nor.png";
            btnTools.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_tool_mov.png";
            btnTools.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_tool_udo.png";
            btnTools.ToolTip = "教具";
            ToolChilds.Add(btnTools);
            ToggleButtonControl btnBlackBoard = new ToggleButtonControl();
            btnBlackBoard.ButtonType = ToolBarButtonType.SmallBlackboard;
            btnBlackBoard.ButtonClickImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_blackboard_click.png";
            btnBlackBoard.ButtonImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_blackboard_nor.png";
            btnBlackBoard.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_blackboard_mov.png";
            btnBlackBoard.ButtonEnableImagePath = "/evreRelClassBase;component/Images/DownUCImages/button_blackboard_udo.png";
            btnBlackBoard.ToolTip = "小黑板";
            ToolChilds.Add(btnBlackBoard);

            // Clearing first also removes whatever children wp already held.
            wp.Children.Clear();
            // The check cannot fail here because eight items were just added; it only guards the
            // loop.
            if (ToolChilds != null && ToolChilds.Count > 0)
            {
                foreach (ToggleButtonControl item in ToolChilds)
                {
                    // Every button is tagged ControlPosition.ToolBarButtonType. Handlers that read Tag from the
                    // event source get this value.
                    item.Tag = ControlPosition.ToolBarButtonType;
                    // Checked and Unchecked share one handler, so a listener gets a ButtonClick
                    // for both directions and must read the source's checked state to tell them
                    // apart.
                    item.Checked += new RoutedEventHandler(item_Checked);
                    item.Unchecked += new RoutedEventHandler(item_Checked);
                    // Each button is subscribed only once per Loaded run, because the buttons are
                    // new objects every time.
                    wp.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// 按钮点击Router定义
        /// </summary>
        public static readonly RoutedEvent ButtonClickEvent = EventManager.RegisterRoutedEvent(
     "ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventArgs), typeof(DownToggleToolUC));

        /// <summary>
        /// 按钮点击Router事件
        /// </summary>
        public event RoutedEventHandler ButtonClick
        {
            // Going through AddHandler and RemoveHandler puts the event in the routed-event
            // system, so ancestors can also handle it with AddHandler as it bubbles.
            add { this.AddHandler(ButtonClickEvent, value); }
            remove { this.RemoveHandler(ButtonClickEvent, value); }
        }

        /// <summary>
        /// 按钮选择状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_Checked(object sender, RoutedEventArgs e)
        {
            // The new args use ButtonClickEvent and the Checked event's OriginalSource, so
            // handlers get the toggled button rather than this control as the source.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DownToggleToolUC.ButtonClickEvent, e.OriginalSource);
            // The original Checked or Unchecked event is not marked handled and keeps bubbling on
            // its own, so an ancestor listening for both may see two notifications.
            RaiseEvent(newEventArgs);
        }
    }
}
