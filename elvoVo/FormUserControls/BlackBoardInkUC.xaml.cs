/*
 * Passes clicks that reach ButtonClick, with their original sender and arguments, to the handler a
 * host stores in BlackBoardInkUCClick.
 */
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.FormUserControls
{
    /// <summary>
    /// BlackBoardInkUC.xaml 的交互逻辑
    /// </summary>
    public partial class BlackBoardInkUC : UserControl
    {
        public BlackBoardInkUC()
        {
            InitializeComponent();
        }

        public RoutedEventHandler BlackBoardInkUCClick = null;
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // While the field is still null, the click is ignored.
            if (BlackBoardInkUCClick != null)
            {
                BlackBoardInkUCClick(sender, e);
            }
        }
    }
}
