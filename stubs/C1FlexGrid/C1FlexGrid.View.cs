// Stand-in for the grid library's grid control: painting, scrolling, mouse and keys, and the in-cell editor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid
    {
        private struct Span
        {
            public int Index, Pos, Size;
            public Span(int index, int pos, int size) { Index = index; Pos = pos; Size = size; }
        }

        private enum DragKind { None, Select, Resize, Column }

        private readonly VScrollBar vScroll = new VScrollBar();
        private readonly HScrollBar hScroll = new HScrollBar();
        private int firstRow, firstCol;
        private bool layoutDirty = true, finishing;
        private DragKind drag;
        private int dragIndex;
        private Control editor;
        private Label editButton;
        private int editRow, editCol;

        /// <summary>The live editor (a TextBox or ComboBox) while a cell is edited, else null.</summary>
        public Control Editor { get { return editor; } }

        internal void LayoutChanged()
        {
            layoutDirty = true;
            if (redraw) Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        // ---- Layout ----------------------------------------------------------------------------

        private int Extent(RowCol item)
        {
            var r = item as Row;
            if (r != null) return Math.Max(r.Height >= 0 ? r.Height : Rows.DefaultSize >= 0 ? Rows.DefaultSize : Font.Height + 6, Rows.MinSize);
            var c = (Column)item;
            return c.Width >= 0 ? c.Width : Cols.DefaultSize >= 0 ? Cols.DefaultSize : 80;
        }

        private Rectangle CellArea
        {
            get
            {
                return new Rectangle(0, 0, ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0),
                    ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0));
            }
        }

        private static List<int> Scrollable(RowColCollection items)
        {
            var list = new List<int>();
            for (int i = items.Fixed; i < items.Count; i++) if (items.items[i].Visible) list.Add(i);
            return list;
        }

        private int FixedSize(RowColCollection items)
        {
            int size = 0;
            for (int i = 0; i < items.Fixed && i < items.Count; i++) if (items.items[i].Visible) size += Extent(items.items[i]);
            return size;
        }

        /// <summary>The fixed items, then the scrolling ones from <paramref name="first"/> on, as far as <paramref name="limit"/>.</summary>
        private List<Span> Spans(RowColCollection items, int first, int limit)
        {
            var spans = new List<Span>();
            int pos = 0;
            for (int i = 0; i < items.Fixed && i < items.Count; i++)
                if (items.items[i].Visible) { spans.Add(new Span(i, pos, Extent(items.items[i]))); pos += Extent(items.items[i]); }
            List<int> scroll = Scrollable(items);
            for (int k = first; k < scroll.Count && pos < limit; k++)
            {
                int size = Extent(items.items[scroll[k]]);
                if (items == Cols && ExtendLastCol && k == scroll.Count - 1) size = Math.Max(size, limit - pos);
                spans.Add(new Span(scroll[k], pos, size));
                pos += size;
            }
            return spans;
        }

        /// <summary>How many of the last scrolling items fit in <paramref name="room"/>.</summary>
        private int FitFromEnd(RowColCollection items, List<int> scroll, int room)
        {
            int n = 0;
            for (int k = scroll.Count - 1; k >= 0 && room >= Extent(items.items[scroll[k]]); k--, n++) room -= Extent(items.items[scroll[k]]);
            return Math.Max(1, n);
        }

        private void UpdateScrollBars()
        {
            layoutDirty = false;
            List<int> rows = Scrollable(Rows), cols = Scrollable(Cols);
            int height = 0, width = 0;
            foreach (int i in rows) height += Extent(Rows.items[i]);
            foreach (int i in cols) width += Extent(Cols.items[i]);
            int roomH = ClientSize.Height - FixedSize(Rows), roomW = ClientSize.Width - FixedSize(Cols);
            bool v = height > roomH, h = width > roomW;
            if (v) h = width > roomW - vScroll.Width;
            if (h) v = height > roomH - hScroll.Height;
            if (h) roomH -= hScroll.Height;
            if (v) roomW -= vScroll.Width;
            SetBar(vScroll, v, rows.Count, FitFromEnd(Rows, rows, roomH), ref firstRow);
            SetBar(hScroll, h, cols.Count, FitFromEnd(Cols, cols, roomW), ref firstCol);
        }

        private static void SetBar(ScrollBar bar, bool show, int count, int fit, ref int first)
        {
            first = show ? Math.Max(0, Math.Min(first, count - fit)) : 0;
            if (show)
            {
                bar.Minimum = 0;
                bar.Maximum = Math.Max(0, count - 1);
                bar.LargeChange = fit;
                bar.SmallChange = 1;
                bar.Value = first;
            }
            if (bar.Visible != show) bar.Visible = show;
        }

        private void HitTest(Point p, out int r, out int c)
        {
            r = c = -1;
            Rectangle area = CellArea;
            if (!area.Contains(p)) return;
            foreach (Span s in Spans(Rows, firstRow, area.Height)) if (p.Y >= s.Pos && p.Y < s.Pos + s.Size) r = s.Index;
            foreach (Span s in Spans(Cols, firstCol, area.Width)) if (p.X >= s.Pos && p.X < s.Pos + s.Size) c = s.Index;
        }

        private Rectangle CellBounds(int r, int c)
        {
            Rectangle area = CellArea;
            foreach (Span rs in Spans(Rows, firstRow, area.Height))
                if (rs.Index == r)
                    foreach (Span cs in Spans(Cols, firstCol, area.Width))
                        if (cs.Index == c) return new Rectangle(cs.Pos, rs.Pos, cs.Size, rs.Size);
            return Rectangle.Empty;
        }

        /// <summary>Scrolls so that cell (<paramref name="r"/>, <paramref name="c"/>) is on screen.</summary>
        private void ShowCell(int r, int c)
        {
            if (layoutDirty) UpdateScrollBars();
            Rectangle area = CellArea;
            firstRow = Reveal(Rows, r, firstRow, area.Height);
            firstCol = Reveal(Cols, c, firstCol, area.Width);
            LayoutChanged();
        }

        private int Reveal(RowColCollection items, int index, int first, int limit)
        {
            List<int> scroll = Scrollable(items);
            int k = scroll.IndexOf(index);
            if (k < 0) return first;
            if (k < first) return k;
            int room = limit - FixedSize(items);
            while (first < k)
            {
                int used = 0;
                for (int i = first; i <= k; i++) used += Extent(items.items[scroll[i]]);
                if (used <= room) break;
                first++;
            }
            return first;
        }

        private int VisibleRowsOnScreen()
        {
            return Math.Max(1, (CellArea.Height - FixedSize(Rows)) / Math.Max(1, Extent(new Row())));
        }

        // ---- Painting --------------------------------------------------------------------------

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!redraw) return;
            if (layoutDirty) UpdateScrollBars();
            Graphics g = e.Graphics;
            Rectangle area = CellArea;
            using (var empty = new SolidBrush(Styles.EmptyArea.BackColor.IsEmpty ? SystemColors.AppWorkspace : Styles.EmptyArea.BackColor))
                g.FillRectangle(empty, ClientRectangle);
            List<Span> cols = Spans(Cols, firstCol, area.Width);
            foreach (Span rs in Spans(Rows, firstRow, area.Height))
                foreach (Span cs in cols)
                    PaintCell(g, rs.Index, cs.Index, new Rectangle(cs.Pos, rs.Pos, cs.Size, rs.Size));
            if (BorderStyle == BorderStyleEnum.FixedSingle)
                g.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        private static void Apply(CellStyle style, ref Color back, ref Color fore)
        {
            if (style == null) return;
            if (!style.BackColor.IsEmpty) back = style.BackColor;
            if (!style.ForeColor.IsEmpty) fore = style.ForeColor;
        }

        private void PaintCell(Graphics g, int r, int c, Rectangle rect)
        {
            Row R = Rows[r];
            Column C = Cols[c];
            bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
            CellStyle basic = isFixed ? Styles.Fixed : Styles.Normal;
            CellStyle own = isFixed ? C.StyleFixed : R.Style ?? C.Style;
            Color back = SystemColors.Window, fore = SystemColors.WindowText;
            Apply(basic, ref back, ref fore);
            if (!isFixed) Apply(C.Style, ref back, ref fore);
            Apply(own, ref back, ref fore);
            if (!isFixed && row >= 0 && Selection.ContainsRow(r) && c >= Selection.LeftCol && c <= Selection.RightCol)
                Apply(Styles.Highlight, ref back, ref fore);
            // Only a style that an owner-draw handler sets on its arguments is used here, and the
            // cell is then always painted as usual; the library instead lets such a handler paint
            // the cell itself and set Handled to skip the grid's own drawing.
            if (DrawMode == DrawModeEnum.OwnerDraw)
            {
                var args = new OwnerDrawCellEventArgs(r, c, own ?? basic);
                OnOwnerDrawCell(args);
                if (args.Style != (own ?? basic)) Apply(args.Style, ref back, ref fore);
            }
            using (var b = new SolidBrush(back)) g.FillRectangle(b, rect);
            Pen line = isFixed ? SystemPens.ControlDark : SystemPens.ControlLight;
            g.DrawLine(line, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
            g.DrawLine(line, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);

            Rectangle text = Rectangle.Inflate(rect, -2, 0);
            if (c == Tree.Column && R.IsNode && !isFixed)
            {
                int x = rect.X + R.level * Indent;
                if (FirstChild(r) >= 0)
                {
                    Image img = R.collapsed ? Tree.NodeImageCollapsed : Tree.NodeImageExpanded;
                    var box = new Rectangle(x + 3, rect.Y + (rect.Height - 9) / 2, 8, 8);
                    g.DrawRectangle(SystemPens.ControlDarkDark, box);
                    g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (R.collapsed) g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                    if (img != null) g.DrawImage(img, box.X, box.Y, 9, 9);
                }
                text = new Rectangle(x + Indent, rect.Y, Math.Max(0, rect.Right - x - Indent), rect.Height);
            }
            object value = Value(R, C);
            if (!isFixed && IsCheckCell(r, c))
            {
                CheckEnum check = GetCellCheck(r, c);
                var box = new Rectangle(text.X + 1, rect.Y + (rect.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, check == CheckEnum.Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                if (value is bool) return;
                text = new Rectangle(box.Right + 3, text.Y, Math.Max(0, text.Right - box.Right - 3), text.Height);
            }
            string format = R.Format != "" ? R.Format : C.Format;
            string s = value is IFormattable && !string.IsNullOrEmpty(format)
                ? ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(value);
            TextAlignEnum align = isFixed ? C.TextAlignFixed : R.TextAlign != TextAlignEnum.General ? R.TextAlign : C.TextAlign;
            bool wrap = (own ?? C.Style).WordWrap;
            TextRenderer.DrawText(g, s, Font, text, fore, Flags(align, value) | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis));
            if (r == row && c == col && Focused && !isFixed) ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(rect, -1, -1));
        }

        private static TextFormatFlags Flags(TextAlignEnum align, object value)
        {
            string name = align.ToString();
            TextFormatFlags f = TextFormatFlags.NoPrefix;
            if (name.StartsWith("Center")) f |= TextFormatFlags.HorizontalCenter;
            else if (name.StartsWith("Right") || (align == TextAlignEnum.General && value != null && (value is double || value is int || value is decimal || value is float || value is long)))
                f |= TextFormatFlags.Right;
            f |= name.EndsWith("Top") ? TextFormatFlags.Top : name.EndsWith("Bottom") ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            return f;
        }

        // ---- Mouse and keys --------------------------------------------------------------------

        private int ResizeEdge(int x)
        {
            foreach (Span s in Spans(Cols, firstCol, CellArea.Width))
                if (Math.Abs(s.Pos + s.Size - x) <= 3) return s.Index;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (editor != null && !FinishEditing(true)) return;
            Focus();
            int r, c;
            HitTest(e.Location, out r, out c);
            mouseRow = r;
            MouseCol = c;
            OnBeforeMouseDown(new BeforeMouseDownEventArgs(e));
            bool left = e.Button == MouseButtons.Left;
            if (r >= 0 && r < Rows.Fixed && left)
            {
                int edge = ResizeEdge(e.X);
                if (edge >= 0 && (AllowResizing == AllowResizingEnum.Columns || AllowResizing == AllowResizingEnum.Both) && Cols[edge].AllowResizing)
                {
                    drag = DragKind.Resize;
                    dragIndex = edge;
                }
                else if (c >= Cols.Fixed && AllowDragging != AllowDraggingEnum.None)
                {
                    drag = DragKind.Column;
                    dragIndex = c;
                }
            }
            else if (r >= Rows.Fixed && c >= 0)
            {
                bool shift = (ModifierKeys & Keys.Shift) != 0;
                bool again = r == row && c == col && !shift;
                MoveSelection(MoveCursorEnum.None, shift, r, Math.Max(c, Cols.Fixed));
                if (c == Tree.Column && Rows[r].IsNode && e.X < CellBounds(r, c).X + (Rows[r].level + 1) * Indent && FirstChild(r) >= 0)
                    Rows[r].Node.Collapsed = !Rows[r].collapsed;
                else if (left && c >= Cols.Fixed && IsCheckCell(r, c)) ToggleCheck(r, c);
                else if (left && again) StartEditing(r, c, null);
                else if (left) drag = DragKind.Select;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            int r, c;
            HitTest(e.Location, out r, out c);
            mouseRow = r;
            MouseCol = c;
            if (drag == DragKind.Resize)
            {
                Rectangle cell = CellBounds(Rows.Fixed > 0 ? 0 : -1, dragIndex);
                if (!cell.IsEmpty) { Cols[dragIndex].Width = Math.Max(2, e.X - cell.X); LayoutChanged(); }
            }
            else if (drag == DragKind.Select && r >= Rows.Fixed && c >= Cols.Fixed)
                MoveSelection(MoveCursorEnum.None, true, r, c);
            else if (drag == DragKind.None)
            {
                Cursor want = r >= 0 && r < Rows.Fixed && ResizeEdge(e.X) >= 0 && AllowResizing != AllowResizingEnum.None ? Cursors.VSplit : Cursors.Default;
                if (Cursor != want) Cursor = want;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (drag == DragKind.Column)
            {
                int r, c;
                HitTest(e.Location, out r, out c);
                if (c >= Cols.Fixed && c != dragIndex)
                {
                    Cols.Move(dragIndex, c);
                    AfterDragColumn?.Invoke(this, new DragRowColEventArgs());
                }
            }
            drag = DragKind.None;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (mouseRow >= Rows.Fixed && MouseCol >= Cols.Fixed && mouseRow == row && MouseCol == col) StartEditing(row, col, null);
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            firstRow = Math.Max(0, firstRow - e.Delta / 40);
            FinishEditing(true);
            LayoutChanged();
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            MoveCursorEnum move = MoveCursorEnum.None;
            switch (e.KeyCode)
            {
                case Keys.Up: move = MoveCursorEnum.CellUp; break;
                case Keys.Down: case Keys.Enter: move = MoveCursorEnum.CellDown; break;
                case Keys.Left: move = MoveCursorEnum.CellLeft; break;
                case Keys.Right: move = MoveCursorEnum.CellRight; break;
                case Keys.PageUp: move = MoveCursorEnum.PageUp; break;
                case Keys.PageDown: move = MoveCursorEnum.PageDown; break;
                case Keys.Home: move = MoveCursorEnum.Home; break;
                case Keys.End: move = MoveCursorEnum.End; break;
                case Keys.F2: StartEditing(row, col, null); break;
                case Keys.Space: if (row >= Rows.Fixed && col >= Cols.Fixed && IsCheckCell(row, col)) ToggleCheck(row, col); break;
                case Keys.Delete:
                    if (AllowDelete && WholeRows && row >= Rows.Fixed)
                        Rows.RemoveRange(Selection.TopRow, Selection.BottomRow - Selection.TopRow + 1);
                    break;
            }
            if (move != MoveCursorEnum.None && row >= 0) MoveSelection(move, e.Shift && e.KeyCode != Keys.Enter, -1, -1);
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && e.KeyChar != ' ' && row >= Rows.Fixed && col >= Cols.Fixed) StartEditing(row, col, e.KeyChar.ToString());
            base.OnKeyPress(e);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        // ---- Editing ---------------------------------------------------------------------------

        private bool CanEdit(int r, int c)
        {
            return AllowEditing && r >= Rows.Fixed && c >= Cols.Fixed && r < Rows.Count && c < Cols.Count
                && Rows[r].AllowEditing && Cols[c].AllowEditing;
        }

        private bool IsCheckCell(int r, int c) { return CellType(r, c) == typeof(bool) || Rows[r].checks.ContainsKey(Cols[c]); }

        private void ToggleCheck(int r, int c)
        {
            if (!CanEdit(r, c)) return;
            var before = new RowColEventArgs(r, c);
            BeforeEdit?.Invoke(this, before);
            if (before.Cancel) return;
            SetCellCheck(r, c, GetCellCheck(r, c) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
            AfterEdit?.Invoke(this, new RowColEventArgs(r, c));
        }

        /// <summary>
        /// Opens the editor of a cell. The ComboList (the row's, else the column's) picks it:
        /// "a|b" a drop-down list, "|a|b" a list whose text may also be typed, a trailing "..." a
        /// button that raises CellButtonClick ("|..." with typed text), and "" a text box.
        /// </summary>
        private void StartEditing(int r, int c, string typed)
        {
            if (editor != null || !CanEdit(r, c) || IsCheckCell(r, c)) return;
            var before = new RowColEventArgs(r, c);
            BeforeEdit?.Invoke(this, before);
            if (before.Cancel) return;
            ShowCell(r, c);
            if (layoutDirty) UpdateScrollBars();
            Rectangle bounds = CellBounds(r, c);
            if (bounds.IsEmpty) return;
            OnStartEdit(new RowColEventArgs(r, c));
            string list = string.IsNullOrEmpty(Rows[r].ComboList) ? Cols[c].ComboList ?? "" : Rows[r].ComboList;
            bool button = list.EndsWith("...");
            if (button) list = list.Substring(0, list.Length - 3);
            bool typeable = list.StartsWith("|");
            string items = typeable ? list.Substring(1) : list;
            string text = Convert.ToString(GetData(r, c));
            Control ed;
            if (!button && items != "")
            {
                var combo = new ComboBox { DropDownStyle = typeable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList, IntegralHeight = false };
                combo.Items.AddRange(items.Split('|'));
                if (typeable) combo.Text = text; else combo.SelectedIndex = combo.Items.IndexOf(text);
                combo.DropDownClosed += (s, e) =>
                {
                    ComboCloseUp?.Invoke(this, new RowColEventArgs(r, c));
                    if (!typeable && editor == combo) BeginInvoke(new Action(() => { if (editor == combo) FinishEditing(true); }));
                };
                ed = combo;
            }
            else ed = new TextBox { Text = text, ReadOnly = button && !typeable };
            if (typed != null && (ed is TextBox ? !((TextBox)ed).ReadOnly : typeable)) ed.Text = typed;
            if (button)
            {
                editButton = new Label { Text = "...", TextAlign = ContentAlignment.MiddleCenter, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, BackColor = SystemColors.Control };
                editButton.Bounds = new Rectangle(bounds.Right - 20, bounds.Y, 20, bounds.Height);
                editButton.Click += (s, e) => CellButtonClick?.Invoke(this, new RowColEventArgs(r, c));
                bounds.Width -= 20;
            }
            ed.Bounds = bounds;
            ed.Font = Font;
            if (!Styles.Editor.BackColor.IsEmpty) ed.BackColor = Styles.Editor.BackColor;
            if (!Styles.Editor.ForeColor.IsEmpty) ed.ForeColor = Styles.Editor.ForeColor;
            ed.TextChanged += (s, e) => OnChangeEdit(EventArgs.Empty);
            ed.KeyDown += EditorKeyDown;
            ed.Leave += (s, e) =>
            {
                if (editor == ed && !finishing && !FinishEditing(true)) BeginInvoke(new Action(() => ed.Focus()));
            };
            editor = ed;
            editRow = r;
            editCol = c;
            Controls.Add(ed);
            if (editButton != null) Controls.Add(editButton);
            ed.Focus();
            var tb = ed as TextBox;
            if (tb != null) tb.SelectionStart = tb.Text.Length;
            if (ed is ComboBox && !typeable) ((ComboBox)ed).DroppedDown = true;
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            bool list = sender is ComboBox && ((ComboBox)sender).DroppedDown;
            if (e.KeyCode == Keys.Escape) FinishEditing(false);
            else if (e.KeyCode == Keys.Enter && !list) { if (FinishEditing(true)) MoveSelection(MoveCursorEnum.CellDown, false, -1, -1); }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && sender is TextBox)
            {
                if (FinishEditing(true)) MoveSelection(e.KeyCode == Keys.Up ? MoveCursorEnum.CellUp : MoveCursorEnum.CellDown, false, -1, -1);
            }
            else return;
            e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Closes the editor. Committing raises ValidateEdit first; if a handler cancels, the editor
        /// stays open and false is returned. Otherwise the text is stored and AfterEdit raised.
        /// </summary>
        internal bool FinishEditing(bool commit)
        {
            if (editor == null || finishing) return true;
            finishing = true;
            try
            {
                int r = editRow, c = editCol;
                if (commit)
                {
                    var validate = new ValidateEditEventArgs(r, c);
                    OnValidateEdit(validate);
                    if (validate.Cancel) return false;
                }
                Control ed = editor;
                string text = ed.Text;
                bool typed = !(ed is TextBox && ((TextBox)ed).ReadOnly);   // a button-only cell's text is set by its button, not the editor
                bool hadFocus = ed.ContainsFocus;
                editor = null;
                Controls.Remove(ed);
                ed.Dispose();
                if (editButton != null)
                {
                    Controls.Remove(editButton);
                    editButton.Dispose();
                    editButton = null;
                }
                if (hadFocus) Focus();
                if (commit)
                {
                    if (typed && r < Rows.Count && c < Cols.Count && text != Convert.ToString(GetData(r, c))) SetData(r, c, text);
                    AfterEdit?.Invoke(this, new RowColEventArgs(r, c));
                }
                Invalidate();
                return true;
            }
            finally
            {
                finishing = false;
            }
        }
    }
}
