using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;

namespace Vortex10
{
    /// <summary>
    /// File, print and tooltip helpers shared by the forms. JPUtils is the same helper under its
    /// other name.
    /// </summary>
    public class NormeVia
    {
        /// <summary>
        /// All lines of the file, or null when the file is missing.
        /// </summary>
        public static List<string> ReadFileToList(string path)
        {
            if (!File.Exists(path)) return null;
            return new List<string>(File.ReadAllLines(path));
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public static bool IsInt(string s)
        {
            int i;
            return int.TryParse(s, out i);
        }

        public static bool IsDouble(string s)
        {
            double d;
            return double.TryParse(s, out d);
        }

        public static void ReadFileToTextBox(string path, TextBox tb)
        {
            tb.Text = string.Join("\r\n", File.ReadAllLines(path));
        }

        /// <summary>
        /// Asks for a file name; null when the user cancels.
        /// </summary>
        static string AskSaveFile(string filter)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = filter;
            return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
        }

        public static void SaveTextBoxToFile(TextBox tb)
        {
            string file = AskSaveFile("Text file (*.txt)|*.txt|All files (*.*)|*.*");
            if (file != null) File.WriteAllText(file, tb.Text);
        }

        public static void SaveRichTextBox(RichTextBox rtb)
        {
            string file = AskSaveFile("Rich text file (*.rtf)|*.rtf|Text file (*.txt)|*.txt");
            if (file == null) return;
            rtb.SaveFile(file, file.ToLower().EndsWith(".txt") ? RichTextBoxStreamType.PlainText : RichTextBoxStreamType.RichText);
        }

        public static void SaveChartToImageFile(C1Chart chart)
        {
            string file = AskSaveFile("PNG image (*.png)|*.png|Bitmap (*.bmp)|*.bmp|JPEG image (*.jpg)|*.jpg");
            if (file == null) return;
            ImageFormat format = ImageFormat.Png;
            if (file.ToLower().EndsWith(".bmp")) format = ImageFormat.Bmp;
            if (file.ToLower().EndsWith(".jpg")) format = ImageFormat.Jpeg;
            using (Bitmap bmp = ChartImage(chart)) bmp.Save(file, format);
        }

        static Bitmap ChartImage(Control chart)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, chart.Width), Math.Max(1, chart.Height));
            chart.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp;
        }

        /// <summary>
        /// Writes the grid as tab-separated text, one grid row per line, which spreadsheets read.
        /// </summary>
        public static void ExportFlexGrid(C1FlexGrid grid)
        {
            string file = AskSaveFile("Tab-separated text (*.txt)|*.txt|All files (*.*)|*.*");
            if (file != null) File.WriteAllText(file, GridText(grid));
        }

        static string GridText(C1FlexGrid grid)
        {
            StringBuilder sb = new StringBuilder();
            for (int r = 0; r < grid.Rows.Count; r++)
            {
                for (int c = 0; c < grid.Cols.Count; c++)
                {
                    if (c > 0) sb.Append('\t');
                    object v = grid[r, c];
                    if (v != null) sb.Append(v.ToString().Replace('\t', ' ').Replace("\r", " ").Replace("\n", " "));
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }

        public static void printTextBox(TextBox tb)
        {
            PrintText(tb.Text, tb.Font);
        }

        public static void printRTF(RichTextBox rtb)
        {
            PrintText(rtb.Text, rtb.Font);
        }

        public static void PrintGrid(C1FlexGrid grid)
        {
            PrintText(GridText(grid), new Font(FontFamily.GenericMonospace, 8));
        }

        public static void PrintChart(C1Chart chart)
        {
            Bitmap bmp = ChartImage(chart);
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += delegate (object s, PrintPageEventArgs e)
            {
                Rectangle m = e.MarginBounds;
                double scale = Math.Min((double)m.Width / bmp.Width, (double)m.Height / bmp.Height);
                e.Graphics.DrawImage(bmp, m.Left, m.Top, (int)(bmp.Width * scale), (int)(bmp.Height * scale));
            };
            Print(doc);
            bmp.Dispose();
        }

        /// <summary>
        /// Prints the text line by line, starting a new page when the margins are full. Each page
        /// is drawn into an image first, since Mono's printer graphics misplace DrawString text.
        /// </summary>
        static void PrintText(string text, Font font)
        {
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int next = 0;
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += delegate (object s, PrintPageEventArgs e)
            {
                Rectangle m = e.MarginBounds;
                using (Bitmap page = new Bitmap(m.Width * 3, m.Height * 3))
                {
                    using (Graphics g = Graphics.FromImage(page))
                    using (Font f = new Font(font.FontFamily, font.SizeInPoints * 100 / 72, font.Style, GraphicsUnit.Pixel))
                    {
                        g.Clear(Color.White);
                        g.ScaleTransform(3, 3);
                        float y = 0, h = font.GetHeight(100);
                        while (next < lines.Length && y + h <= m.Height)
                        {
                            g.DrawString(lines[next++], f, Brushes.Black, 0, y);
                            y += h;
                        }
                    }
                    e.Graphics.DrawImage(page, m);
                }
                e.HasMorePages = next < lines.Length;
            };
            Print(doc);
        }

        static void Print(PrintDocument doc)
        {
            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            if (dlg.ShowDialog() != DialogResult.OK) return;
            // Without a printer (e.g. no CUPS queue under Mono) the print fails; say why.
            try { doc.Print(); }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Print"); }
        }

        /// <summary>
        /// Gives each child control whose Tag holds text a tooltip with that text. Tags that are
        /// value checks for the input pages ("int,0,100", "fun,0", "string", ...) are skipped.
        /// </summary>
        public static void CreateToolTipsFromTags(Control parent)
        {
            AddToolTips(parent, new ToolTip());
        }

        public static void CreateToolTipsFromTagsForForm(Form form)
        {
            AddToolTips(form, new ToolTip());
        }

        static void AddToolTips(Control parent, ToolTip tip)
        {
            foreach (Control c in parent.Controls)
            {
                string tag = c.Tag == null ? "" : c.Tag.ToString().Trim();
                string kind = tag.Split(',')[0].Trim().ToLower();
                if (tag.Length > 0 && kind != "int" && kind != "double" && kind != "fun" && kind != "string")
                    tip.SetToolTip(c, tag);
                AddToolTips(c, tip);
            }
        }
    }

    /// <summary>
    /// The helper's other name: every member is NormeVia's.
    /// </summary>
    public class JPUtils : NormeVia
    {
    }
}
