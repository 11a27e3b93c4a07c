/*
 * Lets the user pick an eraser mode: selecting either the pointE or the lineE button deselects the
 * other, and both of them and the AllE button pass their click straight on to the EreaserType
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolEreaserPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolEreaserPanel : UserControl
    {
        #region 事件处理器
        /// <summary>
        /// A plain field, so assigning it replaces any previous handler; clicks are dropped while
        /// it is null.
        /// </summary>
        public EventHandler EreaserType = null;
        #endregion

        public HomeToolEreaserPanel()
        {
            InitializeComponent();
        }

        #region 按钮事件处理器
        /// <summary>
        /// 选择橡皮擦类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            evreRelClassBase.SelectButton currentSelectButton = (sender as evreRelClassBase.SelectButton);
            // Any button not named pointE is treated as lineE here.
            if (currentSelectButton.Name == "pointE")
            {
                lineE.IsSelected = false;
            }
            else
            {
                pointE.IsSelected = false;
            }

            //派发事件
            if (EreaserType != null)
            {
                EreaserType(sender, e);
            }
        }
        private void AllE_Click(object sender, RoutedEventArgs e)
        {
            //派发事件
            if (EreaserType != null)
            {
                EreaserType(sender, e);
            }
        }
        #endregion
    }
}
