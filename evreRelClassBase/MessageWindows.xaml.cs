using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using evreRelClassMessage;

namespace evreRelClassBase
{
    /// <summary>
    /// MessageWindows.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWindows : Window
    {
        /// <summary>
        /// Two-button form with default caption; the cancel caption is empty unless blnShowCancel,
        /// and an empty cancel caption is what hides the cancel button.
        /// </summary>
        internal MessageWindows(string strTitle, string strMessage, Messages.Icon icon, bool blnShowCancel = false)
            : this(strTitle, strMessage, icon, "确 定", blnShowCancel ? "取 消" : string.Empty)
        {
        }

        /// <summary>
        /// Set in the constructor: a window closed by a route that sets no result (for example
        /// Alt+F4) reports CANCEL when it has a cancel choice, else OK.
        /// </summary>
        internal Messages.Response Result = Messages.Response.OK;            //响应结果
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="strMessage"></param>
        /// <param name="icon"></param>
        /// <param name="strYes"></param>
        /// <param name="strNo"></param>
        internal MessageWindows(string strTitle, string strMessage, Messages.Icon icon, string strYes, string strNo)
        {
            InitializeComponent();
            //设置提示的标题与内容
            this.Title = strTitle;
            tbMessage.Text = strMessage;
            //设置按钮的文字
            btnYes.Content = strYes;
            btnNo.Content = strNo;
            // Only an exactly empty string hides the cancel button; a null or whitespace caption
            // still counts as showing it.
            blnCancel = (strNo != string.Empty);
            Result = blnCancel ? Messages.Response.CANCEL : Messages.Response.OK;
            //设置提示的类型
            string iconName = string.Empty;
            // Any icon not listed leaves iconName empty, so the URI points at the image folder
            // itself and loading it may fail.
            switch (icon)
            {
                case Messages.Icon.WARNING:
                    iconName = "pic_warning.png";
                    break;
                case Messages.Icon.ERROR:
                    iconName = "pic_error.png";
                    break;
                case Messages.Icon.DONE:
                    iconName = "pic_sure.png";
                    break;
                case Messages.Icon.QUESTION:
                    iconName = "pic_ensure.png";
                    break;
                default:
                    break;
            }
            imgICO.Source = new BitmapImage(new Uri("pack://application:,,,/evreRelClassBase;component/Images/TemplateImages/" + iconName));
        }

        /// <summary>
        /// Set in the constructor before Loaded runs; Loaded and the close button both read it, so
        /// it must stay fixed once the window is shown.
        /// </summary>
        private bool blnCancel = true;         //是否显示取消按钮

        /// <summary>
        /// 窗体第一次加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void winMessage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                btnNo.Visibility = blnCancel ? Visibility.Visible : Visibility.Collapsed;
                // The cancel column is collapsed to zero width as well, so the OK button is
                // centred in the full row instead of sitting in the left half.
                colCancel.Width = blnCancel ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        //点击确定按钮
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.Result = Messages.Response.OK;
            this.Close();
        }

        //点击取消按钮
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            this.Result = Messages.Response.CANCEL;
            this.Close();
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The close button counts as cancel only when a cancel choice exists; on a
            // single-button prompt closing means OK, so callers never see CANCEL there.
            this.Result = blnCancel ? Messages.Response.CANCEL : Messages.Response.OK;
            this.Close();
        }
    }
}
