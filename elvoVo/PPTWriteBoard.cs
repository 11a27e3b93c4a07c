/*
 * A window holds one InkCanvas and keeps a separate StrokeCollection for each slide page. Changing
 * page swaps which collection the canvas shows, so each page keeps its own ink. The pen,
 * highlighter, eraser and arrow methods only change the canvas's drawing attributes and editing
 * mode. The arrow method also hides the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace elvoVo
{
    /// <summary>
    /// 课件书写板：盖在幻灯片放映上的透明书写层，每页幻灯片一份笔迹
    /// </summary>
    public class PPTWriteBoard : Window
    {
        private readonly InkCanvas inkBoard = new InkCanvas();
        /// <summary>
        /// Page n is stored at index n-1. At least one collection is created, even when totalPages
        /// is 0 or less.
        /// </summary>
        private readonly List<StrokeCollection> pageStrokes = new List<StrokeCollection>();

        /// <summary>
        /// 当前页码（从1开始）
        /// </summary>
        public int PPTCurrentPage { get; private set; }

        public PPTWriteBoard(int totalPages, int currentPage)
        {
            WindowStyle = WindowStyle.None;
            // AllowsTransparency requires WindowStyle.None, which is set on the line before.
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            // 不置顶：置顶的主窗口与工具条留在书写层之上
            Topmost = false;
            ShowInTaskbar = false;
            WindowState = WindowState.Maximized;
            // 透明背景上需要一点底色，笔才能落在书写层上
            inkBoard.Background = new SolidColorBrush(Color.FromArgb(1, 255, 255, 255));
            Content = inkBoard;
            for (int i = 0; i < System.Math.Max(totalPages, 1); i++)
            {
                pageStrokes.Add(new StrokeCollection());
            }
            // Clamped into the pages that exist: with 10 pages, 15 opens page 10 and 0 opens page
            // 1.
            PPTCurrentPage = System.Math.Max(1, System.Math.Min(currentPage, pageStrokes.Count));
            inkBoard.Strokes = pageStrokes[PPTCurrentPage - 1];
            ToWritePen();
        }

        /// <summary>
        /// 上一页
        /// </summary>
        public void PreviousPage()
        {
            GotoPage(PPTCurrentPage - 1);
        }

        /// <summary>
        /// 下一页
        /// </summary>
        public void NextPage()
        {
            GotoPage(PPTCurrentPage + 1);
        }

        private void GotoPage(int page)
        {
            // Out-of-range pages are ignored, so PreviousPage on page 1 and NextPage on the last
            // page do nothing.
            if (page < 1 || page > pageStrokes.Count)
            {
                return;
            }
            PPTCurrentPage = page;
            // The outgoing page's strokes stay in pageStrokes.
            inkBoard.Strokes = pageStrokes[page - 1];
        }

        /// <summary>
        /// 书写笔
        /// </summary>
        public void ToWritePen()
        {
            inkBoard.DefaultDrawingAttributes = new DrawingAttributes() { Color = Colors.Red, Width = 3, Height = 3, FitToCurve = true };
            inkBoard.EditingMode = InkCanvasEditingMode.Ink;
        }

        /// <summary>
        /// 荧光笔
        /// </summary>
        public void ToNitePen()
        {
            inkBoard.DefaultDrawingAttributes = new DrawingAttributes() { Color = Colors.Yellow, Width = 12, Height = 12, IsHighlighter = true };
            inkBoard.EditingMode = InkCanvasEditingMode.Ink;
        }

        /// <summary>
        /// 线擦
        /// </summary>
        public void ToStrokeErase()
        {
            inkBoard.EditingMode = InkCanvasEditingMode.EraseByStroke;
        }

        /// <summary>
        /// 点擦
        /// </summary>
        public void ToPointErase()
        {
            inkBoard.EditingMode = InkCanvasEditingMode.EraseByPoint;
        }

        /// <summary>
        /// 鼠标：收起书写层，点击回到放映
        /// </summary>
        public void ToArrow()
        {
            inkBoard.EditingMode = InkCanvasEditingMode.None;
            // The window is hidden, not closed, so every page's strokes survive until it is shown
            // again.
            Hide();
        }

        /// <summary>
        /// 清除当前页笔迹
        /// </summary>
        public void clearAll()
        {
            // Only the current page is emptied, because inkBoard.Strokes is that page's entry in
            // pageStrokes.
            inkBoard.Strokes.Clear();
        }
    }
}
