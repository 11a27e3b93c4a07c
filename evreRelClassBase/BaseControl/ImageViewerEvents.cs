/*
 * Gives one element pan and zoom behaviour inside its parent: dragging with the left button shifts
 * its margin, the wheel changes a zoom rate, and size changes re-fit its position. The rate is
 * clamped by optional limits, and each change raises RateChanged with the original size scaled by
 * the rate, leaving the actual resize to the subscriber. SetX and SetY keep the element centered
 * when it is smaller than its parent and otherwise clamp its margin so no gap opens at an edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace evreRelClassBase.BaseControl
{
    /// <summary>
    /// 事件处理类
    /// </summary>
    public class ImageViewerEvents
    {
        public delegate void RateChangeHandler(Size NewSize);

        /// <summary>
        /// Raised with the scaled size on every Rate assignment, including the ones made by the
        /// MaxRate and MinRate setters.
        /// </summary>
        public event RateChangeHandler RateChanged;

        #region 字段变量

        /// <summary>
        /// A limit of zero or less means that limit is off.
        /// </summary>
        private double _MaxRate = 0;
        private double _MinRate = 0;
        private double _Rate = 1;

        /// <summary>
        /// Pointer position inside the element at button press, used as the drag anchor.
        /// </summary>
        private Point ptMouseOffset;

        /// <summary>
        /// Size at rate 1. It is filled only when the element has an explicit size or
        /// ResetImageSize is called; otherwise it stays zero and RateChanged reports a zero size.
        /// </summary>
        private double ControlOriginalHeight;
        private double ControlOriginalWidth;
        #endregion

        #region 公共属性
        public double MaxRate
        {
            get { return _MaxRate; }
            set
            {
                if (value <= 0)
                {
                    _MaxRate = 0;
                }
                else
                {
                    // A new maximum never drops below an active minimum. The current rate is then
                    // clamped again, which raises RateChanged.
                    _MaxRate = _MinRate > 0 ? Math.Max(_MinRate, value) : value;
                    Rate = Math.Min(_MaxRate, _Rate);
                }
            }
        }
        public double MinRate
        {
            get { return _MinRate; }
            set
            {
                if (value <= 0)
                {
                    _MinRate = 0;
                }
                else
                {
                    // Mirror of MaxRate: a new minimum never exceeds an active maximum.
                    _MinRate = _MaxRate > 0 ? Math.Min(_MaxRate, value) : value;
                    Rate = Math.Max(_MinRate, _Rate);
                }

            }
        }

        public double Rate
        {
            get { return _Rate; }
            set
            {
                // Example: with limits 0.5 and 3, assigning 4 gives 3 and assigning 0.2 gives 0.5;
                // an original size of 400×300 at rate 1.5 is reported as 600×450.
                if (_MaxRate > 0)
                {
                    value = Math.Min(_MaxRate, value);
                }
                if (_MinRate > 0)
                {
                    value = Math.Max(_MinRate, value);
                }
                _Rate = value;
                if (RateChanged != null)
                {
                    RateChanged(new Size(ControlOriginalWidth * _Rate, ControlOriginalHeight * _Rate));
                }
            }
        }
        #endregion

        #region 构造函数

        public ImageViewerEvents(System.Windows.FrameworkElement control)
        {

            control.MouseLeftButtonDown += ImageViewer_MouseLeftButtonDown;
            control.MouseLeftButtonUp += ImageViewer_MouseLeftButtonUp;
            control.MouseMove += ImageViewer_MouseMove;
            control.MouseLeave += ImageViewer_MouseLeave;
            control.MouseWheel += ImageViewer_MouseWheel;
            control.SizeChanged += new SizeChangedEventHandler(ImageViewer_SizeChanged);


            if (!double.IsNaN(control.Height))
            {
                ControlOriginalHeight = control.Height;
                // The handler only reads the sender, so the null argument is fine; it centers or
                // clamps the starting position.
                ImageViewer_SizeChanged(control, null);

            }
            if (!double.IsNaN(control.Width))
            {
                ControlOriginalWidth = control.Width;
                ImageViewer_SizeChanged(control, null);
            }

        }
        #endregion

        #region 公共方法

        public void ResetImageSize(double dHeight, double dWidth)
        {
            ControlOriginalHeight = dHeight;
            ControlOriginalWidth = dWidth;
            // Sets the field directly, so no RateChanged is raised.
            _Rate = 1;
        }
        #endregion

        #region 私有方法和事件函数
        /// <summary>
        /// 鼠标单击事件
        /// </summary>
        public void ImageViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement ie = (FrameworkElement)sender;
            ie.Cursor = Cursors.SizeAll;
            ptMouseOffset = e.GetPosition(ie);
        }

        public void ImageViewer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((FrameworkElement)sender).Cursor = Cursors.Arrow;
        }

        public void ImageViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;

            FrameworkElement ie = (FrameworkElement)sender;
            Point ptNow = e.GetPosition(ie);

            // Both points are measured relative to the element itself, so their difference is the
            // shift still needed to keep the press point under the cursor. SetX and SetY add that
            // shift to the current margin, and right and bottom are zeroed.
            ie.Margin = new Thickness(SetX(ie, ptNow.X - ptMouseOffset.X), SetY(ie, ptNow.Y - ptMouseOffset.Y), 0, 0);
        }

        private void ImageViewer_MouseLeave(object sender, MouseEventArgs e)
        {
            ((FrameworkElement)sender).Cursor = Cursors.Arrow;
        }

        public void ImageViewer_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            FrameworkElement ie = (FrameworkElement)sender;
            // One standard wheel notch (delta 120) changes the rate by 0.1.
            double iMove = e.Delta / 1200d;
            // With no lower limit the rate still stays above zero.
            if (_MinRate <= 0 && _Rate + iMove <= 0) return;
            Rate += iMove;
            // Shifts by half the size gained so the zoom stays around the middle. Example:
            // original width 400 and one notch up give an X shift of -20. SetX reads the element's
            // current Width, so the clamp uses whatever size the RateChanged subscriber applied.
            ie.Margin = new Thickness(SetX(ie, ControlOriginalWidth * -iMove / 2), SetY(ie, ControlOriginalHeight * -iMove / 2), 0, 0);
        }

        private void ImageViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            FrameworkElement ie = (FrameworkElement)sender;
            ie.Margin = new Thickness(SetX(ie, 0), SetY(ie, 0), 0, 0);
        }

        /// <summary>
        /// Returns the left margin for a horizontal shift. Example: parent 400 and element 600,
        /// centered: alignment turns to Left and the shift gets -100, so the visible position stays
        /// the same. The result is clamped to [-200, 0], so a further shift of -150 gives -200.
        /// </summary>
        private double SetX(FrameworkElement control, double MovedX)
        {
            FrameworkElement IEParent = (FrameworkElement)control.Parent;
            // An element narrower than its parent is centered and its shift is ignored.
            if (control.Width < IEParent.ActualWidth)
            {
                control.HorizontalAlignment = HorizontalAlignment.Center;
                return 0;
            } 
            if (control.HorizontalAlignment == HorizontalAlignment.Center)
            {
                control.HorizontalAlignment = HorizontalAlignment.Left;
                MovedX += (IEParent.ActualWidth - control.Width) / 2;
            }
            else
            {
                MovedX += control.Margin.Left;
            }

            double iMax = IEParent.ActualWidth - control.Width;
            // Here iMax is zero or negative: the furthest left the element may go while still
            // covering the parent's right edge.
            if (MovedX < iMax) return iMax;
            return Math.Min(0, MovedX);
        }

        /// <summary>
        /// Same rules as SetX along the vertical axis, using Top alignment and the top margin.
        /// </summary>
        private double SetY(FrameworkElement control, double MovedY)
        {
            FrameworkElement IEParent = (FrameworkElement)control.Parent;
            if (control.Height < IEParent.ActualHeight)
            {
                control.VerticalAlignment = VerticalAlignment.Center;
                return 0;
            }          
            if (control.VerticalAlignment == VerticalAlignment.Center)
            {
                control.VerticalAlignment = VerticalAlignment.Top;
                MovedY += (IEParent.ActualHeight - control.Height) / 2;
            }
            else
            {
                MovedY += control.Margin.Top;
            }

            double iMax = IEParent.ActualHeight - control.Height;
            if (MovedY < iMax) return iMax;
            return Math.Min(0, MovedY);
        }



        #endregion
    }
}
