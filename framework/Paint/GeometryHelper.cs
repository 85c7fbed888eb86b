using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Framework
{
    public static class GeometryHelper
    {
        /// <summary>
        /// One figure through the points. The segment from point i to point i + 1 is a cubic Bezier
        /// where beziers holds control points for i, else a straight line. No points give an empty
        /// geometry.
        /// </summary>
        public static Geometry GetBezierGeometry(List<Point> points, BezierInfos beziers, bool isClosed, bool isFilled)
        {
            var geometry = new PathGeometry();
            if (points.Count == 0)
                return geometry;

            var figure = new PathFigure { StartPoint = points[0], IsClosed = isClosed, IsFilled = isFilled };
            for (var i = 1; i < points.Count; i++)
            {
                if (beziers != null && beziers.TryGetValue(i - 1, out var controls))
                    figure.Segments.Add(new BezierSegment(controls.Control1, controls.Control2, points[i], true));
                else
                    figure.Segments.Add(new LineSegment(points[i], true));
            }

            geometry.Figures.Add(figure);
            return geometry;
        }

        /// <summary>
        /// The inverse of GetBezierGeometry: the start and end points of the segments of the
        /// geometry's figures, with the control points of its Bezier segments added to beziers.
        /// Quadratic segments become the equal cubic ones; arcs become straight lines.
        /// </summary>
        public static List<Point> GetBezierPoints(this PathGeometry geometry, BezierInfos beziers)
        {
            var points = new List<Point>();
            foreach (var figure in geometry.Figures)
            {
                points.Add(figure.StartPoint);
                foreach (var segment in figure.Segments)
                {
                    switch (segment)
                    {
                        case BezierSegment bezier:
                            AddBezier(points, beziers, bezier.Point1, bezier.Point2, bezier.Point3);
                            break;
                        case PolyBezierSegment polyBezier:
                            for (var i = 0; i + 2 < polyBezier.Points.Count; i += 3)
                                AddBezier(points, beziers, polyBezier.Points[i], polyBezier.Points[i + 1], polyBezier.Points[i + 2]);
                            break;
                        case QuadraticBezierSegment quadratic:
                            AddQuadratic(points, beziers, quadratic.Point1, quadratic.Point2);
                            break;
                        case PolyQuadraticBezierSegment polyQuadratic:
                            for (var i = 0; i + 1 < polyQuadratic.Points.Count; i += 2)
                                AddQuadratic(points, beziers, polyQuadratic.Points[i], polyQuadratic.Points[i + 1]);
                            break;
                        default:
                            points.AddRange(GetPoints(segment));
                            break;
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// The points of the segments of the geometry's figures in order, without the figures'
        /// start points.
        /// </summary>
        public static IEnumerable<Point> GetPoints(this PathGeometry geometry)
        {
            foreach (var figure in geometry.Figures)
                foreach (var segment in figure.Segments)
                    foreach (var point in GetPoints(segment))
                        yield return point;
        }

        private static IEnumerable<Point> GetPoints(PathSegment segment)
        {
            switch (segment)
            {
                case LineSegment line:
                    return new[] { line.Point };
                case PolyLineSegment polyLine:
                    return polyLine.Points;
                case BezierSegment bezier:
                    return new[] { bezier.Point1, bezier.Point2, bezier.Point3 };
                case PolyBezierSegment polyBezier:
                    return polyBezier.Points;
                case QuadraticBezierSegment quadratic:
                    return new[] { quadratic.Point1, quadratic.Point2 };
                case PolyQuadraticBezierSegment polyQuadratic:
                    return polyQuadratic.Points;
                case ArcSegment arc:
                    return new[] { arc.Point };
                default:
                    return new Point[0];
            }
        }

        private static void AddBezier(List<Point> points, BezierInfos beziers, Point control1, Point control2, Point end)
        {
            beziers[points.Count - 1] = (control1, control2);
            points.Add(end);
        }

        private static void AddQuadratic(List<Point> points, BezierInfos beziers, Point control, Point end)
        {
            // A quadratic curve from p0 through control q is the cubic one with control points
            // p0 + 2/3 (q - p0) and end + 2/3 (q - end).
            var start = points[points.Count - 1];
            AddBezier(points, beziers, start + (control - start) * 2 / 3, end + (control - end) * 2 / 3, end);
        }
    }
}
