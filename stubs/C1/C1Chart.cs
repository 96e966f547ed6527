// Stand-in for the ComponentOne C1Chart WinForms control, written from the project's callers:
// only the members they use. It draws its axes, the series of Group0 (Y axis) and Group1 (second
// Y axis) as lines, symbols or high-low bars, and the legend; the same drawing serves the
// screen, SaveImage and PrintChart.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    public enum Chart2DTypeEnum { XYPlot, HiLoOpenClose }
    public enum SymbolShapeEnum { None, Box, Diamond }
    public enum LinePatternEnum { Solid, None }
    public enum AnnotationMethodEnum { Values, ValueLabels }
    public enum TickMarksEnum { None, Inside, Outside }
    public enum SeriesDisplayEnum { Show, ExcludeHoles }

    /// <summary>Any change to chart data or axes repaints the charts shown.</summary>
    internal static class Changes
    {
        /// <summary>
        /// A single event shared by the whole program. In this stub, a change to any chart's data
        /// or axes repaints every C1Chart that exists, whereas the real control repaints only the
        /// chart whose data changed.
        /// </summary>
        internal static event Action Changed;
        internal static void Touch() { Changed?.Invoke(); }
    }

    /// <summary>Values of one coordinate of a series; a value that is not a number is a hole.</summary>
    public class ChartDataArray
    {
        readonly List<double> values = new List<double>();
        public int Length { get { return values.Count; } }
        public object this[int index] { get { return values[index]; } set { values[index] = ToDouble(value); Changes.Touch(); } }
        public void Add(object value) { values.Add(ToDouble(value)); Changes.Touch(); }
        internal double At(int i) { return i < values.Count ? values[i] : double.NaN; }

        static double ToDouble(object v)
        {
            double d;
            if (v is string) return double.TryParse((string)v, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : double.NaN;
            if (v == null || v is DBNull) return double.NaN;
            return Convert.ToDouble(v, CultureInfo.CurrentCulture);
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LineStyle
    {
        public Color Color { get; set; } = Color.Empty;
        public LinePatternEnum Pattern { get; set; }
        public int Thickness { get; set; } = 1;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SymbolStyle
    {
        public SymbolShapeEnum Shape { get; set; } = SymbolShapeEnum.Box;
        public int Size { get; set; } = 5;
        public Color Color { get; set; } = Color.Empty;
    }

    public class ChartDataSeries
    {
        public ChartDataArray X { get; } = new ChartDataArray();
        public ChartDataArray Y { get; } = new ChartDataArray();
        public ChartDataArray Y1 { get; } = new ChartDataArray();
        public ChartDataArray Y2 { get; } = new ChartDataArray();
        public ChartDataArray Y3 { get; } = new ChartDataArray();
        public string Label { get; set; } = "";
        public bool LegendEntry { get; set; } = true;
        public LineStyle LineStyle { get; } = new LineStyle();
        public SymbolStyle SymbolStyle { get; } = new SymbolStyle();
        public SeriesDisplayEnum Display { get; set; }
    }

    public class ChartDataSeriesCollection : Collection<ChartDataSeries>
    {
        public void RemoveAll() { Clear(); }
        protected override void InsertItem(int index, ChartDataSeries item) { base.InsertItem(index, item); Changes.Touch(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changes.Touch(); }
        protected override void ClearItems() { base.ClearItems(); Changes.Touch(); }
    }

    public class ChartData
    {
        public ChartDataSeriesCollection SeriesList { get; } = new ChartDataSeriesCollection();
        public ChartDataSeries this[int index] { get { return SeriesList[index]; } }
    }

    public class HiLoData
    {
        public bool FullWidth { get; set; }
    }

    public class ChartGroup
    {
        public Chart2DTypeEnum ChartType { get; set; }
        public ChartData ChartData { get; } = new ChartData();
        public HiLoData HiLoData { get; } = new HiLoData();
    }

    public class ChartGroups
    {
        public ChartGroup Group0 { get; } = new ChartGroup();
        public ChartGroup Group1 { get; } = new ChartGroup();
    }

    public class ValueLabel
    {
        public string Text { get; set; }
        public double NumericValue { get; set; }
    }

    public class ValueLabelsCollection : Collection<ValueLabel>
    {
        protected override void InsertItem(int index, ValueLabel item) { base.InsertItem(index, item); Changes.Touch(); }
        protected override void ClearItems() { base.ClearItems(); Changes.Touch(); }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartAxis
    {
        readonly C1Chart chart;
        double min, max = 1, unitMajor = 1, unitMinor;
        bool autoMin = true, autoMax = true, autoMajor = true, autoMinor = true;
        string text;
        internal ChartAxis(C1Chart chart) { this.chart = chart; }

        /// <summary>While AutoMin (AutoMax) is on, the range drawn, rounded out to the major unit.</summary>
        public double Min { get { double lo, hi, u; Range(out lo, out hi, out u); return lo; } set { min = value; autoMin = false; Changes.Touch(); } }
        public double Max { get { double lo, hi, u; Range(out lo, out hi, out u); return hi; } set { max = value; autoMax = false; Changes.Touch(); } }
        public bool AutoMin { get { return autoMin; } set { autoMin = value; Changes.Touch(); } }
        public bool AutoMax { get { return autoMax; } set { autoMax = value; Changes.Touch(); } }
        public double UnitMajor { get { double lo, hi, u; Range(out lo, out hi, out u); return u; } set { unitMajor = value; autoMajor = false; Changes.Touch(); } }
        public double UnitMinor { get { return autoMinor ? UnitMajor / 2 : unitMinor; } set { unitMinor = value; autoMinor = false; Changes.Touch(); } }
        public bool AutoMajor { get { return autoMajor; } set { autoMajor = value; Changes.Touch(); } }
        public bool AutoMinor { get { return autoMinor; } set { autoMinor = value; Changes.Touch(); } }
        public string Text { get { return text; } set { text = value; Changes.Touch(); } }
        public AnnotationMethodEnum AnnoMethod { get; set; }
        public ValueLabelsCollection ValueLabels { get; } = new ValueLabelsCollection();
        public TickMarksEnum TickMinor { get; set; }
        public bool Visible { get; set; } = true;

        internal void Range(out double lo, out double hi, out double unit)
        {
            chart.DataRange(this, out lo, out hi);
            if (!autoMin) lo = min;
            if (!autoMax) hi = max;
            if (double.IsNaN(lo) || double.IsNaN(hi)) { lo = autoMin ? 0 : lo; hi = autoMax ? lo + 1 : hi; }
            if (hi <= lo)
            {
                double pad = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                if (autoMax) hi = lo + pad; else if (autoMin) lo = hi - pad; else hi = lo + 1;
            }
            unit = autoMajor || unitMajor <= 0 ? NiceUnit((hi - lo) / 5) : unitMajor;
            if (autoMin) lo = Math.Floor(lo / unit + 1e-9) * unit;
            if (autoMax) hi = Math.Ceiling(hi / unit - 1e-9) * unit;
        }

        static double NiceUnit(double raw)
        {
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartArea
    {
        internal ChartArea(C1Chart chart) { AxisX = new ChartAxis(chart); AxisY = new ChartAxis(chart); AxisY2 = new ChartAxis(chart); }
        public ChartAxis AxisX { get; }
        public ChartAxis AxisY { get; }
        public ChartAxis AxisY2 { get; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartLegend
    {
        public bool Visible { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartTitle
    {
        public string Text { get; set; }
    }

    public class C1Chart : ScrollableControl, ISupportInitialize
    {
        static readonly Color[] palette = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Magenta, Color.Teal };

        public C1Chart()
        {
            ChartArea = new ChartArea(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Changes.Changed += Invalidate;
        }

        public ChartGroups ChartGroups { get; } = new ChartGroups();
        public ChartArea ChartArea { get; }
        public ChartLegend Legend { get; } = new ChartLegend();
        public ChartTitle Header { get; } = new ChartTitle();
        /// <summary>
        /// This stub only stores the string. In the real control, PropBag holds the chart's
        /// settings as serialized text, and setting it applies those settings to the chart.
        /// </summary>
        public string PropBag { get; set; }

        /// <summary>Saves the chart to the clipboard.</summary>
        public void SaveImage(ImageFormat format)
        {
            Clipboard.SetImage(Render());
        }

        public void SaveImage(string fileName, ImageFormat format)
        {
            using (Bitmap bmp = Render()) bmp.Save(fileName, format);
        }

        public void PrintChart()
        {
            using (PrintDocument doc = new PrintDocument())
            using (PrintDialog dlg = new PrintDialog { Document = doc, UseEXDialog = true })
            {
                doc.PrintPage += (s, e) =>
                {
                    Rectangle m = e.MarginBounds;
                    float scale = Math.Min((float)m.Width / Math.Max(1, Width), (float)m.Height / Math.Max(1, Height));
                    Draw(e.Graphics, new Rectangle(m.X, m.Y, (int)(Width * scale), (int)(Height * scale)));
                };
                if (dlg.ShowDialog(this) == DialogResult.OK) doc.Print();
            }
        }

        public void ShowProperties()
        {
            using (Form f = new Form { Text = "Chart Properties", Size = new Size(400, 500), StartPosition = FormStartPosition.CenterParent })
            {
                f.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = this });
                f.ShowDialog(this);
            }
            Invalidate();
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            Changes.Changed -= Invalidate;
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        Bitmap Render()
        {
            Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp)) Draw(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp;
        }

        /// <summary>The extent of the data drawn against an axis: X takes both groups, Y Group0, Y2 Group1.</summary>
        internal void DataRange(ChartAxis axis, out double lo, out double hi)
        {
            lo = double.MaxValue;
            hi = double.MinValue;
            foreach (ChartGroup grp in new[] { ChartGroups.Group0, ChartGroups.Group1 })
            {
                if (axis == ChartArea.AxisY && grp != ChartGroups.Group0 || axis == ChartArea.AxisY2 && grp != ChartGroups.Group1) continue;
                foreach (ChartDataSeries s in grp.ChartData.SeriesList)
                    foreach (ChartDataArray a in axis == ChartArea.AxisX ? new[] { s.X } : new[] { s.Y, s.Y1, s.Y2, s.Y3 })
                        for (int i = 0; i < a.Length; i++)
                        {
                            double v = a.At(i);
                            if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                            lo = Math.Min(lo, v);
                            hi = Math.Max(hi, v);
                        }
            }
            if (lo > hi) lo = hi = double.NaN;
        }

        Color ColorOf(ChartDataSeries s, int index)
        {
            return s.LineStyle.Color.IsEmpty ? palette[index % palette.Length] : s.LineStyle.Color;
        }

        internal void Draw(Graphics g, Rectangle bounds)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush back = new SolidBrush(BackColor)) g.FillRectangle(back, bounds);
            Font font = Font;
            Brush fore = Brushes.Black;
            float th = g.MeasureString("0", font).Height;
            float top = bounds.Top + 8, left = bounds.Left + 8, right = bounds.Right - 8, bottom = bounds.Bottom - 8;

            if (!string.IsNullOrEmpty(Header.Text))
            {
                using (Font bold = new Font(font.FontFamily, font.Size * 1.3f, FontStyle.Bold))
                {
                    SizeF sz = g.MeasureString(Header.Text, bold);
                    g.DrawString(Header.Text, bold, fore, bounds.Left + (bounds.Width - sz.Width) / 2, top);
                    top += sz.Height + 4;
                }
            }

            List<KeyValuePair<ChartDataSeries, Color>> legend = new List<KeyValuePair<ChartDataSeries, Color>>();
            foreach (ChartGroup grp in new[] { ChartGroups.Group0, ChartGroups.Group1 })
                for (int i = 0; i < grp.ChartData.SeriesList.Count; i++)
                    if (grp.ChartData[i].LegendEntry)
                        legend.Add(new KeyValuePair<ChartDataSeries, Color>(grp.ChartData[i], ColorOf(grp.ChartData[i], i)));
            float legendWidth = 0;
            if (Legend.Visible && legend.Count > 0)
            {
                foreach (var entry in legend) legendWidth = Math.Max(legendWidth, g.MeasureString(entry.Key.Label ?? "", font).Width);
                legendWidth += 36;
                right -= legendWidth + 8;
            }

            ChartAxis ax = ChartArea.AxisX, ay = ChartArea.AxisY, ay2 = ChartArea.AxisY2;
            bool showY2 = ay2.Visible && ChartGroups.Group1.ChartData.SeriesList.Count > 0;
            double xlo, xhi, xu, ylo, yhi, yu, y2lo = 0, y2hi = 1, y2u = 1;
            ax.Range(out xlo, out xhi, out xu);
            ay.Range(out ylo, out yhi, out yu);
            if (showY2) ay2.Range(out y2lo, out y2hi, out y2u);

            if (!string.IsNullOrEmpty(ay.Text)) left += th + 4;
            if (ay.Visible) left += LabelWidth(g, font, ylo, yhi, yu) + 6;
            float y2Width = showY2 ? LabelWidth(g, font, y2lo, y2hi, y2u) + 6 + (string.IsNullOrEmpty(ay2.Text) ? 0 : th + 4) : 0;
            right -= y2Width;
            if (!string.IsNullOrEmpty(ax.Text)) bottom -= th + 4;
            if (ax.Visible) bottom -= th + 6;
            top += th / 2;
            RectangleF plot = RectangleF.FromLTRB(left, top, right, bottom);
            if (plot.Width < 10 || plot.Height < 10) return;

            g.FillRectangle(Brushes.White, plot);
            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
            if (ax.Visible) DrawAxis(g, font, ax, plot, xlo, xhi, xu, 0);
            if (ay.Visible) DrawAxis(g, font, ay, plot, ylo, yhi, yu, 1);
            if (showY2) DrawAxis(g, font, ay2, plot, y2lo, y2hi, y2u, 2);

            g.SetClip(plot);
            DrawGroup(g, ChartGroups.Group0, plot, xlo, xhi, ylo, yhi);
            if (showY2) DrawGroup(g, ChartGroups.Group1, plot, xlo, xhi, y2lo, y2hi);
            g.ResetClip();

            if (legendWidth > 0)
            {
                float lx = right + y2Width + 8;
                float ly = plot.Top;
                g.DrawRectangle(Pens.Gray, lx, ly, legendWidth, legend.Count * (th + 2) + 6);
                foreach (var entry in legend)
                {
                    ly += th + 2;
                    PointF mid = new PointF(lx + 14, ly - th / 2 + 2);
                    if (entry.Key.LineStyle.Pattern != LinePatternEnum.None)
                        using (Pen p = MakePen(entry.Key, entry.Value)) g.DrawLine(p, mid.X - 10, mid.Y, mid.X + 10, mid.Y);
                    DrawSymbol(g, entry.Key, entry.Value, mid);
                    g.DrawString(entry.Key.Label ?? "", font, fore, lx + 30, ly - th + 2);
                }
            }
        }

        static IEnumerable<double> Ticks(double lo, double hi, double unit)
        {
            if (unit <= 0 || (hi - lo) / unit > 1000) yield break;
            for (double v = Math.Ceiling(lo / unit - 1e-9) * unit; v <= hi + unit * 1e-9; v += unit) yield return Math.Abs(v) < unit * 1e-9 ? 0 : v;
        }

        static string Format(double v) { return v.ToString("G6", CultureInfo.CurrentCulture); }

        float LabelWidth(Graphics g, Font font, double lo, double hi, double unit)
        {
            float w = 0;
            foreach (double v in Ticks(lo, hi, unit)) w = Math.Max(w, g.MeasureString(Format(v), font).Width);
            return w;
        }

        /// <summary>kind 0: X axis below the plot, 1: Y axis at its left, 2: second Y axis at its right.</summary>
        void DrawAxis(Graphics g, Font font, ChartAxis axis, RectangleF plot, double lo, double hi, double unit, int kind)
        {
            float th = g.MeasureString("0", font).Height;
            Func<double, float> pos = v => kind == 0 ? plot.Left + (float)((v - lo) / (hi - lo) * plot.Width)
                                                     : plot.Bottom - (float)((v - lo) / (hi - lo) * plot.Height);
            List<KeyValuePair<double, string>> labels = new List<KeyValuePair<double, string>>();
            // Here, value labels are used only on the X axis, and the Y axes always show numeric
            // tick values. The real control also supports AnnotationMethodEnum.ValueLabels on Y
            // axes.
            if (kind == 0 && axis.AnnoMethod == AnnotationMethodEnum.ValueLabels)
            {
                foreach (ValueLabel l in axis.ValueLabels)
                    if (l.NumericValue >= lo && l.NumericValue <= hi) labels.Add(new KeyValuePair<double, string>(l.NumericValue, l.Text ?? ""));
            }
            else
                foreach (double v in Ticks(lo, hi, unit)) labels.Add(new KeyValuePair<double, string>(v, Format(v)));
            if (axis.TickMinor != TickMarksEnum.None && axis.UnitMinor > 0)
                foreach (double v in Ticks(lo, hi, axis.UnitMinor))
                {
                    float p = pos(v), len = axis.TickMinor == TickMarksEnum.Inside ? -3 : 3;
                    if (kind == 0) g.DrawLine(Pens.Black, p, plot.Bottom, p, plot.Bottom + len);
                    else if (kind == 1) g.DrawLine(Pens.Black, plot.Left - len, p, plot.Left, p);
                    else g.DrawLine(Pens.Black, plot.Right, p, plot.Right + len, p);
                }
            foreach (var l in labels)
            {
                float p = pos(l.Key);
                SizeF sz = g.MeasureString(l.Value, font);
                if (kind == 0)
                {
                    g.DrawLine(Pens.Black, p, plot.Bottom, p, plot.Bottom + 5);
                    g.DrawString(l.Value, font, Brushes.Black, p - sz.Width / 2, plot.Bottom + 6);
                }
                else if (kind == 1)
                {
                    g.DrawLine(Pens.Black, plot.Left - 5, p, plot.Left, p);
                    g.DrawString(l.Value, font, Brushes.Black, plot.Left - 6 - sz.Width, p - sz.Height / 2);
                }
                else
                {
                    g.DrawLine(Pens.Black, plot.Right, p, plot.Right + 5, p);
                    g.DrawString(l.Value, font, Brushes.Black, plot.Right + 6, p - sz.Height / 2);
                }
            }
            if (string.IsNullOrEmpty(axis.Text)) return;
            SizeF ts = g.MeasureString(axis.Text, font);
            GraphicsState state = g.Save();
            if (kind == 0)
                g.DrawString(axis.Text, font, Brushes.Black, plot.Left + (plot.Width - ts.Width) / 2, plot.Bottom + th + 10);
            else
            {
                float w = kind == 1 ? LabelWidth(g, font, lo, hi, unit) + 10 + th : LabelWidth(g, font, lo, hi, unit) + 10;
                g.TranslateTransform(kind == 1 ? plot.Left - w : plot.Right + w + th, plot.Top + (plot.Height + (kind == 1 ? ts.Width : -ts.Width)) / 2);
                g.RotateTransform(kind == 1 ? -90 : 90);
                g.DrawString(axis.Text, font, Brushes.Black, 0, 0);
            }
            g.Restore(state);
        }

        static Pen MakePen(ChartDataSeries s, Color color)
        {
            return new Pen(color, Math.Max(1, s.LineStyle.Thickness));
        }

        static void DrawSymbol(Graphics g, ChartDataSeries s, Color lineColor, PointF pt)
        {
            float r = s.SymbolStyle.Size / 2f;
            using (SolidBrush b = new SolidBrush(s.SymbolStyle.Color.IsEmpty ? lineColor : s.SymbolStyle.Color))
                switch (s.SymbolStyle.Shape)
                {
                    case SymbolShapeEnum.Box: g.FillRectangle(b, pt.X - r, pt.Y - r, 2 * r, 2 * r); break;
                    case SymbolShapeEnum.Diamond:
                        g.FillPolygon(b, new[] { new PointF(pt.X, pt.Y - r), new PointF(pt.X + r, pt.Y), new PointF(pt.X, pt.Y + r), new PointF(pt.X - r, pt.Y) });
                        break;
                }
        }

        void DrawGroup(Graphics g, ChartGroup grp, RectangleF plot, double xlo, double xhi, double ylo, double yhi)
        {
            Func<double, float> mx = v => (float)Math.Max(-1e5, Math.Min(1e5, plot.Left + (v - xlo) / (xhi - xlo) * plot.Width));
            Func<double, float> my = v => (float)Math.Max(-1e5, Math.Min(1e5, plot.Bottom - (v - ylo) / (yhi - ylo) * plot.Height));
            int count = grp.ChartData.SeriesList.Count;
            for (int k = 0; k < count; k++)
            {
                ChartDataSeries s = grp.ChartData[k];
                Color color = ColorOf(s, k);
                int n = Math.Min(s.X.Length, s.Y.Length);
                using (Pen pen = MakePen(s, color))
                {
                    if (grp.ChartType == Chart2DTypeEnum.HiLoOpenClose)
                    {
                        float tick = grp.HiLoData.FullWidth ? 6 : 3;
                        for (int i = 0; i < n; i++)
                        {
                            float x = mx(s.X.At(i));
                            double hi = s.Y.At(i), lo = s.Y1.At(i), open = s.Y2.At(i), close = s.Y3.At(i);
                            if (double.IsNaN(s.X.At(i)) || double.IsNaN(hi) || double.IsNaN(lo)) continue;
                            g.DrawLine(pen, x, my(hi), x, my(lo));
                            if (!double.IsNaN(open)) g.DrawLine(pen, x - tick, my(open), x, my(open));
                            if (!double.IsNaN(close)) g.DrawLine(pen, x, my(close), x + tick, my(close));
                        }
                        continue;
                    }
                    List<PointF> pts = new List<PointF>();
                    for (int i = 0; i <= n; i++)
                    {
                        bool hole = i == n || double.IsNaN(s.X.At(i)) || double.IsNaN(s.Y.At(i));
                        if (!hole) pts.Add(new PointF(mx(s.X.At(i)), my(s.Y.At(i))));
                        if (i == n || hole && s.Display != SeriesDisplayEnum.ExcludeHoles)
                        {
                            if (pts.Count > 1 && s.LineStyle.Pattern != LinePatternEnum.None) g.DrawLines(pen, pts.ToArray());
                            foreach (PointF p in pts) DrawSymbol(g, s, color, p);
                            pts.Clear();
                        }
                    }
                }
            }
        }
    }
}
