// Stand-in for the ComponentOne C1FlexGrid WinForms control, written from the project's callers:
// only the members they use. It draws its fixed and scrollable cells, selects a cell, edits it
// through a TextBox editor (ValidateEdit, then AfterEdit) and toggles check cells (CellChecked).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns, Rows, Both }
    public enum AllowSortingEnum { None, Default }
    public enum AllowMergingEnum { None, Free, Spill, Nodes }
    public enum AllowResizingEnum { None, Columns, Rows, Both }
    public enum HighLightEnum { Never, Always, WithFocus }
    public enum TextAlignEnum { General, LeftCenter, CenterCenter }
    public enum CheckEnum { None, Checked, Unchecked }
    public enum ColumnPickerSearchMode { None, Default }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
    }

    public class ValidateEditEventArgs : RowColEventArgs
    {
        public ValidateEditEventArgs(int row, int col) : base(row, col) { }
        public bool Cancel { get; set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);

    public class CellStyle
    {
        internal CellStyle(string name) { Name = name; }
        public string Name { get; }
        public Color BackColor { get; set; } = Color.Empty;
    }

    public class CellStyleCollection
    {
        /// <summary>
        /// Unlike C1FlexGrid, whose Styles.Add keeps the new named style in the collection so it
        /// can be looked up again, this stub hands back a fresh CellStyle and stores nothing.
        /// </summary>
        public CellStyle Add(string name) { return new CellStyle(name); }
    }

    public class ColumnPickerInfo
    {
        public ColumnPickerSearchMode SearchMode { get; set; }
        public bool ShowColumnMenuItem { get; set; }
        public bool ShowToolButton { get; set; }
    }

    public class Row
    {
        internal readonly Dictionary<int, object> Data = new Dictionary<int, object>();
        internal readonly Dictionary<int, CheckEnum> Checks = new Dictionary<int, CheckEnum>();
        public bool AllowEditing { get; set; } = true;
        public bool AllowMerging { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class Column
    {
        internal int Width = -1;
        public bool Visible { get; set; } = true;
        public CellStyle Style { get; set; }
        public TextAlignEnum TextAlign { get; set; }
        public TextAlignEnum TextAlignFixed { get; set; }
        public bool AllowMerging { get; set; }
    }

    public class RowCollection
    {
        readonly C1FlexGrid grid;
        internal readonly List<Row> List = new List<Row>();
        internal RowCollection(C1FlexGrid grid) { this.grid = grid; }

        public Row this[int index] { get { return List[index]; } }
        public int Fixed { get; set; } = 1;
        public int DefaultSize { get; set; } = 20;
        public int MinSize { get; set; }
        public int Count
        {
            get { return List.Count; }
            set
            {
                while (List.Count > value) List.RemoveAt(List.Count - 1);
                while (List.Count < value) List.Add(new Row());
                grid.Invalidate();
            }
        }
        public Row Insert(int index)
        {
            Row r = new Row();
            List.Insert(index, r);
            grid.Invalidate();
            return r;
        }
        internal int Height { get { return Math.Max(DefaultSize, MinSize); } }
    }

    public class ColumnCollection
    {
        readonly C1FlexGrid grid;
        internal readonly List<Column> List = new List<Column>();
        internal int DefaultWidth = 85;
        internal ColumnCollection(C1FlexGrid grid) { this.grid = grid; }

        public Column this[int index] { get { return List[index]; } }
        public int Fixed { get; set; } = 1;
        public int Count
        {
            get { return List.Count; }
            set
            {
                while (List.Count > value) List.RemoveAt(List.Count - 1);
                while (List.Count < value) List.Add(new Column());
                foreach (Row r in grid.Rows.List)
                {
                    r.Data.Keys.Where(c => c >= value).ToList().ForEach(c => r.Data.Remove(c));
                    r.Checks.Keys.Where(c => c >= value).ToList().ForEach(c => r.Checks.Remove(c));
                }
                grid.Invalidate();
            }
        }
        internal int WidthOf(int c) { return List[c].Width >= 0 ? List[c].Width : DefaultWidth; }
    }

    public class C1FlexGrid : ScrollableControl, ISupportInitialize
    {
        int row = 1, col = 1;
        string columnInfo;
        TextBox editor;
        bool editing;

        public C1FlexGrid()
        {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Rows.Count = 50;
            Cols.Count = 10;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable | ControlStyles.UserPaint, true);
        }

        public event ValidateEditEventHandler ValidateEdit;
        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler CellChecked;

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; } = new CellStyleCollection();
        public ColumnPickerInfo ColumnPickerInfo { get; } = new ColumnPickerInfo();
        public bool AllowEditing { get; set; } = true;
        /// <summary>
        /// These four settings are stored but never read here, so this stub never sorts, drags,
        /// resizes or merges anything, whereas C1FlexGrid acts on them.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowSortingEnum AllowSorting { get; set; }
        public AllowResizingEnum AllowResizing { get; set; }
        public AllowMergingEnum AllowMerging { get; set; }
        public HighLightEnum HighLight { get; set; } = HighLightEnum.Always;
        public bool ExtendLastCol { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        /// <summary>
        /// The string is only kept. C1FlexGrid builds its cell styles from StyleInfo, but this stub
        /// never parses it.
        /// </summary>
        public string StyleInfo { get; set; }

        /// <summary>"count,fixed,?,?,?,defaultWidth,Columns:i{Width:w;Caption:"text";...}\t..."</summary>
        public string ColumnInfo
        {
            get { return columnInfo; }
            set
            {
                columnInfo = value;
                if (string.IsNullOrEmpty(value)) return;
                int at = value.IndexOf("Columns:");
                string[] head = (at < 0 ? value : value.Substring(0, at)).Split(',');
                Cols.Count = int.Parse(head[0]);
                Cols.Fixed = int.Parse(head[1]);
                if (head.Length > 5 && head[5] != "") Cols.DefaultWidth = int.Parse(head[5]);
                if (at < 0) return;
                foreach (string spec in value.Substring(at + 8).Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int brace = spec.IndexOf('{');
                    int c = int.Parse(spec.Substring(0, brace));
                    // Only Width and Caption are applied from each column's items, while
                    // C1FlexGrid also restores further column settings from ColumnInfo. Items
                    // without a colon, other keys and columns at or past Cols.Count are skipped.
                    foreach (string item in spec.Substring(brace + 1).TrimEnd('}').Split(';'))
                    {
                        int colon = item.IndexOf(':');
                        if (colon < 0 || c >= Cols.Count) continue;
                        string key = item.Substring(0, colon), val = item.Substring(colon + 1).Trim('"');
                        if (key == "Width") Cols[c].Width = int.Parse(val);
                        else if (key == "Caption" && Rows.Fixed > 0 && Rows.Count > 0) this[0, c] = val;
                    }
                }
            }
        }

        public object this[int row, int col]
        {
            get
            {
                CheckIndex(row, col);
                object v;
                return Rows[row].Data.TryGetValue(col, out v) ? v : null;
            }
            set
            {
                CheckIndex(row, col);
                Rows[row].Data[col] = value;
                Invalidate();
            }
        }

        public int Row { get { return Math.Min(row, Rows.Count - 1); } set { row = value; Invalidate(); } }
        public int Col { get { return Math.Min(col, Cols.Count - 1); } set { col = value; Invalidate(); } }

        /// <summary>The editor while a cell is being edited, else null.</summary>
        public Control Editor { get { return editing ? editor : null; } }

        public CheckEnum GetCellCheck(int row, int col)
        {
            CheckIndex(row, col);
            CheckEnum c;
            return Rows[row].Checks.TryGetValue(col, out c) ? c : CheckEnum.None;
        }

        public void SetCellCheck(int row, int col, CheckEnum check)
        {
            CheckIndex(row, col);
            Rows[row].Checks[col] = check;
            Invalidate();
        }

        public void AutoSizeCols()
        {
            using (Graphics g = CreateGraphics())
                for (int c = 0; c < Cols.Count; c++)
                {
                    float w = 10;
                    foreach (Row r in Rows.List)
                    {
                        object v;
                        if (r.Visible && r.Data.TryGetValue(c, out v) && v != null)
                            w = Math.Max(w, g.MeasureString(v.ToString(), Font).Width);
                    }
                    Cols[c].Width = (int)Math.Ceiling(w) + 8;
                }
            Invalidate();
        }

        void StartEditing(int row, int col)
        {
            if (editing && row == Row && col == Col || !FinishEditing() || !CanEdit(row, col)) return;
            Row = row;
            Col = col;
            if (editor == null)
            {
                editor = new TextBox { BorderStyle = BorderStyle.FixedSingle, Visible = false };
                editor.KeyDown += Editor_KeyDown;
                editor.Leave += (s, e) => { if (!FinishEditing()) CloseEditor(); };
                Controls.Add(editor);
            }
            editor.Font = Font;
            ComputeEdges();
            editor.Bounds = CellRect(row, col);
            object v = this[row, col];
            editor.Text = v == null ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);
            editing = true;
            editor.Visible = true;
            editor.Focus();
            editor.SelectAll();
        }

        /// <summary>Ends the edit: ValidateEdit may cancel it (the editor stays, the cell keeps its value),
        /// else the editor's text is stored and AfterEdit raised. Returns false when cancelled.</summary>
        bool FinishEditing()
        {
            if (!editing) return true;
            ValidateEditEventArgs e = new ValidateEditEventArgs(Row, Col);
            ValidateEdit?.Invoke(this, e);
            if (e.Cancel) return false;
            this[e.Row, e.Col] = editor.Text;
            CloseEditor();
            AfterEdit?.Invoke(this, new RowColEventArgs(e.Row, e.Col));
            return true;
        }

        void CloseEditor()
        {
            editing = false;
            editor.Visible = false;
            if (!Focused && ContainsFocus) Focus();
            Invalidate();
        }

        void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { FinishEditing(); e.Handled = e.SuppressKeyPress = true; }
            else if (e.KeyCode == Keys.Escape) { CloseEditor(); e.Handled = e.SuppressKeyPress = true; }
        }

        bool CanEdit(int row, int col)
        {
            return AllowEditing && row >= Rows.Fixed && col >= Cols.Fixed && row < Rows.Count && col < Cols.Count
                && Rows[row].AllowEditing && Rows[row].Visible && Cols[col].Visible;
        }

        void CheckIndex(int row, int col)
        {
            if (row < 0 || row >= Rows.Count || col < 0 || col >= Cols.Count) throw new IndexOutOfRangeException();
        }

        // left edges of the columns and top edges of the rows before scrolling, each with the far edge last
        int[] xs = { 0 }, ys = { 0 };

        void ComputeEdges()
        {
            xs = new int[Cols.Count + 1];
            ys = new int[Rows.Count + 1];
            for (int c = 0; c < Cols.Count; c++) xs[c + 1] = xs[c] + (Cols[c].Visible ? Cols.WidthOf(c) : 0);
            if (ExtendLastCol && Cols.Count > 0) xs[Cols.Count] = Math.Max(xs[Cols.Count], ClientSize.Width);
            for (int r = 0; r < Rows.Count; r++) ys[r + 1] = ys[r] + (Rows[r].Visible ? Rows.Height : 0);
            Size need = new Size(xs[Cols.Count], ys[Rows.Count]);
            if (AutoScrollMinSize != need) AutoScrollMinSize = need;
        }

        int FixedRight { get { return xs[Math.Min(Cols.Fixed, Cols.Count)]; } }
        int FixedBottom { get { return ys[Math.Min(Rows.Fixed, Rows.Count)]; } }

        Rectangle CellRect(int r, int c)
        {
            int x = xs[c], y = ys[r];
            if (c >= Cols.Fixed) x += AutoScrollPosition.X;
            if (r >= Rows.Fixed) y += AutoScrollPosition.Y;
            return new Rectangle(x, y, xs[c + 1] - xs[c], ys[r + 1] - ys[r]);
        }

        bool HitTest(Point p, out int hr, out int hc)
        {
            hr = hc = -1;
            if (Rows.Count == 0 || Cols.Count == 0) return false;
            for (int r = 0; r < Rows.Count && hr < 0; r++)
                if (Rows[r].Visible && p.Y >= CellRect(r, 0).Top && p.Y < CellRect(r, 0).Bottom && (r < Rows.Fixed || p.Y >= FixedBottom)) hr = r;
            for (int c = 0; c < Cols.Count && hc < 0; c++)
                if (Cols[c].Visible && p.X >= CellRect(0, c).Left && p.X < CellRect(0, c).Right && (c < Cols.Fixed || p.X >= FixedRight)) hc = c;
            return hr >= 0 && hc >= 0;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            ComputeEdges();
            if (editing) editor.Bounds = CellRect(Row, Col);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            ComputeEdges();
            int r, c;
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out r, out c) || r < Rows.Fixed || c < Cols.Fixed) return;
            if (!FinishEditing()) return;
            bool again = r == Row && c == Col;
            Row = r;
            Col = c;
            if (GetCellCheck(r, c) != CheckEnum.None) ToggleCheck(r, c);
            else if (again) StartEditing(r, c);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (GetCellCheck(Row, Col) == CheckEnum.None) StartEditing(Row, Col);
        }

        void ToggleCheck(int r, int c)
        {
            if (!CanEdit(r, c)) return;
            SetCellCheck(r, c, GetCellCheck(r, c) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
            CellChecked?.Invoke(this, new RowColEventArgs(r, c));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            int r = Row, c = Col;
            switch (e.KeyCode)
            {
                case Keys.Up: do r--; while (r >= Rows.Fixed && !Rows[r].Visible); break;
                case Keys.Down: do r++; while (r < Rows.Count && !Rows[r].Visible); break;
                case Keys.Left: do c--; while (c >= Cols.Fixed && !Cols[c].Visible); break;
                case Keys.Right: do c++; while (c < Cols.Count && !Cols[c].Visible); break;
                case Keys.F2: case Keys.Enter: StartEditing(r, c); return;
                case Keys.Space: if (GetCellCheck(r, c) != CheckEnum.None) ToggleCheck(r, c); return;
                default: return;
            }
            if (r >= Rows.Fixed && r < Rows.Count && c >= Cols.Fixed && c < Cols.Count) { Row = r; Col = c; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (editing || char.IsControl(e.KeyChar) || e.KeyChar == ' ' || !CanEdit(Row, Col)) return;
            StartEditing(Row, Col);
            if (editing) { editor.Text = e.KeyChar.ToString(); editor.SelectionStart = 1; }
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.ControlDark);
            ComputeEdges();
            int fixedRight = FixedRight, fixedBottom = FixedBottom;
            // scrollable cells first, clipped out of the fixed band, then the fixed cells over them
            for (int pass = 0; pass < 2; pass++)
            {
                for (int r = 0; r < Rows.Count; r++)
                {
                    if (!Rows[r].Visible) continue;
                    for (int c = 0; c < Cols.Count; c++)
                    {
                        bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
                        if (!Cols[c].Visible || isFixed != (pass == 1)) continue;
                        Rectangle rc = CellRect(r, c);
                        if (!rc.IntersectsWith(e.ClipRectangle)) continue;
                        g.SetClip(rc);
                        if (!isFixed) g.ExcludeClip(new Rectangle(0, 0, Width, fixedBottom));
                        if (!isFixed) g.ExcludeClip(new Rectangle(0, 0, fixedRight, Height));
                        if (r >= Rows.Fixed && c < Cols.Fixed) g.ExcludeClip(new Rectangle(0, 0, fixedRight, fixedBottom));
                        if (r < Rows.Fixed && c >= Cols.Fixed) g.ExcludeClip(new Rectangle(0, 0, fixedRight, fixedBottom));
                        DrawCell(g, r, c, rc, isFixed);
                        g.ResetClip();
                    }
                }
            }
        }

        void DrawCell(Graphics g, int r, int c, Rectangle rc, bool isFixed)
        {
            bool current = !isFixed && r == Row && c == Col && !editing
                && (HighLight == HighLightEnum.Always || (HighLight == HighLightEnum.WithFocus && Focused));
            Color back = isFixed ? SystemColors.Control
                : current ? SystemColors.Highlight
                : Cols[c].Style != null && !Cols[c].Style.BackColor.IsEmpty ? Cols[c].Style.BackColor : BackColor;
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, rc);
            g.DrawRectangle(isFixed ? SystemPens.ControlDark : SystemPens.ControlLight, rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
            Rectangle text = Rectangle.Inflate(rc, -3, 0);
            CheckEnum check = GetCellCheck(r, c);
            if (check != CheckEnum.None)
            {
                Rectangle box = new Rectangle(rc.X + 3, rc.Y + (rc.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, check == CheckEnum.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                text = new Rectangle(box.Right + 3, rc.Y, rc.Right - box.Right - 6, rc.Height);
            }
            object v = this[r, c];
            if (v == null) return;
            string s = Convert.ToString(v, CultureInfo.CurrentCulture);
            TextAlignEnum align = isFixed ? Cols[c].TextAlignFixed : Cols[c].TextAlign;
            TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (align == TextAlignEnum.CenterCenter) f |= TextFormatFlags.HorizontalCenter;
            else if (align == TextAlignEnum.General && !(v is bool) && double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out double d)) f |= TextFormatFlags.Right;
            TextRenderer.DrawText(g, s, Font, text, current ? SystemColors.HighlightText : ForeColor, f);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
