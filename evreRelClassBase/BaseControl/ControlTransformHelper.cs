/*
 * Turns left-button drags and wheel turns on one element into translate and scale matrices and
 * passes them to MatrixChanged subscribers, which must apply them; nothing here changes the
 * element's transform. Each matrix is the change since the previous event, not a running total, so
 * subscribers have to compose them. Button-up and mouse-leave clear ptMouseOffset, and the next
 * move re-anchors on it. IsEnabled stops dragging and zooming only; cursor changes still happen
 * when it is false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;


namespace evreRelClassBase.BaseControl
{
    public class ControlTransformHelper
    {
        /// <summary>
        /// Last pointer position of the current drag, with (0,0) meaning no anchor; a pointer
        /// exactly at (0,0) therefore also reads as unset, and its next move only re-anchors.
        /// </summary>
        Point ptMouseOffset;
        public event MatrixChangeHandler MatrixChanged;
        public bool IsEnabled { get; set; }
        FrameworkElement ParentControl = null;
        public ControlTransformHelper(FrameworkElement parent, FrameworkElement control)
        {
            ParentControl = parent;
            IsEnabled = true;
            control.MouseLeftButtonDown += new MouseButtonEventHandler(ImageViewer_MouseLeftButtonDown);
            control.MouseLeftButtonUp += new MouseButtonEventHandler(ImageViewer_MouseLeftButtonUp);
            control.MouseMove += new MouseEventHandler(ImageViewer_MouseMove);
            control.MouseLeave += new MouseEventHandler(ImageViewer_MouseLeave);
            control.MouseWheel += new MouseWheelEventHandler(ImageViewer_MouseWheel);
        }

        public void ImageViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement Component = (FrameworkElement)sender;
            Component.Cursor = Cursors.SizeAll;
        }
        public void ImageViewer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement Component = (FrameworkElement)sender;
            Component.Cursor = Cursors.Arrow;
            ptMouseOffset = new Point();
        }
        public void ImageViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsEnabled) return;
            if (e.LeftButton != MouseButtonState.Pressed) return;
            FrameworkElement Component = (FrameworkElement)sender;

            // Measured against the parent when one was given, otherwise against the dragged
            // element itself.
            Point ptMouseCurr = e.GetPosition(ParentControl ?? Component);

            if (ptMouseOffset == new Point())
            {
                ptMouseOffset = ptMouseCurr;
                return;
            }
            Matrix m1 = new Matrix();
            // Example: anchor (10,10) and pointer now at (15,8) give a translate of (5,-2).
            m1.Translate(ptMouseCurr.X - ptMouseOffset.X, ptMouseCurr.Y - ptMouseOffset.Y);
            if (MatrixChanged != null) MatrixChanged(m1, TransformKind.Translate);

            ptMouseOffset = ptMouseCurr;
        }
        private void ImageViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            FrameworkElement Component = (FrameworkElement)sender;
            Component.Cursor = Cursors.Arrow;
            ptMouseOffset = new Point();
        }
        public void ImageViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!IsEnabled) return;
            FrameworkElement Component = (FrameworkElement)sender;
            // One standard wheel notch of 120 gives a factor of 1.1, and -120 gives 0.9.
            double d = 1 + ((double)e.Delta) / 1200;

            Matrix m1 = new Matrix();
            m1.Scale(d, d);
            if (MatrixChanged != null) MatrixChanged(m1, TransformKind.Scale);
        }
        public delegate void MatrixChangeHandler(Matrix NewMatrix, TransformKind kind);
    }
    public enum TransformKind
    {
        Translate,
        Scale
    }
}
