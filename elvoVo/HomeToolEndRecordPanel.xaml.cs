/*
 * Runs a window shown after a recording ends, offering preview, re-record, save and upload for a
 * single video file. InitVideoEndPanel must run first to set VideoPath and the displayed duration,
 * because every button works on that path. Save and upload hide the panel only after they succeed
 * or are cancelled. Re-record deletes the file and raises the bubbling ButtonClick routed event so
 * an owner can react. Closing only hides the window, so the same instance can be reused.
 */
using evreRelClassBase;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace elvoVo
{
    /// <summary>
    /// HomeToolEndRecordPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolEndRecordPanel : Window
    {
        /// <summary>
        /// Resolved once per window. The save button reads the stored folder from this file.
        /// </summary>
        private string userConfigFile = PathHelper.GetUserConfigFile();

        /// <summary>
        /// Stays empty until InitVideoEndPanel sets it, and preview does nothing while it is empty.
        /// </summary>
        public string VideoPath { get; set; } = string.Empty;
        public HomeToolEndRecordPanel()
        {
            InitializeComponent();
        }

        #region 录制时长
        /// <summary>
        /// This is a dependency property so XAML can bind to it. "01:25:00" shows until
        /// InitVideoEndPanel sets the real duration.
        /// </summary>
        public static readonly DependencyProperty TimerProperty = DependencyProperty.Register(
        "Timer", typeof(string), typeof(HomeToolEndRecordPanel), new PropertyMetadata("01:25:00"));
        [Description("录制时长")]
        [Browsable(false)]
        public string Timer
        {
            get { return (string)GetValue(TimerProperty); }
            set { SetValue(TimerProperty, value); }
        } 
        #endregion
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hides the window instead of closing it, so the instance and its state remain usable.
            this.Visibility = Visibility.Hidden;
        }

        private void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            if (string.Empty==VideoPath)
                return;
            try
            {
                // 启动本地另一个程序  
                Process process = new Process();
                process.StartInfo.FileName = VideoPath; //播放本地.mp4文件  
                process.Start();
            }
            catch (Exception ex)
            {
                // Any start failure is shown to the user and is not rethrown.
                evreRelClassMessage.ErrorMessage.Show("error in endRecordPanel:"+ex.Message.ToString());
            }
           
        }

        /// <summary>
        /// The CLR wrapper lets code subscribe to the routed event with ordinary += syntax.
        /// </summary>
        public event RoutedEventHandler ButtonClick
        {
            add { AddHandler(ButtonClickEvent, value); }
            remove { RemoveHandler(ButtonClickEvent, value); }
        }

        /// <summary>
        /// With Bubble routing, handlers on the raising element and its ancestors are invoked.
        /// </summary>
        public static readonly RoutedEvent ButtonClickEvent =
         EventManager.RegisterRoutedEvent("ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventArgs), typeof(HomeToolEndRecordPanel));

        private void btnReRecord_Click(object sender, RoutedEventArgs e)
        {
            // If the user declines, the file is kept and nothing else happens.
            bool flag = evreRelClassMessage.EnsureMessage.Show(evreRelClassMessage.ENSURE.VIDEO_RERECORD);
            if (!flag)
                return;
            // The file is deleted before the event is raised, so a handler that starts a new
            // recording never sees the old file.
            Extension.DeleteFile(VideoPath); 

            this.Visibility = Visibility.Hidden;
            // The original clicked element is kept as the source for handlers.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ButtonClickEvent, e.OriginalSource);
            RaiseEvent(newEventArgs);
        }

        private void btnSaveOnly_Click(object sender, RoutedEventArgs e)
        {
            // Can be empty if nothing is stored under USER/VIDEOPATH.
            string savePath = XMLHelper.ReadXMLValue(userConfigFile,"USER","VIDEOPATH");
            
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.Description = "请选择文件保存路径";
            if (string.Empty!=savePath)
            {
                folderBrowserDialog.SelectedPath = savePath;
            }
            

            // When the stored folder exists, the dialog is never shown and the copy goes straight
            // there.
            if (Directory.Exists(savePath))
            {
                // SelectedPath was just set to savePath, so this test repeats the folder check
                // above.
                if (Directory.Exists(folderBrowserDialog.SelectedPath))
                {
                    string defaultPath = folderBrowserDialog.SelectedPath;
                
                    // The recording is deleted only once it was copied; a failed copy keeps it and
                    // leaves the panel open.
                    if (Extension.Copy(VideoPath, defaultPath))
                    {
                        Extension.DeleteFile(VideoPath);
                        evreRelClassMessage.CompleteMessage.Show(evreRelClassMessage.COMPLETE.SAVE);
                     }
                     else
                     {
                        evreRelClassMessage.ErrorMessage.Show(evreRelClassMessage.ERROR.COPY_FAIL);
                        return;
                     }
                }
                else
                {
                    evreRelClassMessage.ErrorMessage.Show(evreRelClassMessage.ERROR.OPEN_VideoPATH_NOTEXIST);
                    return;
                }

                // Reached after success; a copy failure or a missing folder returns earlier and
                // leaves the panel open.
                this.Visibility = Visibility.Hidden;
            }
            else
            {
                // If the user cancels the dialog, nothing is copied or deleted, but the panel
                // still hides below.
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (Directory.Exists(folderBrowserDialog.SelectedPath))
                    {
                        string defaultPath = folderBrowserDialog.SelectedPath;
                        if (Extension.Copy(VideoPath, defaultPath))
                        {
                            Extension.DeleteFile(VideoPath);
                            evreRelClassMessage.CompleteMessage.Show(evreRelClassMessage.COMPLETE.SAVE);
                        }
                        else
                        {
                            evreRelClassMessage.ErrorMessage.Show(evreRelClassMessage.ERROR.COPY_FAIL);
                            return;
                        }

                    }
                    else
                    {
                        evreRelClassMessage.ErrorMessage.Show(evreRelClassMessage.ERROR.OPEN_VideoPATH_NOTEXIST);
                        return;
                    }
                }

                // Reached after a successful copy or a cancelled dialog. Copy failures and missing
                // folders return earlier.
                this.Visibility = Visibility.Hidden;
            }
            
        }

        private void btnSaveAndUp_Click(object sender, RoutedEventArgs e)
        {       
            // If the user is not logged in, the login dialog runs first. Cancelling it leaves the
            // panel open.
            if (!WindowController.GetInstance().isLogin)
            {
                evreRelClassLogin evreRelClassLogin = new evreRelClassLogin();
                if (evreRelClassLogin.ShowDialog().Value)
                {
                    evreRelClassVideoUp evreRelClassVideoUp = new evreRelClassVideoUp();
                    evreRelClassVideoUp.VideoPath = VideoPath;

                    // If the upload dialog does not return true, the panel stays visible so the
                    // user can choose again.
                    if (!(bool)evreRelClassVideoUp.ShowDialog().Value)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                evreRelClassVideoUp evreRelClassVideoUp = new evreRelClassVideoUp();
                evreRelClassVideoUp.VideoPath = VideoPath;

                if (!(bool)evreRelClassVideoUp.ShowDialog().Value)
                {
                    return;
                }
            }
            
            // Reached only after an upload dialog returned true.
            this.Visibility = Visibility.Hidden;
        }


        public void InitVideoEndPanel(string videoPath, string recordTime)
        {
            VideoPath = videoPath;

            // recordTime must be whole milliseconds as text. For example, "90000" becomes 90000.
            // Text that is not numeric throws FormatException, and values above Int32.MaxValue
            // throw OverflowException.
            Timer = Extension.GetTimeFromMilSecond(Convert.ToInt32(recordTime));
        }

        private void homeToolEndRecord_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so the
            // check is required.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
    }
}
