/*
 * Combines several child tool controls into one menu and passes their events outward. On Loaded it
 * subscribes to the ButtonClick events of toolMidUp, toolMidDown and toolBigCircle, and re-raises
 * each one as this control's own bubbling ButtonClick routed event. Clicks from toolHead and
 * toolBottom go to the HeadButtonClick and BottomButtonClick fields that a host assigns.
 */
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomePageUserControls
{
    /// <summary>
    /// MainMenuToolUC.xaml 的交互逻辑
    /// </summary>
    public partial class MainMenuToolUC : UserControl
    {
        public RoutedEventHandler HeadButtonClick = null;
        public RoutedEventHandler BottomButtonClick = null;
        public MainMenuToolUC()
        {
            InitializeComponent();
            // Bindings in this control's markup that name no other source resolve against the
            // control itself.
            this.DataContext = this;
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps one subscription per handler when Loaded runs again, as
            // it can when the control is re-added to a visual tree. Removal with a fresh delegate
            // works because delegates compare equal by target and method.
            toolMidUp.ButtonClick -= new RoutedEventHandler(ToolBarButtonClick);
            toolMidDown.ButtonClick -= new RoutedEventHandler(ToolBarButtonClick);
            toolBigCircle.ButtonClick -= new RoutedEventHandler(ToolBarButtonClick);

            toolMidUp.ButtonClick += new RoutedEventHandler(ToolBarButtonClick);
            toolMidDown.ButtonClick += new RoutedEventHandler(ToolBarButtonClick);
            toolBigCircle.ButtonClick += new RoutedEventHandler(ToolBarButtonClick);

            toolHead.HeadButtonClick -= new RoutedEventHandler(toolHeadButtonClick);
            toolHead.HeadButtonClick += new RoutedEventHandler(toolHeadButtonClick);

            toolBottom.BottomButtonClick -= new RoutedEventHandler(toolBottomButtonClick);
            toolBottom.BottomButtonClick += new RoutedEventHandler(toolBottomButtonClick);
        }

        /// <summary>
        /// 按钮点击Router定义
        /// </summary>
        public static readonly RoutedEvent ButtonClickEvent = EventManager.RegisterRoutedEvent(
     "ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventArgs), typeof(MainMenuToolUC));
        /// <summary>
        /// 按钮点击Router事件
        /// </summary>
        public event RoutedEventHandler ButtonClick
        {
            add { this.AddHandler(ButtonClickEvent, value); }
            remove { this.RemoveHandler(ButtonClickEvent, value); }
        }

        private void ToolBarButtonClick(object sender, RoutedEventArgs e)
        {
            // The new args keep the child's original source, so listeners of this ButtonClick can
            // identify the pressed button.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(MainMenuToolUC.ButtonClickEvent, e.OriginalSource);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Forwards the head click unchanged; with HeadButtonClick null it is dropped.
        /// </summary>
        void toolHeadButtonClick(object sender, RoutedEventArgs e)
        {
            if (HeadButtonClick != null)
            {
                HeadButtonClick(sender, e);
            }
        }

        void toolBottomButtonClick(object sender, RoutedEventArgs e)
        {
            if (BottomButtonClick != null)
            {
                BottomButtonClick(sender, e);
            }
        }
    }
}
