/*
 * Dialog for uploading one local video with chosen labels. The label button fetches knowledge and
 * level lists from the server, shows them in a modal selection window and keeps the picked labels.
 * Confirm requires at least one label, copies the video into the user's configured folder, deletes
 * the source and sends the name, introduction and label string with the copied path to the server.
 * The user name, label string and video details travel through the shared WindowController
 * instance.
 */
namespace elvoVo
{
    using evreRelClassBase;
    using evreRelClassMessage;
    using NetServer;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class evreRelClassVideoUp : Window
    {
        private XMLHelper xmlConfig = new XMLHelper(PathHelper.GetConfigFile(), "CONFIG");
        private string userConfigFile = PathHelper.GetUserConfigFile();
        /// <summary>
        /// Full path of the source video, set from outside; confirm copies, deletes and uploads by
        /// it.
        /// </summary>
        public string VideoPath = string.Empty;
        private List<Dictionary<string, string>> knoList;
        private List<Dictionary<string, string>> levList;
        /// <summary>
        /// Starts empty, so confirm refuses to upload until labels have been picked at least once.
        /// </summary>
        private List<LabelClass> listSelectLabel = new List<LabelClass>();

        public evreRelClassVideoUp()
        {
            this.InitializeComponent();
            // The label string is cleared so the upload, which reads it from the shared
            // controller, does not reuse one left from an earlier dialog.
            WindowController.GetInstance().labelString = string.Empty;
            this.labelName.Content = WindowController.GetInstance().userName;
        }

        private void btnClose_Click(object sender, MouseButtonEventArgs e)
        {
            base.DialogResult = false;
            base.Close();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                // DragMove is only valid while the left button is held; the check avoids its
                // exception.
                base.DragMove();
            }
        }
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ServerResponse response = await ServerBusiness.GetTag();
                if (response.IsSuccessed && (response.Content != null))
                {
                    Dictionary<string, object> di = (Dictionary<string, object>)response.Content;
                    // A response of another shape makes these casts or lookups throw, which the
                    // catch below reports.
                    knoList = (List<Dictionary<string, string>>)di[ServerBusinessConstant.UPLOAD_KNOWLEDGE];
                    levList = (List<Dictionary<string, string>>)di[ServerBusinessConstant.UPLOAD_LEVEL];
                    evreRelClassSelectionLabel selectionLabel = new evreRelClassSelectionLabel();
                    selectionLabel.knoList = new ObservableCollection<Dictionary<string, string>>(knoList);
                    selectionLabel.levList = new ObservableCollection<Dictionary<string, string>>(levList);
                    selectionLabel.getList();
                    // ShowDialog blocks until the selection window closes, so the lines after it
                    // read the final choice.
                    selectionLabel.ShowDialog();
                    // A snapshot of the selection replaces any earlier one.
                    listSelectLabel = selectionLabel.listSelectLabel.ToList();
                    textBoxLabel.Text = selectionLabel.strSelectLabel;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.Show(ex.ToString());
            }
        }
        private async void btnYes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checked before any file is touched, so the source is left untouched.
                if (listSelectLabel.Count <= 0)
                {
                    HintMessage.Show(HINT.UPLOADVIDEO_LABEL);
                    return;
                }
                string foldPath = XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEOPATH");
             
                // The source video is deleted only once it was copied; on failure it stays.
                if (Extension.Copy(VideoPath, foldPath))
                {
                    Extension.DeleteFile(VideoPath);
                }
                else
                {
                    ErrorMessage.Show(ERROR.COPY_FAIL);
                    return;
                }
                WindowController.GetInstance().videoName = textBoxName.Text;
                WindowController.GetInstance().videoIntroduction = textBoxIntroduction.Text;
                // The server gets the copied location, e.g. folder D:\Videos and source
                // C:\tmp\a.mp4 give D:\Videos\a.mp4.
                ServerResponse response = await ServerBusiness.UploadFile(WindowController.GetInstance().userName, WindowController.GetInstance().videoName,
                    WindowController.GetInstance().labelString, WindowController.GetInstance().videoIntroduction, foldPath + @"\" + Path.GetFileName(VideoPath));
                
                // An empty reply shows nothing and keeps the window open; a null Content throws
                // and is reported by the catch.
                if (response.Content.ToString() != string.Empty)
                {
                    if (response.Content.ToString() == "true")
                    {
                        CompleteMessage.Show(HINT.UPLOADVIDEO_SUCCESS);
                        base.DialogResult = true;
                        base.Close();
                    }
                    else
                    {
                        HintMessage.Show(HINT.UPLOADVIDEO_FAIL);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.Show(ex.ToString());
            }
        }
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            base.DialogResult = false;
            base.Close();
        }
    }
}
