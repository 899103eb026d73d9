// Stand-in for the TeeChart ActiveX chart control (AxTeeChart/TeeChart) of the curve windows.
// It keeps the points added to each series and draws every series as a plain line with its
// title; no other rendering of the real control is reproduced.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TeeChart
{
    /// <summary>
    /// AxTChart keeps a list of ChartSeries. AddXY stores each point and label and invalidates the
    /// chart. OnPaint clears to Panel.Color, read as 0xRRGGBB, and draws Header.Text[0]. It scales
    /// X over all points, and Y over the range set by Axis.Left.SetMinMax, or over the data when
    /// that range is empty. Flat data is padded by 1 on each side, and no data gives 0..1. Each
    /// series gets a colour from a cycle of six, a dot at its last point and, with Legend.Visible,
    /// a legend entry. AddSeries ignores its kind, and AddXY ignores its colour.
    /// </summary>
    public enum ESeriesClass { scLine = 0, scFastLine = 6 }
}

namespace AxTeeChart
{
    public class AxTChart : Control
    {
        private readonly List<ChartSeries> series = new List<ChartSeries>();
        private static readonly Color[] colors = { Color.Red, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown };

        public AxTChart()
        {
            Panel = new ChartPanel(); Header = new ChartHeader(); Legend = new ChartLegend();
            Aspect = new ChartAspect(); Axis = new ChartAxis();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public ChartPanel Panel { get; private set; }
        public ChartHeader Header { get; private set; }
        public ChartLegend Legend { get; private set; }
        public ChartAspect Aspect { get; private set; }
        public ChartAxis Axis { get; private set; }

        public int SeriesCount { get { return series.Count; } }

        public void BeginInit() { }

        public void EndInit() { }

        public int AddSeries(TeeChart.ESeriesClass kind)
        {
            series.Add(new ChartSeries(this));
            return series.Count - 1;
        }

        public ChartSeries Series(int index) { return series[index]; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.FromArgb((Panel.Color >> 16) & 0xff, (Panel.Color >> 8) & 0xff, Panel.Color & 0xff));
            int top = 4;
            if (Header.Visible && Header.Text[0] != null)
            {
                g.DrawString(Header.Text[0], Font, Brushes.Black, 4, top);
                top += Font.Height + 4;
            }
            Rectangle plot = new Rectangle(50, top, Width - 180, Height - top - 24);
            if (plot.Width < 10 || plot.Height < 10) return;
            g.FillRectangle(Brushes.White, plot);
            g.DrawRectangle(Pens.Gray, plot);
            double min = Axis.Left.Minimum, max = Axis.Left.Maximum;
            double minX = double.MaxValue, maxX = double.MinValue;
            foreach (ChartSeries s in series)
                foreach (PointF p in s.Points) { if (p.X < minX) minX = p.X; if (p.X > maxX) maxX = p.X; }
            if (max <= min)
            {
                min = double.MaxValue; max = double.MinValue;
                foreach (ChartSeries s in series)
                    foreach (PointF p in s.Points) { if (p.Y < min) min = p.Y; if (p.Y > max) max = p.Y; }
                if (max < min) { min = 0; max = 1; }
                if (max == min) { min -= 1; max += 1; }
            }
            if (maxX <= minX) maxX = minX + 1;
            g.DrawString(max.ToString("0.#"), Font, Brushes.Black, 2, plot.Top);
            g.DrawString(min.ToString("0.#"), Font, Brushes.Black, 2, plot.Bottom - Font.Height);
            for (int i = 0; i < series.Count; i++)
            {
                ChartSeries s = series[i];
                using (Pen pen = new Pen(colors[i % colors.Length], 2))
                {
                    List<PointF> pts = new List<PointF>();
                    foreach (PointF p in s.Points)
                        pts.Add(new PointF((float)(plot.Left + (p.X - minX) / (maxX - minX) * plot.Width),
                            (float)(plot.Bottom - (p.Y - min) / (max - min) * plot.Height)));
                    if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
                    if (pts.Count > 0) g.DrawEllipse(pen, pts[pts.Count - 1].X - 2, pts[pts.Count - 1].Y - 2, 4, 4);
                    if (Legend.Visible)
                    {
                        g.DrawLine(pen, plot.Right + 10, plot.Top + 8 + i * 18, plot.Right + 30, plot.Top + 8 + i * 18);
                        g.DrawString(s.Title ?? "", Font, Brushes.Black, plot.Right + 34, plot.Top + i * 18);
                    }
                }
            }
        }
    }

    public class ChartSeries
    {
        private readonly Control owner;

        internal ChartSeries(Control owner) { this.owner = owner; Points = new List<PointF>(); Labels = new List<string>(); }

        public string Title { get; set; }
        public string LabelsSource { get; set; }
        public List<PointF> Points { get; private set; }
        public List<string> Labels { get; private set; }

        public void Clear() { Points.Clear(); Labels.Clear(); owner.Invalidate(); }

        public int AddXY(double x, double y, string label, uint color)
        {
            Points.Add(new PointF((float)x, (float)y));
            Labels.Add(label);
            owner.Invalidate();
            return Points.Count - 1;
        }
    }

    public class ChartPanel { public int Color { get; set; } = 0xffffff; }

    public class ChartHeader
    {
        public bool Visible { get; set; }
        public string[] Text { get; } = new string[1];
    }

    public class ChartLegend { public bool CheckBoxes { get; set; } public bool Visible { get; set; } }

    public class ChartAspect { public bool View3D { get; set; } }

    public class ChartAxis { public ChartLeftAxis Left { get; } = new ChartLeftAxis(); }

    public class ChartLeftAxis
    {
        public double Minimum { get; private set; }
        public double Maximum { get; private set; }

        public void SetMinMax(double min, double max) { Minimum = min; Maximum = max; }
    }
}
