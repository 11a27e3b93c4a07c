/*
 * Shows a live preview from a DirectShow camera and saves single frames as bitmap files. On load
 * it lists the video input devices in the combo box and restores the saved device index. That
 * selection change saves the index and opens the device through OpenCameraByIndex, which falls
 * back to the first device that starts. A capture attaches a one-shot frame handler that writes
 * the next frame under PhotoPath and then detaches itself. Closing stops the player and unchecks
 * the Camera button on the main window's toolbar.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Collections;

namespace elvoVo
{
    public partial class evreRelClassCamera : evreRelClassBase.evreRelWindow
    {
        /// <summary>
        /// Set on Loaded; the closing handler reaches the main toolbar through it.
        /// </summary>
        private evreRelClass.evreRelClassMain mainWindow = null;
        /// <summary>
        /// Device list from DirectShow, in the same order as the names in the combo box, so a combo
        /// index is also an index here; it stays null when enumeration throws.
        /// </summary>
        private AForge.Video.DirectShow.FilterInfoCollection videoDevices;
        /// <summary>
        /// 当前索引
        /// </summary>
        [System.ComponentModel.Description("当前索引")]
        [System.ComponentModel.Browsable(false)]
        public int VideoIndex
        {
            get { return (int)GetValue(VideoIndexProperty); }
            set { this.SetValue(VideoIndexProperty, value); }
        }
        /// <summary>
        /// Defaults to -1, meaning no camera chosen, until Loaded reads the saved value.
        /// </summary>
        public static readonly DependencyProperty VideoIndexProperty =
                   DependencyProperty.Register("VideoIndex", typeof(int), typeof(elvoVo.evreRelClassCamera), new PropertyMetadata(-1));
        /// <summary>
        /// The device currently handed to the player; capture hooks its NewFrame event, so nothing
        /// can be captured until a device has been opened.
        /// </summary>
        AForge.Video.DirectShow.VideoCaptureDevice videoSource;
        private System.Collections.ArrayList videoDevicesName = new ArrayList();

        private string userConfigFile = evreRelClassBase.PathHelper.GetUserConfigFile();
        public string PhotoPath { get; set; } = evreRelClassBase.PathHelper.GetUserPhotoDir();

        public evreRelClassCamera()
        {
            InitializeComponent();
        }

        void cameraWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.mainWindow = Application.Current.MainWindow as evreRelClass.evreRelClassMain;
            //查找摄像头设备
            try
            {
                // Enumeration errors are shown to the user and leave videoDevices null, in which
                // case the name list stays empty.
                videoDevices = new AForge.Video.DirectShow.FilterInfoCollection(AForge.Video.DirectShow.FilterCategory.VideoInputDevice);
            }
            catch (System.Exception ex)
            {
                evreRelClassMessage.ErrorMessage.Show(ex.ToString());
            }
            if (videoDevices != null)
            foreach (AForge.Video.DirectShow.FilterInfo device in videoDevices)
            {
                this.videoDevicesName.Add(device.Name);
            }
            // The combo box binds to the plain name list, while the FilterInfoCollection keeps the
            // monikers needed to open a device.
            cbVideoDevices.ItemsSource = this.videoDevicesName;
            // Restores the last used camera; assigning SelectedIndex below raises
            // SelectionChanged, and that handler is what opens the device. A stored value that is
            // not a number makes Convert.ToInt32 throw here.
            VideoIndex = Convert.ToInt32(evreRelClassBase.XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEOINDEX"));
            cbVideoDevices.SelectedIndex = VideoIndex;
        }
        void cameraWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Threading.Thread.Sleep(1000);
            //停止摄像头
            StopCamera();
            // Unchecks the main window's Camera toolbar button so its state matches the closed
            // window.
            mainWindow.toolMain.toolMidUp.ToolChilds.Where(b => b.ButtonType.Equals(evreRelClassBase.BaseControl.ToolBarButtonType.Camera)).FirstOrDefault().IsChecked = false;
        }

        /// <summary>
        /// 摄像头选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbVideoDevices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1 means no item is selected, so nothing is saved or opened.
            if (this.cbVideoDevices.SelectedIndex == -1)
                return;
            VideoIndex = cbVideoDevices.SelectedIndex;
            //记录摄像头的选择索引
            evreRelClassBase.XMLHelper.WriteXMLValue(userConfigFile, "USER", "VIDEOINDEX", VideoIndex.ToString());
            // 检查选择是否正确,    
            if (this.VideoIndex != -1 && videoDevices.Count != 0)
            {
                // 检查摄像头索引    
                // 打开摄像头设备
                OpenCameraByIndex(this.VideoIndex);
            }
            else
            {
                //停止摄像头
                sourcePlayer.SignalToStop();
                sourcePlayer.WaitForStop();
            }
        }

        private void OpenCameraByIndex(int index)
        {
            try
            {
                sourcePlayer.Visible = true;
                // Any running source is stopped and waited for before a new device is assigned, so
                // the player never runs two sources at once.
                if (sourcePlayer.VideoSource != null && sourcePlayer.VideoSource.IsRunning)
                {
                    //停止摄像头
                    sourcePlayer.SignalToStop();
                    sourcePlayer.WaitForStop();
                }
                // The moniker from the enumeration identifies the device; 1 frame per second and
                // 180×180 are only requested, and the driver may deliver another rate or size.
                videoSource = new AForge.Video.DirectShow.VideoCaptureDevice(videoDevices[index].MonikerString);
                videoSource.DesiredFrameRate = 1;
                videoSource.DesiredFrameSize = new System.Drawing.Size(180, 180);
                sourcePlayer.VideoSource = this.videoSource;
                sourcePlayer.Start();
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and each device is tried from index 0; the first
                // one that starts ends the loop, and errors from the others are swallowed.
                zalneDor.zalneDorController.GetInstance().WriteErrorLog("camera error：", ex.Message.ToString());
                for (int i = 0; i < this.videoDevices.Count; i++)
                {
                    try
                    {
                        if (sourcePlayer.VideoSource.IsRunning)
                        {
                            //停止摄像头
                            sourcePlayer.SignalToStop();
                            sourcePlayer.WaitForStop();
                        }
                        videoSource = new AForge.Video.DirectShow.VideoCaptureDevice(videoDevices[i].MonikerString);
                        videoSource.DesiredFrameRate = 1;
                        videoSource.DesiredFrameSize = new System.Drawing.Size(180, 180);
                        sourcePlayer.VideoSource = this.videoSource;
                        sourcePlayer.Start();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// 停止摄像头
        /// </summary>
        public void StopCamera()
        {
            // WaitForStop blocks until the capture thread has ended, so the device is fully
            // stopped when this returns.
            sourcePlayer.SignalToStop();
            sourcePlayer.WaitForStop();
        }

        private void btnCap_Click(object sender, RoutedEventArgs e)
        {
            OnGrabBitmap();
        }
        public void OnGrabBitmap()
        {
            // Without an opened device there is no frame event to hook, so the click has no
            // effect.
            if (videoSource == null) return;
            // The handler is attached for a single frame only: videoSource_NewFrame detaches
            // itself after saving.
            videoSource.NewFrame += new AForge.Video.NewFrameEventHandler(videoSource_NewFrame);
        }

        private void videoSource_NewFrame(object sender, AForge.Video.NewFrameEventArgs eventArgs)
        {
            // The frame belongs to the video source, which raises this event from its capture
            // thread, so a copy is taken, saved and disposed here.
            System.Drawing.Bitmap b = (System.Drawing.Bitmap)eventArgs.Frame.Clone();
            string folderPath = this.PhotoPath + Path.DirectorySeparatorChar;
            // The folder is created on demand; the file name is the current time to the second,
            // written as date, a space, then time, with a .bmp extension.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            //定义文件名（照片名）
            string filename = folderPath + DateTime.Now.ToString("yyyyMMdd HHmmss") + ".bmp";
            //将照片保存到指定路径
            b.Save(filename);
            b.Dispose();
            //停止截取摄像头的图像（为了提高效率）
            videoSource.NewFrame -= new AForge.Video.NewFrameEventHandler(videoSource_NewFrame);
        }
        private void btnOpenphoto_Click(object sender, RoutedEventArgs e)
        {
            // The path is quoted so Explorer receives a folder with spaces as one argument.
            System.Diagnostics.Process.Start("explorer.exe", "\"" + this.PhotoPath + "\"");
        }

        //设置显示标题栏 调整大小
        private void cameraWindow_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click toggles the title bar and the control panel together.
            if (ShowTitle == System.Windows.Visibility.Collapsed)
            {
                ShowTitle = Visibility.Visible;
            }
            else
            {
                ShowTitle = Visibility.Collapsed;
            }
            // Showing the panel narrows the window by 40 and hiding it widens it by 40, so two
            // double-clicks restore the original width.
            if (wpControl.Visibility == System.Windows.Visibility.Collapsed)
            {
                wpControl.Visibility = Visibility.Visible;
                this.Width -= 40;
            }
            else
            {
                wpControl.Visibility = Visibility.Collapsed;
                this.Width += 40;
            }
        }
    }
}
