/*
 * A blackboard toolbar control with two jobs. It forwards clicks routed to ButtonClick to one
 * host-assigned handler, passing the original sender so the host can tell buttons apart. It also
 * switches between a collapsed state that shows only btnVisible and an expanded state that shows
 * three lines and four buttons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Resources;

namespace elvoVo.FormUserControls
{
	/// <summary>
	/// BlackBoardOPUC.xaml 的交互逻辑
	/// </summary>
	public partial class BlackBoardOPUC : UserControl
	{
        //===========================公共变量=====================================
		public RoutedEventHandler BlackBoardOPUCClick = null;

        /// <summary>
        /// 黑板操作初始化函数
        /// </summary>
		public BlackBoardOPUC()
		{
			this.InitializeComponent();

		}

        //===========================私有函数=====================================
        #region 响应函数
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            // BlackBoardOPUCClick is a plain delegate field rather than an event, so the host
            // assigns it directly; while it is unassigned, clicks are ignored.
            if (BlackBoardOPUCClick != null)
            {
                BlackBoardOPUCClick.Invoke(sender, e);
            }
        }

        /// <summary>
        /// 当缩略状态时，点击恢复标记按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVisible_Click(object sender, RoutedEventArgs e)
        {
            // Uses Hidden rather than Collapsed, so hidden elements keep their layout space and
            // the toolbar keeps its size in both states.
            btnVisible.Visibility = Visibility.Hidden;

            line1.Visibility = Visibility.Visible;
            line2.Visibility = Visibility.Visible;
            line3.Visibility = Visibility.Visible;

            btnSave.Visibility = Visibility.Visible;
            btnSelect.Visibility = Visibility.Visible;
            btnMove.Visibility = Visibility.Visible;
            btnCollapsed.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// 当恢复标记状态时，点击缩略状态按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCollapsed_Click(object sender, RoutedEventArgs e)
        {
            // Exact mirror of btnVisible_Click; both handlers must name the same elements, or
            // switching states leaves some items in the wrong visibility.
            btnVisible.Visibility = Visibility.Visible;

            line1.Visibility = Visibility.Hidden;
            line2.Visibility = Visibility.Hidden;
            line3.Visibility = Visibility.Hidden;

            btnSave.Visibility = Visibility.Hidden;
            btnSelect.Visibility = Visibility.Hidden;
            btnMove.Visibility = Visibility.Hidden;
            btnCollapsed.Visibility = Visibility.Hidden;

        }


        #endregion


	}
}
