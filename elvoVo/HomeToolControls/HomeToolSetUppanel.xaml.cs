/*
 * A settings window for screen recording that loads saved options from the user XML config into
 * its controls, keeps public properties in step with the controls as the user edits them, and
 * writes those properties back in apply. Loaded fills the combo-box item sources and the audio
 * device list first, then dataInitialization selects the saved indices, which also fires the
 * SelectionChanged handlers. A region picked through screenCaputre is stored in
 * LanlaLinCommon.CommonCapSize, which is shared with the rest of the program and saved as
 * VIDEORECT. OK applies and then hides the window, Cancel only hides it, and hiding keeps this
 * instance and its state for the next showing.
 */
using evreRelClassBase;
using evreRelClassMessage;
using RisCaptureLib;
using System;
using System.Collections;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolSetUppanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolSetUppanel : Window
    {
        /// <summary>
        /// Receives the watermark text box's value and the click's args.
        /// </summary>
        public delegate void AddWaterMarkDelegate(string waterMarkContent, EventArgs e);

        private Nullable<Size> lastSize;

        /// <summary>
        /// The position in this array is the saved RECORDMODE value: 0 is full-screen and 1 is
        /// region, and both cbRecordMode_SelectionChanged and apply test for these numbers.
        /// </summary>
        private static string[] strInitRecordMode = new string[] { "全屏录制", "区域录制" };
        /// <summary>
        /// VIDEOTYPEINDEX is saved as a position in this array, so 2 means .mp4, and reordering the
        /// array changes what existing saved values mean.
        /// </summary>
        private static string[] strInitVideoType = new string[] { ".flv", ".avi", ".mp4" };
        /// <summary>
        /// The saved RECORDTYPE index: 0 is video plus audio, 1 is video only.
        /// </summary>
        private static string[] strInitRecordType = new string[] { "视频+音频", "仅视频" };
        private readonly ScreenCaputre screenCaputre = new ScreenCaputre();
        public AddWaterMarkDelegate AddWaterEvent = null;
        /// <summary>
        /// Works on the CONFIG section of the main config file, not on the user config that the
        /// static XMLHelper calls read and write.
        /// </summary>
        private XMLHelper xmlConfig = new XMLHelper(PathHelper.GetConfigFile(),"CONFIG");
        private AForge.Video.DirectShow.FilterInfoCollection audioDevices; 
        private string userConfigFile = PathHelper.GetUserConfigFile();
        public int VideoModeIndex { get; set; }
        public string VideoPath { get; set; }
        public string VideoName { get; set; }
        public int VideoTypeIndex { get; set; }
        public Nullable<bool> IsMouseCapture { get; set; }
        public string UpLoadUrl { get; set; }
        public int RecordTypeIndex { get; set; }
        public int AudioSettingIndex { get; set; }
        public string WaterMark { get; set; }
        /// <summary>
        /// Stays false until the first cbRecordMode selection change, so selecting the saved mode
        /// during loading does not open the region picker.
        /// </summary>
        public bool IsRecordModeLoaded=false;
        /// <summary>
        /// Device names in enumeration order, so the saved AUDIOINDEX is a position in this list.
        /// </summary>
        private ArrayList audioDevicesName = new ArrayList();

        public HomeToolSetUppanel()
        {
            InitializeComponent();
            screenCaputre.ScreenCaputred += OnScreenCaputred;
            screenCaputre.ScreenCaputreCancelled += OnScreenCaputreCancelled;
        }

        #region Event

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left mouse button is down,
            // which is why the state is checked first.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.DragMove();

            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The item sources must be set before dataInitialization runs, or the saved
            // SelectedIndex values have no items to select.
            cbRecordMode.ItemsSource = strInitRecordMode;
            cbVideoType.ItemsSource = strInitVideoType;
            cbRecordType.ItemsSource = strInitRecordType;

           
            try
            {
                audioDevices = new AForge.Video.DirectShow.FilterInfoCollection(AForge.Video.DirectShow.FilterCategory.AudioInputDevice);
            }
            catch (Exception ee)
            {

                ErrorMessage.Show(ee.ToString());
            }
            
            // If enumeration threw above, audioDevices is still null and the list stays empty.
            if (audioDevices != null)
            foreach (AForge.Video.DirectShow.FilterInfo device in audioDevices)
            {
                audioDevicesName.Add(device.Name);
            } 
            cbAudioSetting.ItemsSource = audioDevicesName;

            // If reading or parsing the saved settings throws, the user config file is deleted and
            // loading is tried once more; a second failure is not caught here.
            try
            {
                dataInitialization();
            }
            catch (Exception)
            {
                Extension.DeleteFile(PathHelper.GetUserConfigFile());
                Thread.Sleep(1000);
                // The returned path is discarded; userConfigFile still holds the path taken when
                // the window was created.
                PathHelper.GetUserConfigFile();
                dataInitialization();
            }
        }

        private void dataInitialization()
        {
            // Each SelectedIndex assignment raises that box's SelectionChanged handler, which sets
            // the same property; the explicit assignment afterwards still sets the property when
            // the index is unchanged and no event fires.
            cbRecordMode.SelectedIndex = Convert.ToInt32(XMLHelper.ReadXMLValue(userConfigFile, "USER", "RECORDMODE"));
            VideoModeIndex = cbRecordMode.SelectedIndex;

            tbVideoPosition.Text = XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEOPATH");
            VideoPath = tbVideoPosition.Text;
            tbMicClassName.Text = XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEONAME");
            VideoName = tbMicClassName.Text;
            cbVideoType.SelectedIndex = Convert.ToInt32(XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEOTYPEINDEX")); 
            VideoTypeIndex = cbVideoType.SelectedIndex;
            ckbRecordMouse.IsChecked = Convert.ToBoolean(XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEOISMOUSECAPTURE"));
            IsMouseCapture = ckbRecordMouse.IsChecked;
            tbUpLoadPath.Text = XMLHelper.ReadXMLValue(userConfigFile, "USER", "UPLOADURL");     
            UpLoadUrl = tbUpLoadPath.Text;
           
            cbRecordType.SelectedIndex=Convert.ToInt32(XMLHelper.ReadXMLValue(userConfigFile, "USER", "RECORDTYPE"));
            RecordTypeIndex = cbRecordType.SelectedIndex;
            // With no audio devices, the box shows no selection but AudioSettingIndex becomes 0,
            // so apply saves AUDIOINDEX as 0.
            if (audioDevicesName.Count != 0)
            {
                cbAudioSetting.SelectedIndex = Convert.ToInt32(XMLHelper.ReadXMLValue(userConfigFile, "USER", "AUDIOINDEX"));
                AudioSettingIndex = cbAudioSetting.SelectedIndex;
            }
            else
            {
                cbAudioSetting.SelectedIndex = -1;
                AudioSettingIndex = 0;
            }
            tbWaterMark.Text = XMLHelper.ReadXMLValue(userConfigFile, "USER", "WATERMARK");
            // Expects "X,Y,W,H": for example "100,50,640,480" puts those numbers in the label and
            // sets CommonCapSize to Rect(100,50,640,480). Any other number of parts leaves
            // CommonCapSize as it was and shows its current values, and a part that is not an
            // integer makes int.Parse throw into Loaded's retry.
            var ss = XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEORECT");
            var rectList = ss.Split(',');
            var rect = LanlaLinCommon.CommonCapSize;
            if (rectList.Count() == 4)
            {
                lblRecordSquare.Content = "显示录制区域： X:" + rectList[0] + "  Y:" + rectList[1] + " W:" + rectList[2] +
                                          " H:" + rectList[3];
                LanlaLinCommon.CommonCapSize = new Rect(int.Parse(rectList[0]), int.Parse(rectList[1]), int.Parse(rectList[2]),
                    int.Parse(rectList[3]));
            }
            else
            {
                lblRecordSquare.Content = "显示录制区域： X:" + rect.X + "  Y:" + rect.Y + " W:" + rect.Width + " H:" + rect.Height;
            }
        }

        private void tbUpLoadPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpLoadUrl = tbUpLoadPath.Text;
        }   



        private void cbRecordMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VideoModeIndex = cbRecordMode.SelectedIndex;

            if (IsRecordModeLoaded)
            {
                // Choosing region mode (index 1) after loading opens the picker at once; the
                // picked region arrives in OnScreenCaputred and a cancel arrives in
                // OnScreenCaputreCancelled.
                if (VideoModeIndex == 1) screenCaputre.StartCaputre(30, lastSize);
            }
            else
            {
                IsRecordModeLoaded = true;
            }
        }

        private void cbVideoType_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            cbRecordMode.Text = "全屏录制";
            // Only the label is reset to zeros; CommonCapSize is not changed here.
            lblRecordSquare.Content = "显示录制区域： X:" + 0 + "  Y:" + 0 + " W:" + 0 + " H:" + 0;
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnScreenCaputreCancelled(object sender, EventArgs e)
        {
            // Puts focus back on this window once the capture is cancelled.
            this.Focus();
        }

        private void OnScreenCaputred(object sender, ScreenCaputredEventArgs e)
        {
            // The label takes its width and height from the captured bitmap, while the stored
            // rectangle uses ClipRegion's size; every value is truncated to int, so the saved
            // VIDEORECT parts stay integers that int.Parse can read.
            lblRecordSquare.Content = "显示录制区域： X:" + (int)e.ClipRegion.X + "  Y:" + (int)e.ClipRegion.Y + " W:" +(int)e.Bmp.Width + " H:" + (int)e.Bmp.Height;
            LanlaLinCommon.CommonCapSize=new Rect((int)e.ClipRegion.X  ,(int)e.ClipRegion.Y, (int)e.ClipRegion.Width, (int)e.ClipRegion.Height);
        }      

        private void lbSelectPosition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = "D:\\";
            // Only an OK result changes the path, and VideoPath is set along with the text box so
            // that apply saves the choice.
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tbVideoPosition.Text = folderBrowserDialog.SelectedPath;
                VideoPath = folderBrowserDialog.SelectedPath;
            }
        }

        private void cbAudioSetting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AudioSettingIndex = cbAudioSetting.SelectedIndex;
        }

        private void cbRecordType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RecordTypeIndex = cbRecordType.SelectedIndex;
        }

        private void cbVideoType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VideoTypeIndex = cbVideoType.SelectedIndex;
        }

        private void tbMicClassName_TextChanged(object sender, TextChangedEventArgs e)
        {
            VideoName = tbMicClassName.Text;
        }

        private void ckbRecordMouse_Checked(object sender, RoutedEventArgs e)
        {
            // apply saves a null value here as False.
            IsMouseCapture = ckbRecordMouse.IsChecked;
        }

        private void lbShortcutKeySetUp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
        #endregion Event

        private void btnAddWaterMark_Click(object sender, RoutedEventArgs e)
        {
            if (AddWaterEvent != null)
            {
                // Passes the current text of the watermark box; nothing happens if no handler has
                // been assigned.
                AddWaterEvent(this.tbWaterMark.Text,e);
            }
        }
        
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            apply();
            // The window is hidden rather than closed, so this instance and its in-memory
            // properties remain for the next showing.
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written, but the properties have already followed every edit, so a later
            // apply still saves those edits.
            this.Visibility = System.Windows.Visibility.Hidden;
        }


        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            this.apply();
        }

        private void btnClearHighShot_Click(object sender, RoutedEventArgs e)
        {
            // Clears HIGHSHOTPATH in the main config file, not in the user config.
            xmlConfig.WriteXMLValue("HIGHSHOTPATH", String.Empty);
        }

        private void apply()
        {
            // Serialized as X,Y,W,H, the same form that dataInitialization splits and parses back.
            string strRect = LanlaLinCommon.CommonCapSize.X+","+LanlaLinCommon.CommonCapSize.Y+","+LanlaLinCommon.CommonCapSize.Width+","+LanlaLinCommon.CommonCapSize.Height;
            bool bl=XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEORECT", strRect);
            // If this first write fails, the user config is deleted and the write is tried once
            // more; the writes that follow are not checked.
            if (!bl)
            {
                Extension.DeleteFile(PathHelper.GetUserConfigFile());
                PathHelper.GetUserConfigFile();
                XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEORECT", strRect);
            }
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEOPATH", VideoPath);
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEONAME", VideoName);
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEOTYPEINDEX", VideoTypeIndex.ToString());
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEOISMOUSECAPTURE", (IsMouseCapture == true).ToString());
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "RECORDTYPE", RecordTypeIndex.ToString());
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "UPLOADURL", UpLoadUrl);
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "RECORDMODE", VideoModeIndex.ToString());
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "AUDIOINDEX", AudioSettingIndex.ToString());
            // Writes the WaterMark property, which tbWaterMark's two-way binding keeps up to date.
            XMLHelper.WriteXMLValue(userConfigFile, "USER", "WATERMARK", this.WaterMark);         

            // Full-screen mode overwrites the rectangle just saved with zeros, so the next load
            // shows zeros and sets CommonCapSize to Rect(0,0,0,0).
            if (VideoModeIndex == 0) XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEORECT", "0,0,0,0");
            CompleteMessage.Show(COMPLETE.SAVE);
        } 
    }
}
