/*
 * Draws pen strokes that arrive from the shared zalneDorController onto a small ink board. Each
 * received point is scaled into the InkCanvas and turned so the origin is the top-left corner. On
 * the UI thread it then either starts a new stroke or extends the last one, with blnIsFinish
 * carrying that state from one event to the next. Points are ignored while the cursor source is in
 * card mode. Closing unchecks the SmallBlackboard toolbar button on the main window, and the
 * handler is detached once the window has closed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using evreRelClass;
using zalneDor.Models.DataModels;
using zalneDor;
using evreRelClassBase;

namespace elvoVo
{
    /// <summary>
    /// evreRelClassSmallBlackBoard.xaml 的交互逻辑
    /// </summary>
    public partial class evreRelClassSmallBlackBoard : evreRelClassBase.evreRelWindow
    {
        #region 变量
        private evreRelClassMain mainWindow = null;
        /// <summary>
        /// True between strokes: set when a point arrives with IsWrite false, and cleared when the
        /// next writing point opens a stroke.
        /// </summary>
        private bool blnIsFinish = true;        //每笔书写点集合开始标识位
        /// <summary>
        /// The default pen is white, 1.5 wide, with an ellipse tip, curve fitting and pressure
        /// ignored; each new stroke takes the pen that is current at that moment.
        /// </summary>
        public static readonly DependencyProperty CurrentPenProperty =
           DependencyProperty.Register("CurrentPen", typeof(DrawingAttributes), typeof(evreRelClassSmallBlackBoard),
                                       new PropertyMetadata(new DrawingAttributes() { Color = System.Windows.Media.Colors.White, Height = 1.5, Width = 1.5, FitToCurve = true, IgnorePressure = true, IsHighlighter = false, StylusTip = StylusTip.Ellipse, StylusTipTransform = System.Windows.Media.Matrix.Identity }));
        /// <summary>
        /// 设置或获取 当前笔属性
        /// </summary>
        [System.ComponentModel.Description("笔属性")]
        public DrawingAttributes CurrentPen
        {
            get { return (DrawingAttributes)GetValue(CurrentPenProperty); }
            set { SetValue(CurrentPenProperty, value); }
        }
        #endregion 变量
        #region 方法
        public evreRelClassSmallBlackBoard()
        {
            InitializeComponent();
            // Removing before adding keeps at most one subscription from this window; removing a
            // handler that is not attached does nothing.
            zalneDorController.GetInstance().WriteDataReceived -= evreRelClass_WriteDataReceived;
            zalneDorController.GetInstance().WriteDataReceived += evreRelClass_WriteDataReceived;
            // Detaching on Closed stops the controller from calling into a closed window.
            this.Closed += (s, e) => zalneDorController.GetInstance().WriteDataReceived -= evreRelClass_WriteDataReceived;
        }
        #endregion 方法


        private void winSmallBlackBoard_Loaded(object sender, RoutedEventArgs e)
        {
            this.mainWindow = Application.Current.MainWindow as evreRelClass.evreRelClassMain;
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            inkWrite.Strokes.Clear();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            System.Threading.Thread.Sleep(500);
            // Unchecks the main window's SmallBlackboard button so the toolbar matches the closed
            // board; mainWindow is set on Loaded.
            mainWindow.toolMain.toolMidDown.ToolChilds.Where(b => b.ButtonType.Equals(evreRelClassBase.BaseControl.ToolBarButtonType.SmallBlackboard)).FirstOrDefault().IsChecked = false;
            this.Close();
        }
        #region evreRelClass接收书写笔迹事件
        /// <summary>
        /// evreRelClass笔迹接收委托实现
        /// </summary>
        /// <param name="args"></param>
        private void evreRelClass_WriteDataReceived(WriteDataModel ptWrite)
        {
            //非识别卡模式
            if (SystemConstant.CursorSourceMode == CursorControlSource.CardCursorMode)
            {
                return;
            }
            //主线程加载
            DataReceiveEvent displayData = () =>
            {
                zalneDorController.GetInstance().WriteLog("ExecuteWriteData...");
                // The received X is scaled by the canvas height over PAGE_MAXWIDTH and Y by the
                // canvas width over PAGE_MAXHEIGHT. The point is then turned a quarter turn: the
                // new X is the scaled Y and the new Y is the canvas height minus the scaled X.
                // With a canvas height of 300 and scaled values 50 and 120, the drawn point is
                // (120, 250).
                try
                {
                    //设置接收坐标长宽比例（解决笔迹在讲义区域上错乱的情况）
                    StylusPoint StylusPointReceivePoint = new StylusPoint()
                    {
                        X = ptWrite.ReceivePoint.X * (inkWrite.Height / Constant.PAGE_MAXWIDTH),
                        Y = ptWrite.ReceivePoint.Y * (inkWrite.Width / Constant.PAGE_MAXHEIGHT)
                    };
                    //转换为左上角为原点
                    StylusPointReceivePoint = new StylusPoint(StylusPointReceivePoint.Y, inkWrite.Height - (StylusPointReceivePoint.X));

                    // A point with IsWrite false is the pen lifting: it is not drawn, and the next
                    // writing point starts a new stroke.
                    if (!ptWrite.IsWrite)
                    {
                        blnIsFinish = true;
                        return;
                    }
                    if (blnIsFinish)
                    {
                        // A stroke needs at least one point, so the first point creates it with
                        // the current pen.
                        StylusPointCollection blackBoardReceivePoint = new StylusPointCollection { StylusPointReceivePoint };
                        Stroke blackBoardReceiveStroke = new Stroke(blackBoardReceivePoint, CurrentPen);
                        //当前白板层插入一个笔迹
                        inkWrite.Strokes.Add(blackBoardReceiveStroke);
                        blnIsFinish = false;
                    }
                    else
                    {
                        //当前白板层的最后笔迹增加一个坐标点集合
                        this.inkWrite.Strokes[this.inkWrite.Strokes.Count - 1].StylusPoints.Add(StylusPointReceivePoint);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the point is dropped, so the success log below is
                    // written only for points added to the ink.
                    zalneDorController.GetInstance().WriteErrorLog("ExecuteWriteData", ex.Message);
                    return;
                }
                zalneDorController.GetInstance().WriteLog("ExecuteWriteData Success");
            };
            // Drawing is queued on the window's dispatcher because the InkCanvas may only be
            // changed on its own thread; BeginInvoke returns without waiting.
            this.Dispatcher.BeginInvoke(displayData, new object[] { });
        }
        #endregion
    }
}
