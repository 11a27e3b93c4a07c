/*
 * Keeps three mutually exclusive background choices (a colour, a numbered system image and a local
 * PNG path) as dependency properties, and reports the active one through BackGroundSelectedChange.
 * Each property's changed callback resets the other two to their "nothing chosen" values (the
 * colour #FF18311B, index 0, the empty string) and then dispatches. Each callback returns early on
 * its own "nothing chosen" value, so those resets never raise a second event. Click handlers for
 * the colour swatches, the colour dialog, the image buttons and the file dialog feed these
 * properties. Init sets them from a stored choice and switches the tab. Tab switches are mirrored
 * into SelectedOption and re-raised as the bubbling TabItemChange routed event.
 */
using evreRelClassBase;
using evreRelClassBase.BaseControl;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolBackgroundPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolBackgroundPanel : UserControl
    {
        #region 事件处理器
        /// <summary>
        /// Called with the background kind and its value: a Color for ColorType, an int index for
        /// ImageType, a string path for LocalType.
        /// </summary>
        public delegate void BackGroundSelectedChangeDelegate(object sender, BBBackGroundType type, object ChangeObj);//驱动BackGroudSelectedChange事件的委托类型
        /// <summary>
        /// 画布变化时派发
        /// </summary>
        public BackGroundSelectedChangeDelegate BackGroundSelectedChange = null;
        #endregion

        #region Tabpanel下拉框Change事件
        /// <summary>
        /// Bubble routing lets any ancestor element handle a tab change through AddHandler, not
        /// only code that holds a reference to this panel.
        /// </summary>
        public static readonly RoutedEvent TabItemChangeEvent = EventManager.RegisterRoutedEvent("TabItemChange", RoutingStrategy.Bubble, typeof(RoutedEventArgs), typeof(HomeToolBackgroundPanel));
        //声明事件
        public event RoutedEventHandler TabItemChange
        {
            add { this.AddHandler(TabItemChangeEvent, value); }
            remove { this.RemoveHandler(TabItemChangeEvent, value); }
        }
        #endregion

        #region 颜色选择器
        /// <summary>
        /// 当前选择的颜色
        /// </summary>
        [System.ComponentModel.Description("当前颜色")]
        [System.ComponentModel.Browsable(false)]
        public System.Windows.Media.Color CurrentColor
        {
            get { return (System.Windows.Media.Color)GetValue(CurrentColorProperty); }
            set { SetValue(CurrentColorProperty, value); }
        }

        /// <summary>
        /// The default colour doubles as the "no colour chosen" marker: the other selectors write
        /// it back, and both OnCurrentColorChanged and ColorPanel_MouseLeftButtonDown treat this
        /// exact value specially.
        /// </summary>
        public static readonly DependencyProperty CurrentColorProperty = DependencyProperty.Register("CurrentColor", typeof(System.Windows.Media.Color), typeof(HomeToolBackgroundPanel), new PropertyMetadata(System.Windows.Media.ColorConverter.ConvertFromString("#FF18311B"), new PropertyChangedCallback(OnCurrentColorChanged)));

        /// <summary>
        /// 当颜色控件的当前数值改变时的函数
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnCurrentColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == e.NewValue)
                return;

            // Other selectors reset the colour to this value; returning here keeps those resets
            // from dispatching a ColorType change.
            if ((System.Windows.Media.Color)e.NewValue == (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF18311B"))
                return;

            // The four image buttons are cleared here because the index callback returns early on
            // 0 and never touches the buttons. For example, picking red while image 3 is active
            // deselects btnBg3 and sets the index to 0 and the path to empty, neither of which
            // dispatches, and then dispatches ColorType with red.
            HomeToolBackgroundPanel CurrentHomeToolBackgroundPanel = (HomeToolBackgroundPanel)d;
            //更新图片选择
            CurrentHomeToolBackgroundPanel.btnBg1.IsSelected = false;
            CurrentHomeToolBackgroundPanel.btnBg2.IsSelected = false;
            CurrentHomeToolBackgroundPanel.btnBg3.IsSelected = false;
            CurrentHomeToolBackgroundPanel.btnBg4.IsSelected = false;
            CurrentHomeToolBackgroundPanel.CurrentSysBgIndex = 0;
            //更新本地图片选择
            CurrentHomeToolBackgroundPanel.CurrentLocalImageBgURI = string.Empty;
            if (CurrentHomeToolBackgroundPanel.BackGroundSelectedChange != null)
            {
                //派发事件
                CurrentHomeToolBackgroundPanel.BackGroundSelectedChange(CurrentHomeToolBackgroundPanel, BBBackGroundType.ColorType, CurrentHomeToolBackgroundPanel.CurrentColor);
            }
        }

        /// <summary>
        /// One dialog instance is kept for the panel's lifetime, so each opening starts from the
        /// colour last confirmed in it.
        /// </summary>
        private System.Windows.Forms.ColorDialog SysColorDia = new System.Windows.Forms.ColorDialog();
        #endregion

        #region 背景塔片选择
        /// <summary>
        /// 当前系统图片背景索引
        /// </summary>
        [System.ComponentModel.Description("当前系统图片背景索引")]
        [System.ComponentModel.Browsable(false)]
        public int CurrentSysBgIndex
        {
            get { return (int)GetValue(CurrentSysBgIndexProperty); }
            set { SetValue(CurrentSysBgIndexProperty, value); }
        }

        /// <summary>
        /// 0 means no system image is selected; the image buttons set 1 to 4.
        /// </summary>
        public static readonly DependencyProperty CurrentSysBgIndexProperty = DependencyProperty.Register("CurrentSysBgIndex", typeof(int), typeof(HomeToolBackgroundPanel), new PropertyMetadata(0, new PropertyChangedCallback(OnCurrentSysBgIndexChanged)));

        /// <summary>
        /// 当选择的系统图片发生改变时调用函数
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnCurrentSysBgIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == e.NewValue)
                return;
            // Index 0 is the reset value written by the colour and local-image paths, so it must
            // not dispatch ImageType.
            if ((int)e.NewValue == 0)
                return;
            // Trace for picking image 2 while red is active: the colour is reset to the marker and
            // its callback returns early, the path is emptied and its callback returns early on
            // empty, then ImageType is dispatched with 2. The buttons are not changed here;
            // SelectButton_ButtonSelected clears them before it sets the index.
            HomeToolBackgroundPanel CurrentHomeToolBackgroundPanel = (HomeToolBackgroundPanel)d;
            //更新颜色选择
            CurrentHomeToolBackgroundPanel.CurrentColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF18311B");
            //更新本地图片选择
            CurrentHomeToolBackgroundPanel.CurrentLocalImageBgURI = string.Empty;
            if (CurrentHomeToolBackgroundPanel.BackGroundSelectedChange != null)
            {
                //派发事件
                CurrentHomeToolBackgroundPanel.BackGroundSelectedChange(CurrentHomeToolBackgroundPanel, BBBackGroundType.ImageType, CurrentHomeToolBackgroundPanel.CurrentSysBgIndex);
            }
        }
        #endregion

        #region 用户背景选择
        /// <summary>
        /// 当前本地图片路径
        /// </summary>
        [System.ComponentModel.Description("当前本地图片路径")]
        [System.ComponentModel.Browsable(false)]
        public string CurrentLocalImageBgURI
        {
            get { return (string)GetValue(CurrentLocalImageBgURIProperty); }
            set { SetValue(CurrentLocalImageBgURIProperty, value); }
        }

        /// <summary>
        /// An empty string means no local image is selected.
        /// </summary>
        public static readonly DependencyProperty CurrentLocalImageBgURIProperty = DependencyProperty.Register("CurrentLocalImageBgURI", typeof(string), typeof(HomeToolBackgroundPanel), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnCurrentLocalImageBgURIChanged)));

        /// <summary>
        /// 当选择的本地图片发生改变时调用
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnCurrentLocalImageBgURIChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == e.NewValue)
                return;
            // Empty is the reset value written by the other selectors, so it must not dispatch
            // LocalType.
            if ((string)e.NewValue == string.Empty)
                return;

            // Unlike the colour callback, this one leaves the btnBg buttons as they are, so
            // btnAddLocalImage_Click clears them itself before setting the path.
            HomeToolBackgroundPanel CurrentHomeToolBackgroundPanel = (HomeToolBackgroundPanel)d;
            //更新颜色选择
            CurrentHomeToolBackgroundPanel.CurrentColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF18311B");

            //更新图片选择
            CurrentHomeToolBackgroundPanel.CurrentSysBgIndex = 0;

            if (CurrentHomeToolBackgroundPanel.BackGroundSelectedChange != null)
            {
                //派发事件
                CurrentHomeToolBackgroundPanel.BackGroundSelectedChange(CurrentHomeToolBackgroundPanel, BBBackGroundType.LocalType, CurrentHomeToolBackgroundPanel.CurrentLocalImageBgURI);
            }
        }
        #endregion


        /// <summary>
        /// Follows the tab chosen in TabItem_Select and starts at ColorType; Init changes the tab
        /// and the property but does not assign this value directly.
        /// </summary>
        public BBBackGroundType SelectedOption { get; set; } = BBBackGroundType.ColorType;

        /// <summary>
        /// Restores a saved selection. obj must be a Color, int or string matching type, or the
        /// cast throws InvalidCastException. The assignment runs the property's changed callback,
        /// so a value that differs from the current one and is not the "nothing chosen" value also
        /// dispatches BackGroundSelectedChange. An unknown type does nothing.
        /// </summary>
        public void Init(BBBackGroundType type, object obj)
        {
            switch(type)
            {
                case BBBackGroundType.ColorType:
                    {
                        this.tabPanel.SelectedIndex = 0;
                        this.CurrentColor = (System.Windows.Media.Color)obj;
                    }
                    break;
                case BBBackGroundType.ImageType:
                    {
                        this.tabPanel.SelectedIndex = 1;
                        this.CurrentSysBgIndex = (int)obj;
                    }
                    break;
                case BBBackGroundType.LocalType:
                    {
                        this.tabPanel.SelectedIndex = 2;
                        this.CurrentLocalImageBgURI = (string)obj;
                    }
                    break;
            }
        }

        public HomeToolBackgroundPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// TabPanel项选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_Select(object sender, RoutedEventArgs e)
        {
            // Indexes 0, 1 and 2 map to the three kinds; any other index leaves SelectedOption
            // unchanged but still raises TabItemChange.
            switch (this.tabPanel.SelectedIndex)
            {
                // 纯色背景
                case 0:
                    SelectedOption = BBBackGroundType.ColorType;
                    break;

                // 图片背景
                case 1:
                    SelectedOption = BBBackGroundType.ImageType;
                    break;

                // 本地图片
                case 2:
                    SelectedOption = BBBackGroundType.LocalType;
                    break;
            }
            // The new args keep the incoming OriginalSource, so listeners can see which element
            // started the change.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(HomeToolBackgroundPanel.TabItemChangeEvent, e.OriginalSource);
            RaiseEvent(newEventArgs);
        }

        #region 纯色背景
        /// <summary>
        /// 选择一种颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.colorPanelCurrent.Color = ((ColorPanel)sender).Color;
            // OnCurrentColorChanged returns early when the marker colour itself is chosen, so for
            // that case the reset of the image buttons, the index and the path, and the ColorType
            // dispatch, are repeated here.
            if (((ColorPanel)sender).Color == (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF18311B"))
            {
                //更新图片选择
                btnBg1.IsSelected = false;
                btnBg2.IsSelected = false;
                btnBg3.IsSelected = false;
                btnBg4.IsSelected = false;
                CurrentSysBgIndex = 0;
                //更新本地图片选择
                CurrentLocalImageBgURI = string.Empty;
                if (BackGroundSelectedChange != null)
                {
                    //派发事件
                    BackGroundSelectedChange(this, BBBackGroundType.ColorType, CurrentColor);
                }
            }
        }
        /// <summary>
        /// 打开更多颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoreColor_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the dialog closes; Cancel leaves the current colour
            // untouched.
            System.Windows.Forms.DialogResult result = SysColorDia.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog returns a System.Drawing colour, which ColorConverterHelp turns into
                // the WPF Media colour this panel works with.
                this.colorPanelCurrent.Color = ColorConverterHelp.ConvertToMediaColor(SysColorDia.Color);
            }
        }
        #endregion

        #region 背景图片
        /// <summary>
        /// 选中一张图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectButton_ButtonSelected(object sender, EventArgs e)
        {
            //更新背景序号
            int pageIndex = Convert.ToInt32(((sender as SelectButton).Tag));
            // Tag values 1 to 4 pick the button. Each case deselects the other three so only one
            // stays selected, then sets the index, which dispatches ImageType. A Tag outside 1 to
            // 4, including a missing Tag that converts to 0, does nothing. Picking the index that
            // is already active raises nothing, because WPF skips the callback when the value does
            // not change.
            switch (pageIndex)
            {
                case 1:
                    this.btnBg2.IsSelected = false;
                    this.btnBg3.IsSelected = false;
                    this.btnBg4.IsSelected = false;
                    this.CurrentSysBgIndex = 1;
                    break;
                case 2:
                    this.btnBg1.IsSelected = false;
                    this.btnBg3.IsSelected = false;
                    this.btnBg4.IsSelected = false;
                    this.CurrentSysBgIndex = 2;
                    break;
                case 3:
                    this.btnBg1.IsSelected = false;
                    this.btnBg2.IsSelected = false;
                    this.btnBg4.IsSelected = false;
                    this.CurrentSysBgIndex = 3;
                    break;
                case 4:
                    this.btnBg1.IsSelected = false;
                    this.btnBg2.IsSelected = false;
                    this.btnBg3.IsSelected = false;
                    this.CurrentSysBgIndex = 4;
                    break;
            }
        }
        #endregion

        #region 本地图片设置
        /// <summary>
        /// 加载本地背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddLocalImage_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDia = new System.Windows.Forms.OpenFileDialog();
            fileDia.DefaultExt = ".png";   //设置默认扩展名
            // The filter offers only .png files.
            fileDia.Filter = "(背景)|*.png";
            if (fileDia.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.btnBg1.IsSelected = false;
                this.btnBg2.IsSelected = false;
                this.btnBg3.IsSelected = false;
                this.btnBg4.IsSelected = false;
                this.CurrentSysBgIndex = 0;
                // GetFullPath stores an absolute path. Setting it runs
                // OnCurrentLocalImageBgURIChanged, which resets the colour and dispatches
                // LocalType with this path. Picking the same file again dispatches nothing.
                this.CurrentLocalImageBgURI = System.IO.Path.GetFullPath(fileDia.FileName);
            }
        }
        #endregion


    }
}
