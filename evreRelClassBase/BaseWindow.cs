/*
 * Tracks whether the window is shown and passes each visibility change to an overridable hook; the
 * window can be dragged while the left button is held, and a close button closes it through an
 * overridable step. The two protected handlers are not attached here, so a derived window must
 * attach them itself.
 */
using System.Windows;
using System.Windows.Input;

namespace evreRelClassBase
{
    /// <summary>
    /// 窗口基类：标题栏拖动、关闭以及显示状态变化
    /// </summary>
    public class BaseWindow : Window
    {
        /// <summary>
        /// 窗口当前是否显示
        /// </summary>
        public bool IsShow { get; private set; }

        public BaseWindow()
        {
            this.IsVisibleChanged += (sender, e) =>
            {
                // IsShow is set before the hook runs, so an override that reads it sees the new
                // state.
                IsShow = (bool)e.NewValue;
                OnShowChanged(IsShow);
            };
        }

        /// <summary>
        /// 当窗口显示或隐藏时发生
        /// </summary>
        /// <param name="blnIsShow">是否显示</param>
        protected virtual void OnShowChanged(bool blnIsShow)
        {
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        protected virtual void OnWindowClose()
        {
            this.Close();
        }

        /// <summary>
        /// 按住左键时拖动窗口
        /// </summary>
        protected void BaseWindow_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws unless the left button is down, so this check is needed.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        protected void btnClose_Click(object sender, RoutedEventArgs e)
        {
            OnWindowClose();
        }
    }
}
