/*
 * Moves one element by changing its right and bottom margins while the mouse drags over a second
 * element, measuring pointer positions against a third, parent element. Each move event compares
 * the current pointer position with the one stored on the previous event, and button release
 * clears the stored point so the next drag starts fresh.
 */
using System.Windows;
using System.Windows.Input;

namespace evreRelClassBase.BaseControl
{
    /// <summary>
    /// 控件拖动辅助类
    /// </summary>
    public class ControlMoveHelper
    {
        /// <summary>
        /// Pointer position from the previous move; the zero point means there is no earlier
        /// position in this drag.
        /// </summary>
        private Point ptMouseOffset;
        private FrameworkElement ParentControl = null;
        private FrameworkElement MoveControl = null;
        public ControlMoveHelper(FrameworkElement drag, FrameworkElement move, FrameworkElement parent)
        {
            ParentControl = parent;
            MoveControl = move;
             IsEnabled = true;

            drag.MouseLeftButtonUp += new MouseButtonEventHandler(ControlMoveHelper_MouseLeftButtonUp);
            drag.MouseMove += new MouseEventHandler(ControlMoveHelper_MouseMove);
        }

        public bool IsEnabled { get; set; }
        public void ControlMoveHelper_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ptMouseOffset = new Point();

        }

        public void ControlMoveHelper_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!IsEnabled || e.LeftButton == MouseButtonState.Released) return;
            Point ptNow = e.GetPosition(ParentControl);

            // The first move of a drag only records a position. Example: the pointer goes from
            // (100,50) to (110,50), so the Right margin drops by 10 and a right-aligned element
            // follows the mouse to the right.
            if (ptMouseOffset != new Point())
            {
                Thickness tmpThickness = this.MoveControl.Margin;
                tmpThickness.Right += ptMouseOffset.X - ptNow.X;
                tmpThickness.Bottom += ptMouseOffset.Y - ptNow.Y;

                this.MoveControl.Margin = tmpThickness;

            }

            ptMouseOffset = ptNow;
        }
    }
}
