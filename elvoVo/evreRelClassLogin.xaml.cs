/*
 * Logs the user in against the server and remembers the credentials in the per-user config file.
 * The constructor prefills the name and decrypted password and shows either the login panel or the
 * already-logged-in panel, chosen by the shared WindowController flag. Loaded points the server
 * layer at the stored upload URL before any login is sent. A successful login stores the name and
 * protected password, switches to the logged-in panel and starts a three-second timer that closes
 * the dialog with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using evreRelClassMessage;
using evreRelClassBase;
using NetServer;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Threading;

namespace elvoVo
{
    public partial class evreRelClassLogin : Window
    {
        XMLHelper xmlConfig = new XMLHelper(evreRelClassBase.PathHelper.GetConfigFile(), "CONFIG");
        private string userConfigFile = evreRelClassBase.PathHelper.GetUserConfigFile();
        /// <summary>
        /// Delays closing after a successful login so the logged-in panel stays visible for three
        /// seconds.
        /// </summary>
        private DispatcherTimer timer;
        public evreRelClassLogin()
        {
            InitializeComponent();
            this.textBoxName.Text = XMLHelper.ReadXMLValue(this.userConfigFile, "USER", "USERNAME");
            // A stored password that cannot be decrypted for this Windows user leaves the box
            // empty.
            this.textBoxPassword.Password = UnprotectPassword(XMLHelper.ReadXMLValue(this.userConfigFile, "USER", "USERPASSWORD"));
            if (!WindowController.GetInstance().isLogin)
            {
                alreadyLoginStackPanel.Visibility = Visibility.Collapsed;
                loginStackPanel.Visibility = Visibility.Visible;
            }
            else
            {
                alreadyLoginStackPanel.Visibility = Visibility.Visible;
                loginStackPanel.Visibility = Visibility.Collapsed;
            }
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 3);
            timer.Tick += new EventHandler(timer1_Tick);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string uploadUrl = XMLHelper.ReadXMLValue(this.userConfigFile, "USER", "UPLOADURL");
            // Runs before any click on the login button can happen, so the login request goes to
            // the configured upload address.
            NetServer.ServerBusiness.SetServer(uploadUrl);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopped first so the tick fires only once; a true DialogResult tells the code that
            // called ShowDialog that the login succeeded.
            timer.Stop();
            this.DialogResult = true;
            this.Close();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        private async void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The credentials are stored on the shared WindowController before the call, so
                // other code can read them afterwards.
                WindowController.GetInstance().userName = this.textBoxName.Text;
                WindowController.GetInstance().userPassword = this.textBoxPassword.Password;
                ServerResponse response = await ServerBusiness.Login(WindowController.GetInstance().userName, WindowController.GetInstance().userPassword);
                // A failed request or empty content shows nothing; only a server answer whose
                // success status is the string true counts as logged in.
                if (response.IsSuccessed && response.Content != null)
                {
                    var dict = (Dictionary<string, string>)response.Content;
                    // The content is expected to be a string dictionary; a missing key or another
                    // type throws, and the catch below shows the exception.
                    if (dict[ServerBusinessConstant.LOGIN_SUCCESSSTATUS] == "true")
                    {
                        WindowController.GetInstance().isLogin = true;
                        bool isSuccess = XMLHelper.WriteXMLValue(userConfigFile, "USER", "USERNAME", WindowController.GetInstance().userName);
                        // If writing the name fails, the config file is deleted and
                        // GetUserConfigFile is called again before the values are written once
                        // more.
                        if (!isSuccess)
                        {
                            Extension.DeleteFile(PathHelper.GetUserConfigFile());
                            PathHelper.GetUserConfigFile();
                        }
                        XMLHelper.WriteXMLValue(userConfigFile, "USER", "USERNAME", WindowController.GetInstance().userName);
                        // Only the protected form of the password is written to the file.
                        XMLHelper.WriteXMLValue(userConfigFile, "USER", "USERPASSWORD", ProtectPassword(WindowController.GetInstance().userPassword));
                        alreadyLoginStackPanel.Visibility = Visibility.Visible;
                        loginStackPanel.Visibility = Visibility.Collapsed;
                        timer.Start();
                    }
                    else
                    {
                        evreRelClassMessage.ErrorMessage.Show(dict[ServerBusinessConstant.LOGIN_ERRORMSG].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                evreRelClassMessage.ErrorMessage.Show(ex.ToString());
            }
        }
        /// <summary>
        /// The remembered password is stored encrypted for the Windows user (DPAPI), never as plain text.
        /// </summary>
        private static string ProtectPassword(string strPassword)
        {
            // Base64 turns the encrypted bytes into text that fits an XML value; only the same
            // Windows user account can reverse it.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(strPassword), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// A stored value that can't be decrypted for this user fills in no password.
        /// </summary>
        private static string UnprotectPassword(string strStored)
        {
            try
            {
                // Null, non-Base64 text and data protected for another user all throw, and each
                // case yields an empty string.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(strStored), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private void btnClose_Click(object sender, MouseButtonEventArgs e)
        {
            // A false result tells the caller that no login happened.
            this.DialogResult = false;
            this.Close();
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the text while logged in brings back the login panel so another account can
            // sign in.
            if (WindowController.GetInstance().isLogin)
            {
                alreadyLoginStackPanel.Visibility = Visibility.Collapsed;
                loginStackPanel.Visibility = Visibility.Visible;
            }
        }
    }
}
