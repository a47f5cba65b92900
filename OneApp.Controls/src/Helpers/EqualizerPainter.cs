using SkiaSharp;
using SkiaSharp.Views.Maui;
using OneApp.Utilities;

namespace OneApp.Controls.Helpers
{
    public class EqualizerPainter : IDisposable
    {
        public void PaintEqualizer(SKCanvas canvas, List<int> equalizer, SKColor color)
        {
            try
            {
                // Clearing first means an empty or null list leaves a blank canvas instead of the
                // previous curve.
                canvas.Clear();
                if (equalizer == null || !equalizer.Any())
                {
                    return;
                }

                var info = canvas.DeviceClipBounds;

                using var stroke = new SKPaint
                {
                    Color = color,
                    Style = SKPaintStyle.Stroke,
                    StrokeCap = SKStrokeCap.Round,
                    StrokeJoin = SKStrokeJoin.Round,
                    StrokeWidth = 4,
                    IsAntialias = true,
                };

                // Define how much available space we have around the graph.
                var margin = (8f, 4f);

                // Calculate the size of the graph minus margins
                var width = info.Width - 2 * margin.Item1;
                var height = info.Height - 2 * margin.Item2;

                // The list of eq points range from -6 to 6.
                // Calculate the corresponding point inside the graph area between top and bottom margins
                // Calculate the x value by dividing the supplies index by the length of the list
                float max = equalizer.Count - 1;
                // Each level maps to a fraction: x = i / (Count - 1), y = (eq + 6) / 12, so -6
                // lands on the bottom margin and +6 on the top; level 0 on a 100px-tall area with
                // margin 4 gives y = 4 + 100 - 50 = 54.
                var points = equalizer
                    .Select((eq, i) => new SKPoint(i / max, (eq + 6) / 12f))
                    .Select(p => new SKPoint(margin.Item1 + width * p.X, margin.Item2 + (height - height * p.Y)))
                    .ToList();

                SKPath path;

                // With a single point, max is 0 and x becomes NaN; with one or two points only
                // straight segments are drawn, since the smooth path needs a neighbour on each
                // side.
                if (points.Count < 3)
                {
                    path = new SKPath();
                    path.MoveTo(points[0]);
                    foreach (var point in points.Skip(1))
                    {
                        path.LineTo(point);
                    }
                }
                else
                {
                    path = CreateSmoothPath(points);
                }

				canvas.DrawPath(path, stroke);
            }
            catch (Exception ex)
            {
                // Any drawing failure is swallowed and logged so a bad frame never crashes the
                // view.
                Console.WriteLine(ex.Message);
                Console.WriteLine("Bad coder!");
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Requires at least two points and evenly spaced x values, since the control distance is
        /// taken from the first gap only.
        /// </summary>
        private SKPath CreateSmoothPath(List<SKPoint> originalPoints)
        {
            // Convert the points from SKPoint to a more accessible RalvinexPoint type
            var points = originalPoints.Select(ToPoint).ToList();

            // This factor determines how much to curve the line, the lower the more angular.
            var xControlDistance = (points[1].X - points[0].X) / 4f;

            var controlPoints = new List<(RalvinexPoint, RalvinexPoint)>();
            // The first point gets only an outgoing handle pointing toward its neighbour.
            controlPoints.Add((points[0], points[0] + (points[1] - points[0]).Normalized * xControlDistance));

            // Calculate control points for the intermediary points
            for (var i = 1; i < points.Count-1; i++)
            {
                var p0 = points[i - 1];
                var p1 = points[i];
                // The handle direction follows the line from the previous to the next point, so
                // the curve passes through each point without a kink.
                var delta = (points[i + 1] - p0).Normalized * xControlDistance;
                controlPoints.Add((p1 - delta, p1 + delta));
            }

            // Calculate control points for the last point
            var previous = points[points.Count - 2];
            var last = points[points.Count - 1];
            // The last point gets only an incoming handle, so it is paired with itself as the
            // unused outgoing one.
            controlPoints.Add((last - (last - previous).Normalized * xControlDistance, last));

            // Generate the path
            var path = new SKPath();
            path.MoveTo(ToSKPoint(points[0]));
            for (var i = 1; i < points.Count; i++)
            {
                var c0 = ToSKPoint(controlPoints[i - 1].Item2);
                var c1 = ToSKPoint(controlPoints[i].Item1);
                var p1 = ToSKPoint(points[i]);
                path.CubicTo(c0, c1, p1);
            }

            return path;
        }

        private SKPoint ToSKPoint(RalvinexPoint p) => new SKPoint((float)p.X, (float)p.Y);
        private RalvinexPoint ToPoint(SKPoint p) => new RalvinexPoint(p.X, p.Y);
    }
}
