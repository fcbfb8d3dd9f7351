// Stand-in for the grid library's grid control: cells, fixed rows and columns, an outline, selection and in-cell editing, painted on a plain WinForms control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid : Control, ISupportInitialize
    {
        private const int Indent = 16;
        private int row = -1, col = -1, rowSel = -1, colSel = -1, mouseRow = -1;
        private SelectionModeEnum selectionMode;
        private bool redraw = true;
        private Row cursorRow, cursorRowSel;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Styles = new CellStyleCollection();
            Tree = new GridTree(this);
            BackColor = SystemColors.Window;
            vScroll.Dock = DockStyle.Right;
            hScroll.Dock = DockStyle.Bottom;
            vScroll.Visible = hScroll.Visible = false;
            vScroll.ValueChanged += (s, e) => { FinishEditing(true); firstRow = vScroll.Value; Invalidate(); };
            hScroll.ValueChanged += (s, e) => { FinishEditing(true); firstCol = hScroll.Value; Invalidate(); };
            Controls.Add(vScroll);
            Controls.Add(hScroll);
            Cols.Count = 10;
            Rows.Count = 50;
            Select(1, 1, 1, 1, false);
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public GridTree Tree { get; }

        public bool AllowEditing { get; set; } = true;
        public bool AllowDelete { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; } = AllowDraggingEnum.Columns;
        public AllowResizingEnum AllowResizing { get; set; } = AllowResizingEnum.Columns;
        public AllowSortingEnum AllowSorting { get; set; }
        public BorderStyleEnum BorderStyle { get; set; }
        public DrawModeEnum DrawMode { get; set; }
        public bool ExtendLastCol { get; set; }
        public bool ShowCellLabels { get; set; }

        /// <summary>While false the grid is not painted, so bulk changes don't flicker.</summary>
        public bool Redraw { get { return redraw; } set { redraw = value; if (value) LayoutChanged(); } }

        public SelectionModeEnum SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; Invalidate(); }
        }

        /// <summary>The column under the mouse, -1 outside the cells.</summary>
        public int MouseCol { get; private set; } = -1;

        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler BeforeEdit;
        public event RowColEventHandler CellButtonClick;
        public event RowColEventHandler CellChanged;
        public event RowColEventHandler ComboCloseUp;
        public event ValidateEditEventHandler ValidateEdit;
        public event RangeEventHandler AfterRowColChange;
        public event RangeEventHandler AfterSelChange;
        public event DragRowColEventHandler AfterDragColumn;

        public virtual void BeginInit() { }
        public virtual void EndInit() { LayoutChanged(); }

        // ---- Cells -------------------------------------------------------------------------

        public object GetData(int row, int col) { return Value(Rows[row], Cols[col]); }

        public object GetData(int row, string colName) { return GetData(row, ColIndex(colName)); }

        public bool SetData(int row, string colName, object value) { return SetData(row, ColIndex(colName), value); }

        /// <summary>
        /// Stores <paramref name="value"/> converted to the cell's DataType (the row's, else the column's);
        /// returns false and keeps the old value if it can't be converted. Fixed cells take any value.
        /// </summary>
        public bool SetData(int row, int col, object value)
        {
            Row r = Rows[row];
            Column c = Cols[col];
            if (value is DBNull) value = null;
            Type type = CellType(row, col);
            if (value != null && type != null && type != typeof(object) && !type.IsInstanceOfType(value)
                && row >= Rows.Fixed && col >= Cols.Fixed)
            {
                if (value is string && (string)value == "") value = null;
                else
                {
                    try { value = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture); }
                    catch (Exception) { return false; }
                }
            }
            r.data[c] = value;
            Invalidate();
            OnCellChanged(new RowColEventArgs(row, col));
            return true;
        }

        public CheckEnum GetCellCheck(int row, int col)
        {
            object v = GetData(row, col);
            if (v is bool) return (bool)v ? CheckEnum.Checked : CheckEnum.Unchecked;
            CheckEnum check;
            return Rows[row].checks.TryGetValue(Cols[col], out check) ? check : CheckEnum.None;
        }

        /// <summary>Sets the check box of a cell; in a Boolean cell that is its value.</summary>
        public void SetCellCheck(int row, int col, CheckEnum check)
        {
            if (CellType(row, col) == typeof(bool)) { SetData(row, col, check == CheckEnum.Checked); return; }
            Rows[row].checks[Cols[col]] = check;
            Invalidate();
            OnCellChanged(new RowColEventArgs(row, col));
        }

        /// <summary>Inserts a row at <paramref name="index"/> holding the tab-separated values of <paramref name="item"/> from the first scrolling column on.</summary>
        public Row AddItem(string item, int index)
        {
            Row r = Rows.Insert(index);
            string[] values = (item ?? "").Split('\t');
            for (int i = 0; i < values.Length && Cols.Fixed + i < Cols.Count; i++)
                if (values[i] != "") SetData(index, Cols.Fixed + i, values[i]);
            return r;
        }

        public CellRange GetCellRange(int r1, int c1, int r2, int c2) { return new CellRange(this, r1, c1, r2, c2); }

        /// <summary>Sorts the scrolling rows by the values of column <paramref name="col"/>; empty cells come first.</summary>
        public void Sort(SortFlags flags, int col)
        {
            Column c = Cols[col];
            // Only the Descending flag is read here. Other SortFlags, such as IgnoreCase, have no
            // effect in this stub, unlike the library, which honors them when it compares cell
            // values.
            int sign = (flags & SortFlags.Descending) != 0 ? -1 : 1;
            var rows = Rows.items.GetRange(Rows.Fixed, Rows.Count - Rows.Fixed);
            var keyed = new List<KeyValuePair<int, RowCol>>();
            for (int i = 0; i < rows.Count; i++) keyed.Add(new KeyValuePair<int, RowCol>(i, rows[i]));
            keyed.Sort((a, b) =>
            {
                int cmp = CompareValues(Value((Row)a.Value, c), Value((Row)b.Value, c)) * sign;
                return cmp != 0 ? cmp : a.Key.CompareTo(b.Key);
            });
            Changing(Rows);
            for (int i = 0; i < keyed.Count; i++) Rows.items[Rows.Fixed + i] = keyed[i].Value;
            Changed(Rows);
        }

        private static object Value(Row r, Column c) { object v; return r.data.TryGetValue(c, out v) ? v : null; }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        private int ColIndex(string colName)
        {
            Column c = Cols[colName];
            if (c == null) throw new ArgumentException("No column is named '" + colName + "'.", nameof(colName));
            return c.Index;
        }

        private Type CellType(int row, int col) { return Rows[row].DataType ?? Cols[col].DataType; }

        // ---- Structure -----------------------------------------------------------------------

        /// <summary>Before rows or columns change, remembers which rows hold the cursor so it stays on them.</summary>
        internal void Changing(RowColCollection collection)
        {
            if (collection != Rows) return;
            cursorRow = row >= 0 && row < Rows.Count ? Rows[row] : null;
            cursorRowSel = rowSel >= 0 && rowSel < Rows.Count ? Rows[rowSel] : null;
        }

        internal void Changed(RowColCollection collection)
        {
            collection.Renumber();
            if (collection == Rows)
            {
                if (cursorRow != null && cursorRow.index >= 0) row = cursorRow.index;
                if (cursorRowSel != null && cursorRowSel.index >= 0) rowSel = cursorRowSel.index;
            }
            int r = Math.Min(row, Rows.Count - 1), rs = Math.Min(rowSel, Rows.Count - 1);
            int c = Math.Min(col, Cols.Count - 1), cs = Math.Min(colSel, Cols.Count - 1);
            if (r < Rows.Fixed || c < Cols.Fixed) r = rs = c = cs = -1;
            SetSelection(r, c, rs, cs);
            LayoutChanged();
        }

        internal void RowAdded(int index) { OnAfterAddRow(new RowColEventArgs(index, -1)); }

        private bool IsNodeRow(int i) { return i >= 0 && i < Rows.Count && Rows[i].IsNode; }

        /// <summary>The last row of the subtree of node row <paramref name="r"/>.</summary>
        internal int SubtreeEnd(int r)
        {
            int level = Rows[r].level, i = r + 1;
            while (IsNodeRow(i) && Rows[i].level > level) i++;
            return i - 1;
        }

        internal int FirstChild(int r) { return SubtreeEnd(r) > r ? r + 1 : -1; }

        internal int NextSibling(int r)
        {
            int i = SubtreeEnd(r) + 1;
            return IsNodeRow(i) && Rows[i].level == Rows[r].level ? i : -1;
        }

        /// <summary>The index of the node at <paramref name="type"/> from node row <paramref name="r"/>, -1 if none.</summary>
        internal int Relative(int r, NodeTypeEnum type)
        {
            int level = Rows[r].level, i;
            switch (type)
            {
                case NodeTypeEnum.Parent:
                    for (i = r - 1; IsNodeRow(i); i--) if (Rows[i].level < level) return i;
                    return -1;
                case NodeTypeEnum.FirstChild:
                    return FirstChild(r);
                case NodeTypeEnum.LastChild:
                    i = FirstChild(r);
                    return i < 0 ? -1 : Relative(i, NodeTypeEnum.LastSibling);
                case NodeTypeEnum.NextSibling:
                    return NextSibling(r);
                case NodeTypeEnum.PreviousSibling:
                    for (i = r - 1; IsNodeRow(i) && Rows[i].level >= level; i--) if (Rows[i].level == level) return i;
                    return -1;
                case NodeTypeEnum.FirstSibling:
                    for (i = r; Relative(i, NodeTypeEnum.PreviousSibling) >= 0; ) i = Relative(i, NodeTypeEnum.PreviousSibling);
                    return i;
                case NodeTypeEnum.LastSibling:
                    for (i = r; NextSibling(i) >= 0; ) i = NextSibling(i);
                    return i;
            }
            return -1;
        }

        /// <summary>Shows the subtree rows of node row <paramref name="r"/> whose ancestors are all visible and expanded, and hides the others.</summary>
        internal void ShowSubtree(int r)
        {
            if (r < 0) return;
            var open = new Stack<KeyValuePair<int, bool>>();
            open.Push(new KeyValuePair<int, bool>(Rows[r].level, Rows[r].Visible && !Rows[r].collapsed));
            for (int i = r + 1, end = SubtreeEnd(r); i <= end; i++)
            {
                Row x = Rows[i];
                while (open.Peek().Key >= x.level) open.Pop();
                x.Visible = open.Peek().Value;
                open.Push(new KeyValuePair<int, bool>(x.level, x.Visible && !x.collapsed));
            }
        }

        // ---- Selection -------------------------------------------------------------------------

        public int Row { get { return row; } set { CheckRow(value); Select(value, col, value, col, true); } }
        public int Col { get { return col; } set { Select(row, value, row, value, true); } }
        public int RowSel { get { return rowSel; } set { CheckRow(value); Select(row, col, value, colSel, true); } }
        public int ColSel { get { return colSel; } set { Select(row, col, rowSel, value, true); } }

        private void CheckRow(int value)
        {
            if (value < -1 || value >= Rows.Count) throw new ArgumentOutOfRangeException(nameof(value), "No row " + value + ".");
        }

        private bool WholeRows { get { return selectionMode == SelectionModeEnum.Row || selectionMode == SelectionModeEnum.RowRange; } }

        /// <summary>The selected cells; whole rows in the row selection modes.</summary>
        public CellRange Selection
        {
            get
            {
                return WholeRows && row >= 0
                    ? new CellRange(this, row, Cols.Fixed, rowSel, Cols.Count - 1)
                    : new CellRange(this, row, col, rowSel, colSel);
            }
        }

        public void Select(int row, int col, int rowSel, int colSel, bool show)
        {
            SetSelection(row, col, rowSel, colSel);
            if (show) ShowCell(row, col);
        }

        private void SetSelection(int r, int c, int rs, int cs)
        {
            if (r >= 0 && c < Cols.Fixed && Cols.Fixed < Cols.Count) c = cs = Cols.Fixed;
            if (selectionMode == SelectionModeEnum.Cell || selectionMode == SelectionModeEnum.Row) { rs = r; cs = c; }
            CellRange old = Selection, oldCursor = GetCellRange(row, col, row, col);
            if (r == row && c == col && rs == rowSel && cs == colSel) return;
            FinishEditing(true);
            bool moved = r != row || c != col;
            row = r; col = c; rowSel = rs; colSel = cs;
            Invalidate();
            if (moved) AfterRowColChange?.Invoke(this, new RangeEventArgs(oldCursor, GetCellRange(row, col, row, col)));
            OnAfterSelChange(new RangeEventArgs(old, Selection));
        }

        /// <summary>
        /// Moves the cursor: with <see cref="MoveCursorEnum.None"/> to (<paramref name="row"/>, <paramref name="col"/>),
        /// otherwise one step from the current cell; <paramref name="extend"/> keeps the other corner of the selection.
        /// </summary>
        protected virtual void MoveSelection(MoveCursorEnum move, bool extend, int row, int col)
        {
            int r = extend ? rowSel : this.row, c = extend ? colSel : this.col;
            int page = Math.Max(1, VisibleRowsOnScreen() - 1);
            switch (move)
            {
                case MoveCursorEnum.None: r = row; c = col; break;
                case MoveCursorEnum.CellUp: r = Step(Rows, r, -1, 1); break;
                case MoveCursorEnum.CellDown: r = Step(Rows, r, 1, 1); break;
                case MoveCursorEnum.CellLeft: c = Step(Cols, c, -1, 1); break;
                case MoveCursorEnum.CellRight: c = Step(Cols, c, 1, 1); break;
                case MoveCursorEnum.PageUp: r = Step(Rows, r, -1, page); break;
                case MoveCursorEnum.PageDown: r = Step(Rows, r, 1, page); break;
                case MoveCursorEnum.Home: r = Step(Rows, Rows.Fixed - 1, 1, 1); break;
                case MoveCursorEnum.End: r = Step(Rows, Rows.Count, -1, 1); break;
            }
            if (r < Rows.Fixed || c < Cols.Fixed || r >= Rows.Count || c >= Cols.Count) return;
            bool range = extend && selectionMode != SelectionModeEnum.Cell && selectionMode != SelectionModeEnum.Row;
            if (range) Select(this.row, this.col, r, c, false);
            else Select(r, c, r, c, false);
            ShowCell(r, c);
        }

        /// <summary>The visible item <paramref name="count"/> steps from <paramref name="from"/>, stopping at the last one found.</summary>
        private static int Step(RowColCollection items, int from, int dir, int count)
        {
            int found = from;
            for (int i = from + dir; i >= items.Fixed && i < items.Count && count > 0; i += dir)
                if (items.items[i].Visible) { found = i; count--; }
            return found;
        }

        protected virtual void OnAfterSelChange(RangeEventArgs e) { AfterSelChange?.Invoke(this, e); }
        /// <summary>
        /// OnAfterAddRow, OnBeforeMouseDown, OnOwnerDrawCell, OnStartEdit and OnChangeEdit have
        /// empty bodies in this stub, so calling them raises no AfterAddRow, BeforeMouseDown,
        /// OwnerDrawCell, StartEdit or ChangeEdit event. In the library, these On methods raise the
        /// matching events.
        /// </summary>
        protected virtual void OnAfterAddRow(RowColEventArgs e) { }
        protected virtual void OnCellChanged(RowColEventArgs e) { CellChanged?.Invoke(this, e); }
        protected virtual void OnBeforeMouseDown(BeforeMouseDownEventArgs e) { }
        protected virtual void OnOwnerDrawCell(OwnerDrawCellEventArgs e) { }
        protected virtual void OnStartEdit(RowColEventArgs e) { }
        protected virtual void OnChangeEdit(EventArgs e) { }
        protected virtual void OnValidateEdit(ValidateEditEventArgs e) { ValidateEdit?.Invoke(this, e); }

        // ---- Text formats -----------------------------------------------------------------------

        /// <summary>
        /// The columns as text in the stand-in's own format:
        /// "count,fixedRows,fixedCols,frozenRows,frozenCols,0,Columns:" then, tab-separated,
        /// "index{Key:Value;...}" with the keys Width, Name, Caption, Visible, AllowEditing,
        /// DataType, Format and ComboList.
        /// </summary>
        public string ColumnInfo
        {
            get
            {
                var parts = new List<string>();
                foreach (Column c in Cols)
                    parts.Add(c.Index + "{Width:" + c.Width + ";" + (c.Name != null ? "Name:" + c.Name + ";" : "")
                        + (c.Caption != null ? "Caption:" + c.Caption + ";" : "") + "Visible:" + c.Visible + ";AllowEditing:" + c.AllowEditing + ";"
                        + (c.DataType != null ? "DataType:" + c.DataType.FullName + ";" : "") + "Format:" + c.Format + ";ComboList:" + c.ComboList + ";}");
                return string.Join(",", new[] { Cols.Count, Rows.Fixed, Cols.Fixed, Rows.Frozen, Cols.Frozen, 0 }) + ",Columns:" + string.Join("\t", parts.ToArray()) + "\t";
            }
            set
            {
                if (value == null) return;
                int split = value.IndexOf("Columns:", StringComparison.Ordinal);
                string[] head = (split < 0 ? value : value.Substring(0, split)).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int[] n = Array.ConvertAll(head, s => int.Parse(s.Trim(), CultureInfo.InvariantCulture));
                Cols.Count = n[0];
                Rows.Fixed = n[1];
                Cols.Fixed = n[2];
                if (n.Length > 4) { Rows.Frozen = n[3]; Cols.Frozen = n[4]; }
                if (split < 0) return;
                foreach (string entry in value.Substring(split + 8).Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int open = entry.IndexOf('{');
                    Column c = Cols[int.Parse(entry.Substring(0, open), CultureInfo.InvariantCulture)];
                    foreach (string pair in entry.Substring(open + 1).TrimEnd('}').Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int colon = pair.IndexOf(':');
                        string v = pair.Substring(colon + 1);
                        switch (pair.Substring(0, colon))
                        {
                            case "Width": c.Width = int.Parse(v, CultureInfo.InvariantCulture); break;
                            case "Name": c.Name = v; break;
                            case "Caption": c.Caption = v; break;
                            case "Visible": c.Visible = bool.Parse(v); break;
                            case "AllowEditing": c.AllowEditing = bool.Parse(v); break;
                            case "DataType": c.DataType = Type.GetType(v); break;
                            case "Format": c.Format = v; break;
                            case "ComboList": c.ComboList = v; break;
                        }
                    }
                }
            }
        }

        /// <summary>The named styles as text, in the format of <see cref="CellStyleCollection.BuildString"/>.</summary>
        public string StyleInfo
        {
            get { return Styles.BuildString(true); }
            set { Styles.ParseString(value); Invalidate(); }
        }

        /// <summary>Writes the grid's counts, columns, outline and cell values as XML of the stand-in's own.</summary>
        public void WriteXml(Stream stream)
        {
            var settings = new XmlWriterSettings { Indent = true, CloseOutput = false };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartElement("Grid");
                w.WriteAttributeString("Rows", Rows.Count.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("Cols", Cols.Count.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("FixedRows", Rows.Fixed.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("FixedCols", Cols.Fixed.ToString(CultureInfo.InvariantCulture));
                w.WriteElementString("ColumnInfo", ColumnInfo);
                foreach (Row r in Rows)
                {
                    w.WriteStartElement("Row");
                    w.WriteAttributeString("Node", r.IsNode ? r.level.ToString(CultureInfo.InvariantCulture) : "");
                    w.WriteAttributeString("Visible", r.Visible.ToString());
                    foreach (Column c in Cols)
                    {
                        object v = Value(r, c);
                        if (v == null) continue;
                        w.WriteStartElement("Cell");
                        w.WriteAttributeString("Col", c.Index.ToString(CultureInfo.InvariantCulture));
                        w.WriteString(Convert.ToString(v, CultureInfo.InvariantCulture));
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        /// <summary>Reads what <see cref="WriteXml"/> wrote; the values take the columns' DataTypes again.</summary>
        public void ReadXml(Stream stream)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            XmlElement grid = doc.DocumentElement;
            Rows.Count = 0;
            ColumnInfo = grid["ColumnInfo"].InnerText;
            Rows.Count = int.Parse(grid.GetAttribute("Rows"), CultureInfo.InvariantCulture);
            int i = 0;
            foreach (XmlElement r in grid.GetElementsByTagName("Row"))
            {
                Row x = Rows[i];
                x.IsNode = r.GetAttribute("Node") != "";
                if (x.IsNode) x.level = int.Parse(r.GetAttribute("Node"), CultureInfo.InvariantCulture);
                x.Visible = bool.Parse(r.GetAttribute("Visible"));
                foreach (XmlElement cell in r.GetElementsByTagName("Cell"))
                {
                    int c = int.Parse(cell.GetAttribute("Col"), CultureInfo.InvariantCulture);
                    Type type = CellType(i, c);
                    object v = cell.InnerText;
                    if (type != null && type != typeof(string) && type != typeof(object))
                        v = Convert.ChangeType(cell.InnerText, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
                    SetData(i, c, v);
                }
                i++;
            }
        }
    }
}
