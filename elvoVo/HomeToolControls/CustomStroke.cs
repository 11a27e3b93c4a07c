/*
 * Renders an ink stroke as a geometric outline instead of freehand ink. The constructor keeps the
 * stylus points and a DrawType. WPF calls DrawCore whenever the stroke is rendered; it switches on
 * that type and reads stylus points by fixed index for most shapes. For rectangles it asks two
 * helper scans for the bounding corners. A new pen and geometry are built on every call, and
 * nothing is cached between draws, so the output always reflects the current StylusPoints and
 * _currentType.
 */
using evreRelClassBase;
using evreRelClass;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// Stroke whose DrawCore ignores the ink attributes and draws one red shape, 2 units thick,
    /// chosen by _currentType from the first few stylus points.
    /// </summary>
    public class CustomStroke : Stroke
    {
        #region 变量
        /// <summary>
        /// This is a plain public field, so assigning it raises no change notification; the new
        /// shape shows only when the stroke is next rendered.
        /// </summary>
        public DrawType _currentType;
        /// <summary>
        /// Read once per instance at construction through an "as" cast, which yields null instead
        /// of throwing when the main window is some other type.
        /// </summary>
        private evreRelClassMain _main = System.Windows.Application.Current.MainWindow as evreRelClassMain;
        #endregion

        #region 构造函数
        /// <summary>
        /// The points are stored as given; each shape reads fixed indices, so the caller must
        /// supply enough points for the chosen type.
        /// </summary>
        public CustomStroke(System.Windows.Input.StylusPointCollection pts, DrawType currentType)
            : base(pts)
        {
            // The base Stroke constructor has already received the same collection, and Stroke
            // does not accept an empty point collection, so at least one point exists here; most
            // shapes still need two or more.
            StylusPoints = pts;
            _currentType = currentType;
        }
        #endregion

        #region 自定义画线
        /// <summary>
        /// The ink attributes are checked only for null. Colour and thickness come from the red pen
        /// created inside each case, so changing DrawingAttributes on this stroke has no visible
        /// effect.
        /// </summary>
        protected override void DrawCore(System.Windows.Media.DrawingContext drawingContext, System.Windows.Ink.DrawingAttributes drawingAttributes)
        {
            // Any exception, including an index out of range from too few points, is swallowed
            // here, so a bad stroke simply draws nothing.
            try
            {
                #region 错误判断
                /*
                 * drawingContext -- 绘制上下文
                 * drawingAttributes -- 绘制属性(Mode-绘制模式 DrawingColor-颜色 DrawingCGFlags-查询异类别属性 Height,Width)
                 */
                if (null == drawingContext) 
                {
                    // This and the check below throw inside the try, so the catch at the end
                    // absorbs them and the caller never sees the exception.
                    throw new ArgumentNullException("drawingContext");
                }
                if (null == drawingAttributes) 
                {
                    throw new ArgumentNullException("drawingAttributes");
                }
                #endregion

                #region 绘画模式
                // A DrawType value with no case here falls out of the switch and draws nothing,
                // without any error.
                switch (_currentType)
                {
                    // Uses points 0 and 1 as opposite ends of a diameter: for (0,0) and (6,8) the
                    // centre is (3,4) and the radius is 10/2 = 5.
                    case DrawType.Circle:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Input.StylusPoint start = this.StylusPoints[0];
                            // Only points 0 and 1 are read, so any later points in the collection
                            // do not affect the circle.
                            System.Windows.Input.StylusPoint end = this.StylusPoints[1];
                            // 计算圆心与半径 
                            double radius = Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2)) / 2;
                            // A null brush draws the outline only, leaving the inside unfilled.
                            // When points 0 and 1 coincide, the radius is 0 and the ellipse
                            // collapses to the centre.
                            drawingContext.DrawEllipse(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), new System.Windows.Point((end.X + start.X) / 2, (end.Y + start.Y) / 2), radius, radius);
                        }
                        break;
                    // The outline visits the points in the order 0,2,4,5,3,1 and then closes back
                    // to 0; at least six points are needed.
                    case DrawType.Hexagon:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Point point1 = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point point2 = new System.Windows.Point(this.StylusPoints[2].X, this.StylusPoints[2].Y);
                            System.Windows.Point point3 = new System.Windows.Point(this.StylusPoints[4].X, this.StylusPoints[4].Y);
                            System.Windows.Point point4 = new System.Windows.Point(this.StylusPoints[5].X, this.StylusPoints[5].Y);
                            System.Windows.Point point5 = new System.Windows.Point(this.StylusPoints[3].X, this.StylusPoints[3].Y);
                            System.Windows.Point point6 = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);

                            // The path pattern shared by the polygon cases is one PathFigure,
                            // whose StartPoint is the first vertex and whose LineSegments list the
                            // remaining vertices in drawing order, wrapped in a collection and
                            // assigned to a PathGeometry.
                            PathGeometry g = new PathGeometry();
                            PathSegmentCollection pointseg = new PathSegmentCollection();
                            pointseg.Add(new LineSegment(point2, true));
                            pointseg.Add(new LineSegment(point3, true));
                            pointseg.Add(new LineSegment(point4, true));
                            pointseg.Add(new LineSegment(point5, true));
                            pointseg.Add(new LineSegment(point6, true));

                            PathFigure pf = new PathFigure();
                            // IsClosed adds the final edge from point6 back to StartPoint, which
                            // is why no segment to point1 is listed.
                            pf.IsClosed = true;
                            pf.StartPoint = point1;
                            pf.Segments = pointseg;

                            PathFigureCollection pfc = new PathFigureCollection();
                            pfc.Add(pf);

                            g.Figures = pfc;

                            // Only the outline is drawn because the fill brush is null.
                            drawingContext.DrawGeometry(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), g);
                        }
                        break;
                    // The rectangle spans the two corner points found by scanning every stylus
                    // point; the pen is fixed red.
                    case DrawType.Rectangle:
                        {
                            // Each helper scans every stylus point, not just the first two. For
                            // points (2,5) and (8,1), the corners are (2,1) and (8,5), giving a 6
                            // by 4 rectangle. Rect accepts any two opposite corners.
                            drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), new Rect(GetTheLeftTopPoint(), GetTheRightBottomPoint()));
                        }
                        break;
                    // Starts at point 0 and adds a segment back to point 0 first, which is zero
                    // length; then 1, 2 and closing. Needs three points.
                    case DrawType.Triangle:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Point point1 = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point point2 = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);
                            System.Windows.Point point3 = new System.Windows.Point(this.StylusPoints[2].X, this.StylusPoints[2].Y);

                            PathGeometry g = new PathGeometry();
                            PathSegmentCollection pointseg = new PathSegmentCollection();
                            pointseg.Add(new LineSegment(point1, true));
                            pointseg.Add(new LineSegment(point2, true));
                            pointseg.Add(new LineSegment(point3, true));

                            PathFigure pf = new PathFigure();
                            pf.IsClosed = true;
                            pf.StartPoint = point1;
                            pf.Segments = pointseg;

                            PathFigureCollection pfc = new PathFigureCollection();
                            pfc.Add(pf);

                            g.Figures = pfc;

                            drawingContext.DrawGeometry(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), g);
                        }
                        break;
                    // The line runs from point 0 to point 1; any points after index 1 are ignored.
                    case DrawType.SolidLine:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Point startPoint = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point endPoint = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);
                            drawingContext.DrawLine(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), startPoint, endPoint);
                        }
                        break;
                    case DrawType.DottedLine:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Point startPoint = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point endPoint = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);

                            System.Windows.Media.Pen p = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2);
                            // WPF dash lengths are multiples of the pen thickness, so with a
                            // thickness of 2 the dashes and gaps are twice their nominal length.
                            p.DashStyle = DashStyles.Dash;
                            drawingContext.DrawLine(p, startPoint, endPoint);
                        }
                        break;
                    case DrawType.Arrow:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Point startPoint = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point endPoint = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);
                            // Angle of the vector from the end point back to the start, so the
                            // head lines open back along the shaft.
                            double b = Math.Atan2((StylusPoints[0].Y - StylusPoints[1].Y), (StylusPoints[0].X - StylusPoints[1].X));
                            // When start and end are the same point, Atan2(0,0) returns 0, so the
                            // head opens toward positive X.
                            double sinB = Math.Sin(b), cosB = Math.Cos(b);
                            double l = 10;
                            // The head size is fixed at 10 by 10 in both directions and does not
                            // scale with the length of the shaft.
                            double w = 10;
                            // Rotates the offset (l, w) by angle b and adds it to the end point;
                            // rotating (l, -w) gives the other side. With b = 0, l = w = 10 the
                            // heads are at end+(10,10) and end+(10,-10).
                            System.Windows.Point topPoint = new System.Windows.Point(StylusPoints[1].X + (l * cosB - w * sinB), StylusPoints[1].Y + (l * sinB + w * cosB));
                            // Expanding the Y term gives end.Y + l*sinB - w*cosB. That is the
                            // rotation of (l, -w), the mirror of topPoint across the shaft.
                            System.Windows.Point bottomPoint = new System.Windows.Point(StylusPoints[1].X + (l * cosB + w * sinB), StylusPoints[1].Y - (w * cosB - l * sinB));

                            System.Windows.Media.Pen p = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2);
                            // The shaft and both head lines share one pen and all meet at
                            // endPoint, so the tip is the end of the stroke.
                            drawingContext.DrawLine(p, startPoint, endPoint);
                            drawingContext.DrawLine(p, topPoint, endPoint);
                            drawingContext.DrawLine(p, bottomPoint, endPoint);

                        }
                        break;
                    // Parallelogram and trapezoid both join four given points in order 0,1,2,3 and
                    // close; shape correctness depends entirely on how the caller placed them.
                    case DrawType.Parallelogram:
                        {
                            #region 平行四边形
                            // 得到笔划的开始与结束点 
                            System.Windows.Point point1 = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point point2 = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);
                            System.Windows.Point point3 = new System.Windows.Point(this.StylusPoints[2].X, this.StylusPoints[2].Y);
                            System.Windows.Point point4 = new System.Windows.Point(this.StylusPoints[3].X, this.StylusPoints[3].Y);

                            PathGeometry g = new PathGeometry();
                            PathSegmentCollection pointseg = new PathSegmentCollection();
                            // As in the triangle case, this first segment goes from StartPoint to
                            // itself and has zero length. The visible edges are 0-1, 1-2 and 2-3,
                            // and the closing edge runs 3-0.
                            pointseg.Add(new LineSegment(point1, true));
                            pointseg.Add(new LineSegment(point2, true));
                            pointseg.Add(new LineSegment(point3, true));
                            pointseg.Add(new LineSegment(point4, true));

                            PathFigure pf = new PathFigure();
                            pf.IsClosed = true;
                            pf.StartPoint = point1;
                            pf.Segments = pointseg;

                            PathFigureCollection pfc = new PathFigureCollection();
                            pfc.Add(pf);

                            g.Figures = pfc;
                            // Only the outline is drawn because the fill brush is null. The four
                            // points must exist, or the index error ends in the catch and nothing
                            // appears.
                            drawingContext.DrawGeometry(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), g);
                            #endregion
                        }
                        break;
                    // The code is the same as for the parallelogram: four points joined in order
                    // 0,1,2,3 and closed, with a zero-length first segment.
                    case DrawType.Trapezoid:
                        {
                            // 得到笔划的开始与结束点 
                            System.Windows.Point point1 = new System.Windows.Point(this.StylusPoints[0].X, this.StylusPoints[0].Y);
                            System.Windows.Point point2 = new System.Windows.Point(this.StylusPoints[1].X, this.StylusPoints[1].Y);
                            System.Windows.Point point3 = new System.Windows.Point(this.StylusPoints[2].X, this.StylusPoints[2].Y);
                            System.Windows.Point point4 = new System.Windows.Point(this.StylusPoints[3].X, this.StylusPoints[3].Y);

                            PathGeometry g = new PathGeometry();
                            PathSegmentCollection pointseg = new PathSegmentCollection();
                            pointseg.Add(new LineSegment(point1, true));
                            pointseg.Add(new LineSegment(point2, true));
                            pointseg.Add(new LineSegment(point3, true));
                            pointseg.Add(new LineSegment(point4, true));

                            PathFigure pf = new PathFigure();
                            pf.IsClosed = true;
                            pf.StartPoint = point1;
                            pf.Segments = pointseg;

                            PathFigureCollection pfc = new PathFigureCollection();
                            pfc.Add(pf);

                            g.Figures = pfc;

                            drawingContext.DrawGeometry(null, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, 2), g);
                        }
                        break;
                }
                #endregion
            }
            catch
            {
            }
        }
        #endregion

        #region 得到图形外切矩形的左上角点
        /// <summary>
        /// 得到图形外切矩形的左上角点
        /// </summary>
        /// <returns>图形外切矩形的左上角点</returns>
        private System.Windows.Point GetTheLeftTopPoint()
        {
            // Takes the least X and the least Y each on its own, starting from MaxValue so the
            // first point sets both.
            if (null == this.StylusPoints)
                throw new ArgumentNullException("StylusPoints");

            System.Windows.Input.StylusPoint point = new System.Windows.Input.StylusPoint(Double.MaxValue, Double.MaxValue);

            foreach (System.Windows.Input.StylusPoint p in this.StylusPoints)
            {
                // The X and Y minima may come from different points. For (2,5) and (8,1), the
                // result is (2,1), which is none of the stylus points.
                point.X = Math.Min(point.X, p.X);
                point.Y = Math.Min(point.Y, p.Y);
            }

            // ToPoint keeps only X and Y; the pressure value of the StylusPoint is discarded.
            return point.ToPoint();
        }
        #endregion

        #region 得到图形外切矩形的右下角点
        /// <summary>
        /// 得到图形外切矩形的右下角点
        /// </summary>
        /// <returns>图形外切矩形的右下角点</returns>
        private System.Windows.Point GetTheRightBottomPoint()
        {
            // Checks the StylusPoints property of the stroke, mirroring the check in
            // GetTheLeftTopPoint.
            if (null == this.StylusPoints)
                throw new ArgumentNullException("StylusPoints");

            // Starts from (0,0), so if every point has negative coordinates the origin is
            // returned.
            System.Windows.Input.StylusPoint point = new System.Windows.Input.StylusPoint(0.0, 0.0);

            foreach (System.Windows.Input.StylusPoint p in this.StylusPoints)
            {
                // Unlike the left-top scan, which starts from MaxValue, this one starts from 0.
                // For (-5,-3) and (4,-1), the result is (4,0), not (4,-1), so for such points the
                // rectangle reaches past the stroke toward the origin.
                point.X = Math.Max(point.X, p.X);
                point.Y = Math.Max(point.Y, p.Y);
            }

            // Only X and Y are returned; the pressure value of the StylusPoint is dropped.
            return point.ToPoint();
        }
        #endregion
    }
}
