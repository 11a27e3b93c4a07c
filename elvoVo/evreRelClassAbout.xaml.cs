/*
 * Shows an About window with the version read from the configuration file when it loads. Clicking
 * the feedback label opens a chat link.
 */
using evreRelClassBase;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace elvoVo
{
    /// <summary>
    /// evreRelClassAbout.xaml 的交互逻辑
    /// </summary>
    public partial class evreRelClassAbout : evreRelWindow
    {
        /// <summary>
        /// Reads values under the CONFIG element of the program's configuration file.
        /// </summary>
        XMLHelper xmlConfig = new XMLHelper(PathHelper.GetConfigFile(), "CONFIG");

        public evreRelClassAbout()
        {
            InitializeComponent();
        }

        private void evreRelWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string version = xmlConfig.ReadXMLValue("VERSION");
            // The version is read at Loaded rather than in the constructor, so the text box
            // already exists.
            tbVersion.Text = "青蚕微课 " + version;
        }

        private void lblFeedback_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
            // The fixed number and query options are placed into the link and handed to
            // Process.Start.
            string url = "http://wpa.qq.com/msgrd?v=3&uin=" + 123456789 + "&site=qq&menu=yes";
            Process.Start(url);
        }
    }
}
