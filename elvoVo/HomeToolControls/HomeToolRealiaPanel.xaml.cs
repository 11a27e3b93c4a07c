/*
 * Loads the panel's XAML layout and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolRealiaPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolRealiaPanel : UserControl
    {
        public HomeToolRealiaPanel()
        {
            InitializeComponent();    
        }
    }
}
