/*
 * Builds a strip of eight toggle buttons and reports each state change through a bubbling
 * ButtonClick routed event. UserControl_Loaded fills a new ToolChilds collection with buttons of
 * type Record, Camera, Tool, Background, RecordEnd, Edit, Recsource and PicInsert. Each gets four
 * state images and a tooltip, and is then moved into wp with Checked and Unchecked wired to
 * item_Checked. item_Checked re-raises the change from this control with the toggled button as the
 * source.
 */
using evreRelClassBase.BaseControl;
using evreRelClassBase.BaseControl.ToggleButtonControl;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomePageUserControls
{
    /// <summary>
    /// UpToggleToolUC.xaml 的交互逻辑
    /// </summary>
    public partial class UpToggleToolUC : UserControl
    {

        public UpToggleToolUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 数据源依赖属性
        /// </summary>
        public static readonly DependencyProperty ToolChildsProperty =
            DependencyProperty.Register("ToolChilds", typeof(ObservableCollection<ToggleButtonControl>),
            typeof(UpToggleToolUC), new PropertyMetadata(new ObservableCollection<ToggleButtonControl>(), OnIsDefaultChanged));

        /// <summary>
        /// 数据源
        /// </summary>
        public ObservableCollection<ToggleButtonControl> ToolChilds
        {
            // Reads return the registered default until UserControl_Loaded gives this control its
            // own collection. That default is one collection object shared across all
            // UpToggleToolUC instances.
            get { return (ObservableCollection<ToggleButtonControl>)this.GetValue(ToolChildsProperty); }
            set { this.SetValue(ToolChildsProperty, value); }
        }
        /// <summary>
        /// Nothing runs on change: a ToolChilds assigned after Loaded is stored but never shown,
        /// because wp is filled only in UserControl_Loaded.
        /// </summary>
        private static void OnIsDefaultChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Every Loaded run starts over with new button objects. Any checked state, and whether
        /// RecordEnd is enabled, returns to these initial values whenever the event fires again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Any collection a host assigned earlier is replaced here.
            ToolChilds = new ObservableCollection<ToggleButtonControl>();
            ToggleButtonControl btnRecord = new ToggleButtonControl();
            // Handlers of ButtonClick receive this button as the source and can branch on
            // ButtonType.
            btnRecord.ButtonType = ToolBarButtonType.Record;
            // Each path points into the evreRelClassBase assembly's UpUCImages folder, one image
            // per state named by the receiving property.
            btnRecord.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_record_click.png";
            btnRecord.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_record_nor.png";
            btnRecord.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_record_mov.png";
            btnRecord.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_record_udo.png";
            btnRecord.ToolTip = "录制/暂停";
            ToolChilds.Add(btnRecord);

            ToggleButtonControl btnCamera = new ToggleButtonControl();
            btnCamera.ButtonType = ToolBarButtonType.Camera;
            btnCamera.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_camera_click.png";
            btnCamera.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_camera_nor.png";
            btnCamera.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_camera_mov.png";
            btnCamera.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_camera_udo.png";
            btnCamera.ToolTip = "摄像头";
            // Camera is the only button given a Name, so it alone can also be picked out by
            // comparing the source's Name with this string.
            btnCamera.Name = "camera";
            ToolChilds.Add(btnCamera);

            ToggleButtonControl btnTool = new ToggleButtonControl();
            btnTool.ButtonType = ToolBarButtonType.Tool;
            btnTool.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_toolkit_click.png";
            btnTool.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_toolkit_nor.png";
            btnTool.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_toolkit_mov.png";
            btnTool.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_toolkit_udo.png";
            btnTool.ToolTip = "工具";
            ToolChilds.Add(btnTool);

            ToggleButtonControl btnBackground = new ToggleButtonControl();
            btnBackground.ButtonType = ToolBarButtonType.Background;
            btnBackground.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_background_click.png";
            btnBackground.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_background_nor.png";
            btnBackground.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_background_mov.png";
            btnBackground.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_background_udo.png";
            btnBackground.ToolTip = "背景";
            ToolChilds.Add(btnBackground);

            ToggleButtonControl btnEnd = new ToggleButtonControl();
            btnEnd.ButtonType = ToolBarButtonType.RecordEnd;
            btnEnd.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_end_click.png";
            btnEnd.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_end_nor.png";
            btnEnd.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_end_mov.png";
            btnEnd.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_end_udo.png";
            btnEnd.ToolTip = "结束";
            // RecordEnd starts disabled, so it cannot be toggled and raises no ButtonClick until
            // other code enables it.
            btnEnd.IsEnabled = false;
            ToolChilds.Add(btnEnd);

            ToggleButtonControl btnEditor = new ToggleButtonControl();
            btnEditor.ButtonType = ToolBarButtonType.Edit;
            btnEditor.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_editor_click.png";
            btnEditor.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_editor_nor.png";
            btnEditor.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_editor_mov.png";
            btnEditor.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_editor_udo.png";
            btnEditor.ToolTip = "编辑";
            ToolChilds.Add(btnEditor);


            ToggleButtonControl btnResources = new ToggleButtonControl();
            btnResources.ButtonType = ToolBarButtonType.Recsource;
            btnResources.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_resources_click.png";
            btnResources.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_resources_nor.png";
            btnResources.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_resources_mov.png";
            btnResources.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_resources_udo.png";
            btnResources.ToolTip = "资源";
            ToolChilds.Add(btnResources);

            ToggleButtonControl btninsert = new ToggleButtonControl();
            btninsert.ButtonType = ToolBarButtonType.PicInsert;
            btninsert.ButtonClickImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_insert_click.png";
            btninsert.ButtonImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_insert_nor.png";
            btninsert.ButtonIsOverImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_insert_mov.png";
            btninsert.ButtonEnableImagePath = "/evreRelClassBase;component/Images/UpUCImages/button_insert_udo.png";
            btninsert.ToolTip = "插入图片";
            ToolChilds.Add(btninsert);

            // Clearing before the loop keeps buttons from an earlier Loaded run out of wp.
            wp.Children.Clear();
            // With eight buttons just added, this test always passes.
            if (ToolChilds != null && ToolChilds.Count > 0)
            {
                // No button was set checked above, so the strip starts with none selected.
                foreach (ToggleButtonControl item in ToolChilds)
                {
                    // Every button is tagged ControlPosition.ToolBarButtonType. Handlers that read Tag from the
                    // event source get this value.
                    item.Tag = ControlPosition.ToolBarButtonType;
                    // One handler serves both Checked and Unchecked. The raised ButtonClick does
                    // not say which happened, so listeners read the button's own checked state.
                    item.Checked += new RoutedEventHandler(item_Checked);
                    item.Unchecked += new RoutedEventHandler(item_Checked);
                    wp.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// 按钮点击Router定义
        /// </summary>
        public static readonly RoutedEvent ButtonClickEvent = EventManager.RegisterRoutedEvent(
     "ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventArgs), typeof(UpToggleToolUC));
        /// <summary>
        /// 按钮点击Router事件
        /// </summary>
        public event RoutedEventHandler ButtonClick
        {
            // Subscribing through AddHandler makes this a routed event, which ancestors can also
            // catch while it bubbles.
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
            // Building fresh args with ButtonClickEvent and the Checked event's OriginalSource
            // makes the toggled button, not this control, the source seen by handlers.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UpToggleToolUC.ButtonClickEvent, e.OriginalSource);
            // The incoming Checked or Unchecked event stays unhandled and continues bubbling
            // separately from this one.
            RaiseEvent(newEventArgs);
        }
    }
}
