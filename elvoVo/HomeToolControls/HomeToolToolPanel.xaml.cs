/*
 * Forwards clicks from inside this panel, with their sender and args, to one public delegate, and
 * does nothing when that delegate is unset.
 */
using evreRelClassBase;
using evreRelClassMessage;
using NetServer;
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolToolPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolToolPanel : UserControl
    {
        /// <summary>
        /// A plain field, so assigning it replaces any earlier handler.
        /// </summary>
        public RoutedEventHandler ButtonClick = null;

        public HomeToolToolPanel()
        {
            InitializeComponent();
        }

        private void subButton_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(sender, e);
            }
        }
    }
}
