// Stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting), whose Mono copy is not
// implemented: the members the NORRADOR-OM tool calls. A Windows Forms control that draws each
// series as a line or as columns on one chart area, with the Y axis automatic (NaN) or fixed,
// the axis title and a legend.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line, Column }

    public class Axis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public string Title { get; set; } = "";
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class DataPoint
    {
        public DataPoint(double y) { Y = y; }
        public double Y { get; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        /// <summary>Replaces the points with the given Y values.</summary>
        public void DataBindY(params IEnumerable[] yValues)
        {
            Clear();
            foreach (object y in yValues[0]) { Add(new DataPoint(Convert.ToDouble(y))); }
        }
    }

    public class Series
    {
        public Series() { }
        public Series(string name) { Name = name; }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public string LegendText { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public int BorderWidth { get; set; } = 1;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : List<Series>
    {
        public new Series Add(Series series)
        {
            base.Add(series);
            return series;
        }

        public Series Add(string name)
        {
            return Add(new Series(name));
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] palette = { Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Crimson, Color.MediumPurple, Color.Sienna };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public List<Legend> Legends { get; } = new List<Legend>();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public void BeginInit() { }

        public void EndInit() { Invalidate(); }

        public new void Update()
        {
            Invalidate();
            base.Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics gr = e.Graphics;
            Axis axis = ChartAreas.Count > 0 ? ChartAreas[0].AxisY : new Axis();
            Rectangle plot = new Rectangle(70, 10, Math.Max(10, Width - 200), Math.Max(10, Height - 40));

            List<double> all = Series.SelectMany(s => s.Points.Select(p => p.Y)).Where(y => !double.IsNaN(y) && !double.IsInfinity(y)).ToList();
            double min = !double.IsNaN(axis.Minimum) ? axis.Minimum : (all.Count > 0 ? Math.Min(0, all.Min()) : 0);
            double max = !double.IsNaN(axis.Maximum) ? axis.Maximum : (all.Count > 0 ? all.Max() : 1);
            if (max <= min) { max = min + 1; }
            Func<double, float> to_y = v => (float)(plot.Bottom - (Math.Max(min, Math.Min(max, v)) - min) / (max - min) * plot.Height);

            using (Pen axis_pen = new Pen(Color.Black))
            {
                gr.DrawRectangle(axis_pen, plot);
            }
            for (int i = 0; i <= 4; i++)
            {
                double v = min + (max - min) * i / 4;
                gr.DrawString(v.ToString("G3"), Font, Brushes.Black, 2, to_y(v) - 7);
            }
            if (!string.IsNullOrEmpty(axis.Title))
            {
                gr.DrawString(axis.Title, Font, Brushes.Black, plot.Left, plot.Bottom + 8);
            }

            int count = Math.Max(1, Series.Max(s => (int?)s.Points.Count) ?? 1);
            for (int si = 0; si < Series.Count; si++)
            {
                Series s = Series[si];
                Color color = palette[si % palette.Length];
                if (s.ChartType == SeriesChartType.Line && s.Points.Count > 1)
                {
                    PointF[] pts = s.Points.Select((p, i) => new PointF(plot.Left + (float)i * plot.Width / Math.Max(1, count - 1), to_y(p.Y))).ToArray();
                    using (Pen pen = new Pen(color, s.BorderWidth)) { gr.DrawLines(pen, pts); }
                }
                else
                {
                    float slot = (float)plot.Width / count / Math.Max(1, Series.Count);
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        float x = plot.Left + (float)i * plot.Width / count + si * slot;
                        float top = to_y(s.Points[i].Y);
                        using (Brush brush = new SolidBrush(color)) { gr.FillRectangle(brush, x + 2, top, Math.Max(1, slot - 4), plot.Bottom - top); }
                    }
                }
                using (Brush brush = new SolidBrush(color)) { gr.FillRectangle(brush, plot.Right + 10, plot.Top + 5 + si * 18, 12, 12); }
                gr.DrawString(s.LegendText ?? s.Name, Font, Brushes.Black, plot.Right + 26, plot.Top + 4 + si * 18);
            }
        }
    }
}
