/*
 * Relays each click that reaches ButtonClick, with its sender and arguments unchanged, to the
 * handler a host stores in HeadButtonClick.
 */
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomePageUserControls
{
    /// <summary>
    /// HeadToolUC.xaml 的交互逻辑
    /// </summary>
    public partial class HeadToolUC : UserControl
    {
        public RoutedEventHandler HeadButtonClick = null;
        public HeadToolUC()
        {
            InitializeComponent();
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // A null field drops the click silently.
            if (HeadButtonClick != null)
            {
                HeadButtonClick(sender, e);
            }
        }
    }
}
