/*
 * Passes clicks from inside this control on, with their sender and args, to one public delegate;
 * nothing happens when it is unset.
 */
using evreRelClassBase;
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomePageUserControls
{
    /// <summary>
    /// BottomToolUC.xaml 的交互逻辑
    /// </summary>
    public partial class BottomToolUC : UserControl
    {
        /// <summary>
        /// A plain field, so assigning it replaces any earlier handler.
        /// </summary>
        public RoutedEventHandler BottomButtonClick = null;

        public BottomToolUC()
        {
            InitializeComponent();
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            if (null != BottomButtonClick)
            {
                BottomButtonClick(sender, e);
            }
        }
    }
}
