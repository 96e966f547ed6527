using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Xunit;

namespace Tests
{
    public class C1Tests
    {
        // Drives the grid as the mouse and keyboard do.
        class UserGrid : C1FlexGrid
        {
            public void ClickAt(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Type(char c) { OnKeyPress(new KeyPressEventArgs(c)); }
        }

        [Fact]
        public void GridEditRejectedByValidateEditKeepsValueAndCheckCellToggles()
        {
            using (Form form = new Form { Size = new Size(500, 300) })
            {
                UserGrid fg = new UserGrid { Dock = DockStyle.Fill };
                fg.ColumnInfo = "3,1,0,0,0,85,Columns:0{Width:100;}\t1{Caption:\"Population 1\";}\t";
                fg.Rows.Count = 3;
                fg.Rows.DefaultSize = 20;
                form.Controls.Add(fg);
                form.Show();
                fg[1, 1] = "10";
                fg.SetCellCheck(2, 1, CheckEnum.Unchecked);
                int afterEdits = 0, checkedCol = -1;
                fg.ValidateEdit += (s, e) => e.Cancel = !int.TryParse(fg.Editor.Text, out int v);
                fg.AfterEdit += (s, e) => afterEdits++;
                fg.CellChecked += (s, e) => checkedCol = e.Col;

                Assert.Equal("Population 1", fg[0, 1]);
                fg.ClickAt(225, 30);            // row 1, column 2
                fg.ClickAt(140, 30);            // row 1, column 1
                Assert.Null(fg.Editor);
                fg.Type('x');
                Assert.Equal("x", fg.Editor.Text);
                Assert.False(fg.FinishEditing());
                Assert.Equal("10", fg[1, 1]);
                Assert.Equal(0, afterEdits);
                fg.Editor.Text = "25";
                Assert.True(fg.FinishEditing());
                Assert.Equal("25", fg[1, 1]);
                Assert.Null(fg.Editor);
                Assert.Equal(1, afterEdits);

                fg.ClickAt(140, 50);            // row 2, column 1: a check cell
                Assert.Equal(CheckEnum.Checked, fg.GetCellCheck(2, 1));
                Assert.Equal(1, checkedCol);
                Assert.Null(fg.Editor);
            }
        }

        [Fact]
        public void ChartDrawsTwoSeriesAndErrorBarsIntoImageFile()
        {
            C1Chart chart = new C1Chart { Size = new Size(400, 300), BackColor = Color.White };
            chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
            Color[] colors = { Color.Red, Color.Blue };
            for (int k = 0; k < 2; k++)
            {
                ChartDataSeries s = new ChartDataSeries();
                chart.ChartGroups.Group0.ChartData.SeriesList.Add(s);
                s.Label = "Series " + k;
                s.SymbolStyle.Shape = SymbolShapeEnum.None;
                s.LineStyle.Thickness = 2;
                s.LineStyle.Color = colors[k];
                for (int x = 0; x <= 10; x++)
                {
                    s.X.Add(x);
                    s.Y.Add(k == 0 ? x : 10 - x);
                }
            }
            chart.ChartGroups.Group1.ChartType = Chart2DTypeEnum.HiLoOpenClose;
            ChartDataSeries bars = new ChartDataSeries();
            chart.ChartGroups.Group1.ChartData.SeriesList.Add(bars);
            bars.LineStyle.Color = Color.Lime;
            bars.LegendEntry = false;
            foreach (int x in new[] { 2, 5, 8 })
            {
                bars.X.Add(x); bars.Y.Add(x - 2); bars.Y2.Add(x - 2); bars.Y1.Add(x + 2); bars.Y3.Add(x + 2);
            }
            chart.ChartArea.AxisY.AutoMin = chart.ChartArea.AxisY.AutoMax = true;
            Assert.Equal(0, chart.ChartArea.AxisY.Min);
            Assert.Equal(10, chart.ChartArea.AxisY.Max);
            chart.ChartArea.AxisY2.Min = 0;
            chart.ChartArea.AxisY2.Max = 10;
            chart.Legend.Visible = true;

            string file = Path.Combine(Path.GetTempPath(), "C1Tests_chart.png");
            chart.SaveImage(file, ImageFormat.Png);
            using (Bitmap bmp = new Bitmap(file))
            {
                int[,] red = new int[2, 2];
                int blue = 0, lime = 0;
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        if (c.R > 200 && c.G < 60 && c.B < 60) red[x * 2 / bmp.Width, y * 2 / bmp.Height]++;
                        if (c.B > 200 && c.R < 60 && c.G < 60) blue++;
                        if (c.G > 200 && c.R < 60 && c.B < 60) lime++;
                    }
                // the rising line runs from the lower left to the upper right
                Assert.True(red[0, 1] > 50 && red[1, 0] > 50, "red " + red[0, 1] + " " + red[1, 0]);
                Assert.True(blue > 100, "blue " + blue);
                Assert.True(lime > 30, "lime " + lime);
            }
        }
    }
}
