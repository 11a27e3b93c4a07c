/*
 * Maps clicks on the shape buttons to a DrawType, shows that shape's caption in tbCurrent and
 * passes the choice to the host through the NotifyInkcanvasEditModeChange callback. Button_Click
 * picks the case by the button's Tag, stores the type in _currentType and calls
 * NotifyInkcanvasEditModeChangeMethod, which wraps the type in a CurrentTypeEventArgs. With no
 * callback assigned, a click only changes the stored type and the caption.
 */
using evreRelClassBase;
using evreRelClassBase.EventArg;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolGraphPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolGraphPanel : UserControl
    {
        public HomeToolGraphPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned by the host. After each recognized click it receives the chosen shape. While it
        /// is null, clicks still update _currentType and tbCurrent.
        /// </summary>
        public Action<CurrentTypeEventArgs> NotifyInkcanvasEditModeChange;
        /// <summary>
        /// Last shape chosen. It holds the enum's default value until a recognized button has been
        /// clicked.
        /// </summary>
        private DrawType _currentType;

        /// <summary>
        /// Shared by all shape buttons. A null Tag, or a Tag whose text matches none of the names,
        /// leaves the type, the caption and the listener untouched.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CustomButton bu = sender as CustomButton;
            if (bu.Tag != null)
            {
                // Each branch does three steps in the same order: store the type, set the caption,
                // then notify. For example, Tag "btnSolidLine" gives DrawType.SolidLine.
                if (bu.Tag.ToString() == "btnSolidLine")
                {
                    _currentType = DrawType.SolidLine;
                    tbCurrent.Content = "实线";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnDottedLine")
                {
                    _currentType = DrawType.DottedLine;
                    tbCurrent.Content = "虚线";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnArrow")
                {
                    _currentType = DrawType.Arrow;
                    tbCurrent.Content = "箭头";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnRectangle")
                {
                    _currentType = DrawType.Rectangle;
                    tbCurrent.Content = "矩形";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnCircle")
                {
                    _currentType = DrawType.Circle;
                    tbCurrent.Content = "圆";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnTriangle")
                {
                    // Button names and enum members differ here and below (btnTrapezium to
                    // Trapezoid, btnDiamond to Parallelogram), so match by Tag, not by spelling.
                    _currentType = DrawType.Triangle;
                    tbCurrent.Content = "三角形";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnTrapezium")
                {
                    _currentType = DrawType.Trapezoid;
                    tbCurrent.Content = "梯形";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnHexagon")
                {
                    _currentType = DrawType.Hexagon;
                    tbCurrent.Content = "多边形";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
                else if (bu.Tag.ToString() == "btnDiamond")
                {
                    _currentType = DrawType.Parallelogram;
                    tbCurrent.Content = "平行四边形";
                    NotifyInkcanvasEditModeChangeMethod(_currentType);
                }
            }

        }

        /// <summary>
        /// Builds a new CurrentTypeEventArgs for each call. The null check lets the panel work with
        /// no host listening.
        /// </summary>
        private void NotifyInkcanvasEditModeChangeMethod(DrawType dt)
        {
            if (NotifyInkcanvasEditModeChange != null)
            {
                CurrentTypeEventArgs ce = new CurrentTypeEventArgs(dt);
                NotifyInkcanvasEditModeChange(ce);
            }
        }
    }
}
