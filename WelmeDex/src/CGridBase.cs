/*
 * Extends the C1FlexGrid control as an owner-drawn grid whose rows form an outline tree through
 * node levels. Navigation helpers find parents, descendants and block ends by scanning rows
 * downward and comparing levels. Copy and cut fill a shared list of MemRow snapshots with levels
 * relative to the copied node, and the paste methods insert those rows after a node's last
 * descendant and shift the levels to the new position. Columns can be built from a DataTable that
 * describes them, and the whole grid can be saved or loaded through C1Data binary streams, base64
 * strings, files or XML. Formula helpers split formula text into space-separated tokens so row
 * references like "F12" can be renamed or renumbered as whole tokens.
 */
namespace WelmeDex
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Windows.Forms;

    public class CGridBase : C1FlexGrid
    {
        private IContainer components = null;
        private bool m_HaveGuidCol = false;
        /// <summary>
        /// Set to true by the cell-changed, change-edit, validate-edit and text-changed overrides;
        /// only the IsModifyed setter clears it.
        /// </summary>
        private bool m_IsModify = false;
        private bool m_FixedColSelected = true;
        /// <summary>
        /// Clipboard shared by CopySelection, which clears and refills it, and both PasteRows
        /// overloads, which read it. Pasting does not empty it, so one copy can be pasted any
        /// number of times.
        /// </summary>
        private List<MemRow> m_CopyRows = new List<MemRow>();
        private PictureBox _picBkg;
        private PictureBox fixedhighlight;

        /// <summary>
        /// Owner-draw mode is set after initialization so OnOwnerDrawCell runs for each cell and
        /// can swap in the "FixedSelected" style.
        /// </summary>
        public CGridBase()
        {
            this.InitializeComponent();
            base.DrawMode = DrawModeEnum.OwnerDraw;
        }

        public CGridBase(IContainer container)
        {
            // Adding to the container first lets that container dispose the grid along with the
            // other components it holds.
            container.Add(this);
            this.InitializeComponent();
            base.DrawMode = DrawModeEnum.OwnerDraw;
        }

        /// <summary>
        /// Serializes the grid through WriteToStream (a C1Data binary snapshot) into a byte array;
        /// LoadFromMemory reads this back.
        /// </summary>
        private byte[] SaveToMemory()
        {
            MemoryStream stream = new MemoryStream();
            base.Cursor = Cursors.Default;
            this.WriteToStream(stream);
            byte[] buffer = stream.ToArray();
            stream.Close();
            return buffer;
        }

        /// <summary>
        /// XML counterpart of SaveToMemory; LoadFromMemory2 reads the bytes it returns.
        /// </summary>
        private byte[] SaveToMemory2()
        {
            MemoryStream stream = new MemoryStream();
            base.Cursor = Cursors.Default;
            base.WriteXml(stream);
            byte[] buffer = stream.ToArray();
            stream.Close();
            return buffer;
        }

        /// <summary>
        /// Rewinds the stream before deserializing, so callers need not reset its position. The
        /// C1DataBinder binder decides which types the formatter resolves. Non-binary input throws,
        /// which ReadFromStream catches to fall back to XML.
        /// </summary>
        private object DeserializeObject(MemoryStream stream)
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new C1DataBinder();
            stream.Position = 0L;
            return formatter.Deserialize(stream);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two picture boxes with their images, sets row sizes (default 18, minimum
        /// 21), cell selection, the style string from resources and the tree node images, and hooks
        /// column dragging to RefreshColumnIndex. The final EndInit call on the grid itself reaches
        /// the overridden EndInit, which runs reset, so a new grid ends up with 50 rows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CGridBase));
            this._picBkg = new PictureBox();
            this.fixedhighlight = new PictureBox();
            ((ISupportInitialize)this._picBkg).BeginInit();
            ((ISupportInitialize)this.fixedhighlight).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            this._picBkg.Image = Properties.Resources._fixed;
            this._picBkg.Location = new Point(0, 0);
            this._picBkg.Name = "_picBkg";
            this._picBkg.Size = new Size(100, 50);
            this._picBkg.TabIndex = 0;
            this._picBkg.TabStop = false;
            this.fixedhighlight.Image = Properties.Resources.FixHighLight;
            this.fixedhighlight.Location = new Point(0, 0);
            this.fixedhighlight.Name = "fixedhighlight";
            this.fixedhighlight.Size = new Size(90, 20);
            this.fixedhighlight.SizeMode = PictureBoxSizeMode.AutoSize;
            this.fixedhighlight.TabIndex = 0;
            this.fixedhighlight.TabStop = false;
            this.Rows.DefaultSize = 0x12;
            this.Rows.MinSize = 0x15;
            this.SelectionMode = SelectionModeEnum.Cell;
            base.StyleInfo = resources.GetString("$this.StyleInfo");
            this.Tree.NodeImageCollapsed = Properties.Resources.合并;
            this.Tree.NodeImageExpanded = Properties.Resources.展开;
            this.AfterDragColumn += new DragRowColEventHandler(this.CGridBase_AfterDragColumn);
            ((ISupportInitialize)this._picBkg).EndInit();
            ((ISupportInitialize)this.fixedhighlight).EndInit();
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Restores the same style string and tree node images that InitializeComponent applies.
        /// ReadFromStream calls it after loading without styles, so the grid falls back to these
        /// defaults.
        /// </summary>
        public void SetStylesDefault()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CGridBase));
            this.Tree.NodeImageCollapsed = Properties.Resources.合并;
            this.Tree.NodeImageExpanded = Properties.Resources.展开;
            base.StyleInfo = resources.GetString("$this.StyleInfo");
        }

        /// <summary>
        /// Runs reset after the base initialization finishes, so every grid leaving designer
        /// initialization starts with 50 rows and fixed column widths.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            this.reset();
        }

        /// <summary>
        /// Setting Rows.Count adds or removes rows until exactly 50 remain, which discards existing
        /// rows beyond that. Widths change only when there are at least two columns: column 0 gets
        /// 15 and every other column gets 100. With a single column, its width is left as it is.
        /// </summary>
        public void reset()
        {
            this.Rows.Count = 50;
            base.Styles.EmptyArea.BackColor = SystemColors.Window;
            if (this.Cols.Count >= 2)
            {
                this.Cols[0].Width = 15;
                for (int i = 1; i < this.Cols.Count; i++)
                {
                    this.Cols[i].Width = 100;
                }
            }
        }

        public enumType GetRowType(long row)
        {
            return enumType.enumNone;
        }

        /// <summary>
        /// Reads the current cell's text. double.TryParse leaves 0 when parsing fails, so empty or
        /// non-numeric text gives 0.0. The setter stores value.ToString(), which formats with the
        /// current culture.
        /// </summary>
        public double DoubleValue
        {
            get
            {
                string text = base.Text;
                double num = 0.0;
                double.TryParse(text, out num);
                return num;
            }
            set
            {
                base.Text = value.ToString();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Plain (non-node) rows report -1, which is lower than any level of 0 or more. The scans
        /// in GetSonEndRow, GetBrotherEndRow, Sons and AllChildren therefore treat a plain row as
        /// the end of a block.
        /// </summary>
        public int GetRowLevel(int row)
        {
            Row row2 = base.Rows[row];
            if (row2.IsNode)
            {
                return row2.Node.Level;
            }
            return -1;
        }

        /// <summary>
        /// IsNode is set before the level because the row's Node object is used only after the row
        /// has become a node.
        /// </summary>
        public void SetRow2Node(int row, int Level)
        {
            Row row2 = base.Rows[row];
            row2.IsNode = true;
            row2.Node.Level = Level;
        }

        /// <summary>
        /// Same as the two-argument overload, and also stores NodeKey as the node's key.
        /// </summary>
        public void SetRow2Node(int row, int Level, string NodeKey)
        {
            Row row2 = base.Rows[row];
            row2.IsNode = true;
            row2.Node.Level = Level;
            row2.Node.Key = NodeKey;
        }

        public void SetNode2Row(int row)
        {
            Row row2 = base.Rows[row];
            row2.IsNode = false;
        }

        /// <summary>
        /// Walks down from the row after thisRow until a row's level is at or above thisRow's
        /// level, and returns the row before it. Example: rows 5 to 8 at levels 0, 1, 2, 0 give 7.
        /// A row with no descendants returns itself. If the walk reaches the end of the grid, the
        /// result is -1 even when descendants exist, unlike GetSonEndRow. Every row scanned must be
        /// a node, because Node.Level is read directly.
        /// </summary>
        public int GetLastSonRow(int thisRow)
        {
            int row = thisRow;
            while (row < base.Rows.Count)
            {
                if (row == thisRow)
                {
                    row++;
                }
                else
                {
                    if (base.Rows[row].Node.Level <= base.Rows[thisRow].Node.Level)
                    {
                        if (row != thisRow) return row - 1;
                        return -1;
                    }
                    row++;
                }
            }
            return -1;
        }

        /// <summary>
        /// The first three cases add through the C1 node API as the last sibling, last child or
        /// first child of NowRow. The NextRow case adds a node's next sibling. For a plain row, it
        /// inserts a blank row after the following rows that are deeper than NowRow (found by
        /// GetSonEndRow), or directly below when there are none, and makes that row a node at
        /// NowRow's level. Other enum values return -1. The return value is the new row's index.
        /// </summary>
        public int AddNewRow(int NowRow, enumNewRowPos NewRowPos)
        {
            int num;
            int level = this.GetRowLevel(NowRow);
            switch (NewRowPos)
            {
                case enumNewRowPos.enumBrotherEndRow:
                    return base.Rows[NowRow].Node.AddNode(NodeTypeEnum.LastSibling, null).Row.Index;

                case enumNewRowPos.enumSonEndRow:
                    return base.Rows[NowRow].Node.AddNode(NodeTypeEnum.LastChild, null).Row.Index;

                case enumNewRowPos.enumSonFirstRow:
                    return base.Rows[NowRow].Node.AddNode(NodeTypeEnum.FirstChild, null).Row.Index;

                case enumNewRowPos.enumNextRow:
                    if (base.Rows[NowRow].Node != null)
                    {
                        return base.Rows[NowRow].Node.AddNode(NodeTypeEnum.NextSibling, null).Row.Index;
                    }
                    num = this.GetSonEndRow(NowRow);
                    if (num == -1)
                    {
                        num = NowRow + 1;
                    }
                    else
                    {
                        num++;
                    }
                    base.AddItem("", num);
                    this.SetRow2Node(num, level);
                    return num;
            }
            return -1;
        }

        /// <summary>
        /// Inserts a blank row at ThisRow, which pushes the existing row down, then sets the new
        /// row's node level. The index returned is the same one that was passed in.
        /// </summary>
        public int AddNewRow(int ThisRow, int Level)
        {
            base.AddItem("", ThisRow);
            Row row = base.Rows[ThisRow];
            row.Node.Level = Level;
            return ThisRow;
        }

        /// <summary>
        /// Finds the first later row that is shallower than ThisRow and returns the row just before
        /// it. That is the end of the run holding ThisRow's later siblings and their descendants.
        /// Example: levels at rows 2 to 5 of 1, 2, 1, 0 give 4 for row 2. If no shallower row
        /// follows, the result is ThisRow itself, not the last grid row.
        /// </summary>
        public int GetBrotherEndRow(int ThisRow)
        {
            int num = this.GetRowLevel(ThisRow);
            int num2 = ThisRow;
            for (int i = ThisRow + 1; i < this.Rows.Count; i++)
            {
                int rowLevel = this.GetRowLevel(i);
                if (rowLevel < num)
                {
                    num2 = i - 1;
                    break;
                }
            }
            return num2;
        }

        protected override void MoveSelection(MoveCursorEnum move, bool extend, int row, int col)
        {
            base.MoveSelection(move, extend, row, col);
        }

        /// <summary>
        /// Returns the last row of the contiguous block deeper than ThisRow, or -1 when the next
        /// row is not deeper. Example: rows 4 to 7 at levels 1, 2, 3, 1 give 6. The paste methods,
        /// AddNewRow and SelectRange use this as the end of a subtree.
        /// </summary>
        public int GetSonEndRow(int ThisRow)
        {
            int rowLevel = -1;
            rowLevel = this.GetRowLevel(ThisRow);
            int num2 = -1;
            for (int i = ThisRow + 1; i < base.Rows.Count; i++)
            {
                if (this.GetRowLevel(i) <= rowLevel)
                {
                    break;
                }
                num2 = i;
            }
            return num2;
        }

        /// <summary>
        /// Returns -1 for row 0, indexes out of range, plain rows and nodes that have no parent.
        /// Otherwise it returns the parent node's row index.
        /// </summary>
        public int GetParentRow(int row)
        {
            if ((row <= 0) || (row >= base.Rows.Count))
            {
                return -1;
            }
            if (!base.Rows[row].IsNode)
            {
                return -1;
            }
            Node parentNode = base.Rows[row].Node.GetNode(NodeTypeEnum.Parent);
            C1.Win.C1FlexGrid.Row row2 = (parentNode == null) ? null : parentNode.Row;
            if (row2 == null)
            {
                return -1;
            }
            return row2.Index;
        }

        public int AddSonRow(long Row)
        {
            return 0;
        }

        public int AddNextRow(long Row)
        {
            return 0;
        }

        /// <summary>
        /// Collects the Row objects exactly one level deeper than thisrow and skips grandchildren.
        /// It stops at the first row shallower than that child level, which means at or above
        /// thisrow's level. Example: thisrow level 1 followed by levels 2, 3, 2, 1 yields the two
        /// level-2 rows.
        /// </summary>
        public ArrayList Sons(int thisrow)
        {
            ArrayList list = new ArrayList();
            int num = this.GetRowLevel(thisrow) + 1;
            for (int i = thisrow + 1; i < base.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row item = base.Rows[i];
                if (num == this.GetRowLevel(i))
                {
                    list.Add(item);
                }
                else if (this.GetRowLevel(i) < num)
                {
                    return list;
                }
            }
            return list;
        }

        /// <summary>
        /// Collects every following row deeper than thisrow, at any depth, until the first row at
        /// or above thisrow's level. Plain rows (-1) end the scan.
        /// </summary>
        public ArrayList AllChildren(int thisrow)
        {
            ArrayList list = new ArrayList();
            int num = this.GetRowLevel(thisrow) + 1;
            for (int i = thisrow + 1; i < base.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row item = base.Rows[i];
                if (this.GetRowLevel(i) >= num)
                {
                    list.Add(item);
                }
                else if (this.GetRowLevel(i) < num)
                {
                    return list;
                }
            }
            return list;
        }

        public virtual C1.Win.C1FlexGrid.Row CloneRow(C1.Win.C1FlexGrid.Row row, enumCloneType clonetype)
        {
            return null;
        }

        /// <summary>
        /// Exposes the same list that CopySelection and PasteRows use. Assigning it replaces the
        /// clipboard those methods work on.
        /// </summary>
        protected virtual List<MemRow> CopyedRows
        {
            get
            {
                return this.m_CopyRows;
            }
            set
            {
                this.m_CopyRows = value;
            }
        }

        /// <summary>
        /// Uses GetSelectionRange, so a single selected node row removes that node with all its
        /// descendants. Afterwards it tries to put the cursor back on the old top row. If that
        /// assignment throws, it moves to the row above, but only when that row is above row 0.
        /// Returns false when the selection is invalid.
        /// </summary>
        public bool DeleteSelection()
        {
            CellRange cellRange = this.GetSelectionRange();
            if (cellRange.IsValid)
            {
                int top = cellRange.TopRow;
                base.Rows.RemoveRange(cellRange.TopRow, (cellRange.BottomRow - cellRange.TopRow) + 1);
                try
                {
                    base.Row = top;
                }
                catch
                {
                    if ((top - 1) > 0)
                    {
                        base.Row = top - 1;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pastes the clipboard as siblings of the current node, after its last descendant, by
        /// adding the stored relative levels to the node's level. Example: the current row 10 is at
        /// level 2 with descendants 11 and 12, and the copied relative levels are 0, 1, 1; the new
        /// rows are 13 to 15 at levels 2, 3, 3. BeginRow and EndRow report the inserted range.
        /// Returns false when nothing is copied or the current row is not a node.
        /// </summary>
        public virtual bool PasteRows(out int BeginRow, out int EndRow)
        {
            BeginRow = 0;
            EndRow = 0;
            if (this.m_CopyRows.Count == 0)
            {
                return false;
            }
            Node node = base.Rows[base.Row].Node;
            if (node == null)
            {
                return false;
            }
            int sonEndRow = this.GetSonEndRow(base.Row);
            if (sonEndRow == -1)
            {
                sonEndRow = base.Row;
            }
            BeginRow = sonEndRow + 1;
            int level = node.Level;
            return this.PasteRows(level, BeginRow, out EndRow);
        }

        /// <summary>
        /// InsertRange creates every row first, so the pasted block takes contiguous indexes from
        /// InsertRow to EndRow. Each row becomes a node, receives its clip text across all columns,
        /// and gets its level offset by Level. An empty style name clears the row style; any other
        /// name is looked up in Styles. User data is cloned as STRowData, so stored user data must
        /// be STRowData or null. An InsertRow of 0 or less is refused, which keeps row 0 in place.
        /// </summary>
        private bool PasteRows(int Level, int InsertRow, out int EndRow)
        {
            EndRow = 0;
            if (InsertRow <= 0)
            {
                return false;
            }
            int num = Level;
            ArrayList values = new ArrayList();
            int index = InsertRow;
            base.Rows.InsertRange(index, this.m_CopyRows.Count);
            EndRow = (index + this.m_CopyRows.Count) - 1;
            for (int i = 0; i < this.m_CopyRows.Count; i++)
            {
                base.Rows[index + i].IsNode = true;
                Node node2 = base.Rows[index + i].Node;
                values.Add(node2);
                CellRange cellRange = base.GetCellRange(index + i, 0, index + i, base.Cols.Count - 1);
                cellRange.Clip = this.m_CopyRows[i].Content;
                node2.Row.IsNode = true;
                node2.Level = this.m_CopyRows[i].NodeLevel + num;
                if (this.m_CopyRows[i].Style == "")
                {
                    node2.Row.Style = null;
                }
                else
                {
                    node2.Row.Style = base.Styles[this.m_CopyRows[i].Style];
                }
                if (this.m_CopyRows[i].UserData != null)
                {
                    node2.Row.UserData = ((STRowData)this.m_CopyRows[i].UserData).Clone();
                }
            }
            // Collapsed state is set in a second pass, after every pasted row has its level, so
            // each node collapses over its complete set of child rows.
            for (int j = 0; j < values.Count; j++)
            {
                Node node3 = values[j] as Node;
                node3.Collapsed = this.m_CopyRows[j].Collapsed;
            }
            base.Visible = true;
            return true;
        }

        /// <summary>
        /// Uses the same insertion point as PasteRows but one level deeper. The copied top row
        /// therefore becomes a child of the current node, placed after its existing descendants.
        /// Example: the current node is at level 2 and the relative levels are 0, 1; the pasted
        /// rows get levels 3 and 4.
        /// </summary>
        public virtual bool PasteAsSon(out int BeginRow, out int EndRow)
        {
            BeginRow = 0;
            EndRow = 0;
            if (this.m_CopyRows.Count == 0)
            {
                return false;
            }
            Node node = base.Rows[base.Row].Node;
            if (node == null)
            {
                return false;
            }
            int level = node.Level;
            BeginRow = this.GetSonEndRow(base.Row);
            if (BeginRow == -1)
            {
                BeginRow = base.Row;
            }
            BeginRow++;
            return this.PasteRows(level + 1, BeginRow, out EndRow);
        }

        /// <summary>
        /// Refuses when the current row is 0 or 1. A single-row selection widens to the current
        /// node's whole subtree. Each row is stored as clip text for all columns, its style name
        /// (or "" when there is none), its user data reference (cloned only when pasted), its
        /// collapsed state, and its level minus the current node's level. Example: levels 1, 2, 2
        /// are stored as 0, 1, 1. The list is cleared before filling, so earlier copies are lost.
        /// </summary>
        public virtual bool CopySelection()
        {
            if (base.Row <= 1)
            {
                return false;
            }
            Node node = base.Rows[base.Row].Node;
            CellRange range = this.Selection;
            if (this.Selection.TopRow == this.Selection.BottomRow)
            {
                range = node.GetCellRange();
            }
            this.m_CopyRows.Clear();
            int level = node.Level;
            for (int i = range.TopRow; i <= range.BottomRow; i++)
            {
                CellRange rowRange = base.GetCellRange(i, 0, i, base.Cols.Count - 1);
                MemRow item = new MemRow(base.Rows[i].Node.Level - level, rowRange.Clip, (base.Rows[i].Style == null) ? "" : base.Rows[i].Style.Name);
                item.UserData = base.Rows[i].UserData;
                item.Collapsed = base.Rows[i].Node.Collapsed;
                this.m_CopyRows.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Returns an empty CellRange when the selection is invalid. A single selected node row
        /// widens to the node's subtree range; a single plain row or a multi-row selection is
        /// returned unchanged.
        /// </summary>
        public CellRange GetSelectionRange()
        {
            CellRange range = new CellRange();
            if (!this.Selection.IsValid)
            {
                return range;
            }
            if (this.Selection.BottomRow == this.Selection.TopRow)
            {
                if (!base.Rows[this.Selection.TopRow].IsNode)
                {
                    return this.Selection;
                }
                return base.Rows[this.Selection.TopRow].Node.GetCellRange();
            }
            return this.Selection;
        }

        /// <summary>
        /// SelectRange may call Select, which raises this event again. The second pass finds the
        /// range already widened and makes no further change, so the recursion stops.
        /// </summary>
        protected override void OnAfterSelChange(RangeEventArgs e)
        {
            this.SelectRange(e.NewRange);
            base.OnAfterSelChange(e);
        }

        /// <summary>
        /// Resets the editor style to white background and black text at each edit start whenever
        /// the background has been changed.
        /// </summary>
        protected override void OnStartEdit(RowColEventArgs e)
        {
            if (base.Styles.Editor.BackColor != Color.White)
            {
                base.Styles.Editor.BackColor = Color.White;
                base.Styles.Editor.ForeColor = Color.Black;
            }
            base.OnStartEdit(e);
        }

        /// <summary>
        /// Removes the same rows CopySelection chose: the selection, or the current node's subtree
        /// when one row is selected. Nothing is removed when the copy is refused.
        /// </summary>
        public virtual bool CutSelection()
        {
            bool flag = this.CopySelection();
            if (flag)
            {
                Row row = base.Rows[base.Row];
                CellRange range = this.Selection;
                if (this.Selection.TopRow == this.Selection.BottomRow)
                {
                    range = row.Node.GetCellRange();
                }
                base.Rows.RemoveRange(range.TopRow, (range.BottomRow - range.TopRow) + 1);
            }
            return flag;
        }

        /// <summary>
        /// Sets every double-typed cell in curRow to null, except in the columns named in the list.
        /// Column 0 and columns of other types are left as they are.
        /// </summary>
        public void ClearOtherDoubleData(C1.Win.C1FlexGrid.Row curRow)
        {
            for (int i = 1; i < base.Cols.Count; i++)
            {
                if (base.Cols[i].DataType == typeof(double))
                {
                    switch (base.Cols[i].Name)
                    {
                        case "HL":
                        case "GCL":
                        case "DJ":
                        case "HJ":
                        case "RGF":
                        case "CLF":
                        case "JXF":
                        case "SBF":
                        case "ZCF":
                        case "QTF":
                        case "RGDJ":
                        case "CLDJ":
                        case "JXDJ":
                        case "SBDJ":
                        case "ZCDJ":
                        case "QTDJ":
                        case "JBUnit":
                        case "UnitFactor":
                            continue;

                        default:
                            curRow[i] = null;
                            break;
                    }
                }
            }
        }

        public virtual bool PasteSelection()
        {
            return true;
        }

        /// <summary>
        /// Each DataTable row describes one grid column, with the fields TitleName, FieldName,
        /// Width, Visible, AlignmentH, AlignmentV, DataType, Decimal, WordWrap and Editable, plus
        /// OrdID for sorting and an optional FYType. Column 0 stays fixed, and each FYType 2 row
        /// adds one extra column. Example: three descriptor rows, one with FYType 2, give
        /// Cols.Count = 4 + 1 = 5 and fill columns 1 to 4.
        /// </summary>
        public virtual bool InitGridWithDataTable(DataTable dt)
        {
            if (dt == null)
            {
                return false;
            }
            // Guarantees a header row exists before the columns are set up.
            if (this.Rows.Count == 0)
            {
                this.Rows.Count = 1;
            }
            // The "1=1" filter keeps all rows; the second argument sorts them by OrdID.
            DataRow[] rowArray = dt.Select("1=1", "OrdID");
            this.Cols.Count = dt.Rows.Count + 1;
            if (dt.Columns.Contains("FYType"))
            {
                DataRow[] rowArray2 = dt.Select("FYType=2");
                this.Cols.Count += rowArray2.Length;
            }
            int index = 1;
            for (int j = 0; j < rowArray.Length; j++)
            {
                Column column;
                string title;
                DataRow row = rowArray[j];
                // A FYType 2 row first fills a read-only N2 companion column placed just before
                // its own column and named FieldName plus "DJ". If the title ends with "合价", those
                // two characters are replaced by "单价"; otherwise "单价" is appended.
                if (dt.Columns.Contains("FYType") && (row["FYType"].ToString() == "2"))
                {
                    column = base.Cols[index];
                    title = row["TitleName"].ToString();
                    if (title.EndsWith("合价"))
                    {
                        column.Caption = title.Substring(0, title.Length - 2) + "单价";
                    }
                    else
                    {
                        column.Caption = title + "单价";
                    }
                    column.TextAlignFixed = TextAlignEnum.LeftCenter;
                    column.Width = 80;
                    column.Format = "N2";
                    column.Visible = bool.Parse(row["Visible"].ToString());
                    column.Name = row["FieldName"].ToString() + "DJ";
                    column.AllowEditing = false;
                    index++;
                }
                column = base.Cols[index];
                column.Caption = row["TitleName"].ToString();
                column.TextAlignFixed = TextAlignEnum.CenterCenter;
                column.Width = int.Parse(row["Width"].ToString());
                column.Visible = bool.Parse(row["Visible"].ToString());
                column.Name = row["FieldName"].ToString();
                int alignHor = 0;
                int alignVer = 0;
                alignHor = int.Parse(row["AlignmentH"].ToString());
                alignVer = int.Parse(row["AlignmentV"].ToString());
                column.Format = "";
                // DataType codes: 0 is double with format "N" plus Decimal (Decimal 3 gives "N3"),
                // 1 is string, 2 is bool and 3 is DateTime. Any other code leaves the type
                // untouched, with the format cleared.
                if (int.Parse(row["DataType"].ToString()) == 0)
                {
                    column.DataType = typeof(double);
                    int decimals = int.Parse(row["Decimal"].ToString());
                    column.Format = "N" + decimals.ToString();
                }
                else if (int.Parse(row["DataType"].ToString()) == 1)
                {
                    column.DataType = typeof(string);
                }
                else if (int.Parse(row["DataType"].ToString()) == 2)
                {
                    column.DataType = typeof(bool);
                }
                else if (int.Parse(row["DataType"].ToString()) == 3)
                {
                    column.DataType = typeof(DateTime);
                }
                // Maps the horizontal and vertical codes (0 to 2 each) to a TextAlign value. The
                // pairs (0,0) and any code outside 0 to 2 match no branch and leave TextAlign
                // unchanged.
                if ((alignHor == 0) && (alignVer == 1))
                {
                    column.TextAlign = TextAlignEnum.LeftCenter;
                }
                if ((alignHor == 0) && (alignVer == 2))
                {
                    column.TextAlign = TextAlignEnum.LeftBottom;
                }
                if ((alignHor == 1) && (alignVer == 0))
                {
                    column.TextAlign = TextAlignEnum.CenterTop;
                }
                if ((alignHor == 1) && (alignVer == 1))
                {
                    column.TextAlign = TextAlignEnum.CenterCenter;
                }
                if ((alignHor == 1) && (alignVer == 2))
                {
                    column.TextAlign = TextAlignEnum.CenterBottom;
                }
                if ((alignHor == 2) && (alignVer == 0))
                {
                    column.TextAlign = TextAlignEnum.RightTop;
                }
                if ((alignHor == 2) && (alignVer == 1))
                {
                    column.TextAlign = TextAlignEnum.RightCenter;
                }
                if ((alignHor == 2) && (alignVer == 2))
                {
                    column.TextAlign = TextAlignEnum.RightBottom;
                }
                // Width and Visible are assigned again. Visible and Editable are cast directly
                // here, so those DataTable columns must hold booleans, while the earlier
                // bool.Parse also accepted text.
                column.Width = int.Parse(row["Width"].ToString());
                column.Visible = (bool)row["Visible"];
                CellStyle style = column.Style;
                style.WordWrap = bool.Parse(row["WordWrap"].ToString());
                column.AllowEditing = (bool)row["Editable"];
                index++;
            }
            // Runs after every column is built, so an "HL" column ends up untyped and unformatted
            // whatever its descriptor said.
            if (this.Cols.Contains("HL"))
            {
                this.Cols["HL"].Format = "";
                this.Cols["HL"].DataType = typeof(object);
            }
            return true;
        }

        /// <summary>
        /// Sizes the grid to the table plus one header row and one fixed column, copies the column
        /// types, and writes each value at offset (1,1). Row 0 and column 0 are not filled, and no
        /// captions are set.
        /// </summary>
        public void FastLoadDataTable(DataTable dt)
        {
            this.Rows.Count = dt.Rows.Count + 1;
            this.Cols.Count = dt.Columns.Count + 1;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                this.Cols[i + 1].DataType = dt.Columns[i].DataType;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    this.SetData(i + 1, j + 1, dt.Rows[i][j]);
                }
            }
        }

        /// <summary>
        /// Copies the bytes into a fresh stream and passes it to ReadFromStream, which tries the
        /// binary format and then XML.
        /// </summary>
        private void LoadFromMemory(byte[] bts)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(bts, 0, bts.Length);
            stream.Position = 0L;
            this.ReadFromStream(stream);
            stream.Close();
        }

        /// <summary>
        /// Reads the bytes as grid XML only, matching SaveToMemory2.
        /// </summary>
        private void LoadFromMemory2(byte[] bts)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(bts, 0, bts.Length);
            stream.Position = 0L;
            base.ReadXml(stream);
            stream.Close();
        }

        public bool FixedColSelected
        {
            get
            {
                return this.m_FixedColSelected;
            }
            set
            {
                this.m_FixedColSelected = value;
            }
        }

        /// <summary>
        /// Returns the first Row, header rows included, whose cell text equals ColValue. Null cells
        /// never match. Returns null when no row matches.
        /// </summary>
        public C1.Win.C1FlexGrid.Row FindRowByColValue(string ColName, string ColValue)
        {
            foreach (C1.Win.C1FlexGrid.Row row in base.Rows)
            {
                if ((row[ColName] != null) && (row[ColName].ToString() == ColValue))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares through GetDataString, which turns null into "", so an empty ColValue matches
        /// the first empty cell. Returns -1 when no row matches.
        /// </summary>
        public int FindRowByColValue(int col, string ColValue)
        {
            for (int i = 0; i < base.Rows.Count; i++)
            {
                if (this.GetDataString(i, col) == ColValue)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 at once for an unknown column name; otherwise it searches like the index
        /// overload.
        /// </summary>
        public int FindRowByColValue1(string ColName, string Value)
        {
            if (base.Cols[ColName] == null)
            {
                return -1;
            }
            for (int i = 0; i < base.Rows.Count; i++)
            {
                if (this.GetDataString(i, ColName) == Value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Takes a C1Data snapshot of the grid and appends its stream to ms at ms's current
        /// position. It always returns true.
        /// </summary>
        public bool WriteToStream(MemoryStream ms)
        {
            MemoryStream srcStream;
            C1Data data = new C1Data(this);
            srcStream =data.ToStream();
            srcStream.WriteTo(ms);
            srcStream.Flush();
            return true;
        }

        /// <summary>
        /// Returns "" for null. An unnamed style gets a new GUID as its name, is added to Styles
        /// when that name is missing, and the name is returned.
        /// </summary>
        private string GetAndAddToStyls(CellStyle cs)
        {
            if (cs == null)
            {
                return "";
            }
            if (cs.Name == "")
            {
                cs.Name = Guid.NewGuid().ToString();
            }
            if (!base.Styles.Contains(cs.Name))
            {
                base.Styles.Add(cs.Name, cs);
            }
            return cs.Name;
        }

        /// <summary>
        /// Reads the whole file into one buffer with a single Read call, then loads it through
        /// LoadFromMemory.
        /// </summary>
        public void LoadFromCustomerFile(string fileName)
        {
            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[stream.Length];
            stream.Position = 0L;
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            this.LoadFromMemory(buffer);
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file with the binary snapshot from WriteToStream.
        /// </summary>
        public void SaveToCustomerFile(string fileName)
        {
            MemoryStream ms = new MemoryStream();
            this.WriteToStream(ms);
            ms.Position = 0L;
            FileStream destination = new FileStream(fileName, FileMode.Create);
            destination.Position = 0L;
            ms.WriteTo(destination);
            ms.Close();
            destination.Close();
        }

        /// <summary>
        /// Base64 form of the WriteToStream bytes; LoadFromString reverses it.
        /// </summary>
        public string GridToString()
        {
            MemoryStream ms = new MemoryStream();
            this.WriteToStream(ms);
            byte[] inArray = ms.ToArray();
            string str = Convert.ToBase64String(inArray);
            ms.Close();
            return str;
        }

        /// <summary>
        /// Any exception from base64 decoding or loading is discarded, so a bad string reports
        /// nothing to the caller.
        /// </summary>
        public void LoadFromString(string str)
        {
            try
            {
                this.LoadFromMemory(Convert.FromBase64String(str));
            }
            catch
            {
            }
        }

        /// <summary>
        /// First tries the binary C1Data format and writes it into the grid with styles. If the
        /// data is not C1Data, the as-cast gives null and Write throws. Any exception rewinds the
        /// stream and reads it as XML, so this accepts output from both SaveToMemory and
        /// SaveToMemory2. The result is always true; an XML failure still propagates.
        /// </summary>
        public bool ReadFromStream(MemoryStream ms)
        {
            try
            {
                ms.Position = 0L;
                C1Data data = this.DeserializeObject(ms) as C1Data;
                data.Write(this, true);
            }
            catch
            {
                ms.Position = 0L;
                base.ReadXml(ms);
            }
            return true;
        }

        /// <summary>
        /// With HaveStyle false, the content is written without its styles and the default styles
        /// are then reapplied through SetStylesDefault. With true, it delegates to the
        /// single-argument overload.
        /// </summary>
        public bool ReadFromStream(MemoryStream ms, bool HaveStyle)
        {
            if (HaveStyle)
            {
                return this.ReadFromStream(ms);
            }
            try
            {
                ms.Position = 0L;
                C1Data data = this.DeserializeObject(ms) as C1Data;
                data.Write(this, HaveStyle);
            }
            catch
            {
                ms.Position = 0L;
                base.ReadXml(ms);
            }
            this.SetStylesDefault();
            return true;
        }

        /// <summary>
        /// The returned stream is left positioned at its end, so it must be rewound before reading.
        /// </summary>
        private MemoryStream SerializeObject(object obj)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream serializationStream = new MemoryStream();
            formatter.Serialize(serializationStream, obj);
            return serializationStream;
        }

        public bool HaveGuidCol
        {
            get
            {
                return this.m_HaveGuidCol;
            }
            set
            {
                this.m_HaveGuidCol = value;
            }
        }

        public int GuidColIndex
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Does nothing here; it is the hook CGridBase_AfterDragColumn calls after a column is
        /// dragged.
        /// </summary>
        public virtual void RefreshColumnIndex()
        {
        }

        /// <summary>
        /// A press in column 0 switches to RowRange mode, so SelectRange can widen the selection to
        /// whole subtrees. A press anywhere else restores Cell mode. Editing in column 0 is turned
        /// off on every press.
        /// </summary>
        protected override void OnBeforeMouseDown(BeforeMouseDownEventArgs e)
        {
            if (this.MouseCol == 0)
            {
                base.SelectionMode = SelectionModeEnum.RowRange;
            }
            else if (base.SelectionMode != SelectionModeEnum.Cell)
            {
                base.SelectionMode = SelectionModeEnum.Cell;
            }
            if ((this.Cols.Count > 0) && this.Cols[0].AllowEditing)
            {
                this.Cols[0].AllowEditing = false;
            }
            base.OnBeforeMouseDown(e);
        }

        /// <summary>
        /// Only in RowRange mode, and only when both ends are node rows below row 1, this widens
        /// the selection to whole subtrees. It finds the shallowest row in the range, scanning
        /// upward so ties keep the lowest such row. It ends the selection at that row's last
        /// descendant and lifts the top row through its parents to the same level. Example: rows 4
        /// to 9 at levels 1, 2, 3, 1, 2, 1, with 6 to 7 selected, give shallowest row 7, bottom row
        /// 8, and top row 6, lifted twice to row 4, so 4 to 8 is selected.
        /// </summary>
        private void SelectRange(CellRange cr)
        {
            if (base.SelectionMode == SelectionModeEnum.RowRange)
            {
                int topRow = cr.TopRow;
                int bottomRow = cr.BottomRow;
                if (((topRow > 1) && (bottomRow > 1)) && (base.Rows[topRow].IsNode && base.Rows[bottomRow].IsNode))
                {
                    // The starting minimum, 10000, is replaced by the first scanned row's level.
                    int minLevel = 0x2710;
                    int minLevelRow = 0;
                    for (int i = bottomRow; i >= topRow; i--)
                    {
                        int level = base.Rows[i].Node.Level;
                        if (level < minLevel)
                        {
                            minLevel = level;
                            minLevelRow = i;
                        }
                    }
                    bottomRow = this.GetSonEndRow(minLevelRow);
                    if (bottomRow == -1)
                    {
                        bottomRow = minLevelRow;
                    }
                    int levelDiff = base.Rows[topRow].Node.Level - base.Rows[minLevelRow].Node.Level;
                    for (int j = 0; j < levelDiff; j++)
                    {
                        topRow = base.Rows[topRow].Node.GetNode(NodeTypeEnum.Parent).Row.Index;
                    }
                    // Reselecting only when the range changed stops the recursion through
                    // OnAfterSelChange.
                    if ((topRow != cr.TopRow) || (bottomRow != cr.BottomRow))
                    {
                        base.Select(topRow, 0, bottomRow, 1, true);
                    }
                }
            }
        }

        /// <summary>
        /// The row header of each selected row and the column header of the current column use the
        /// "FixedSelected" style when it is defined; otherwise cells draw normally.
        /// </summary>
        protected override void OnOwnerDrawCell(OwnerDrawCellEventArgs e)
        {
            if (((e.Col == 0) && this.Selection.ContainsRow(e.Row)) || ((e.Row == 0) && (e.Col == base.Col)))
            {
                string name = "FixedSelected";
                if (base.Styles.Contains(name))
                {
                    e.Style = base.Styles[name];
                }
            }
            base.OnOwnerDrawCell(e);
        }

        public bool IsModifyed
        {
            get
            {
                return this.m_IsModify;
            }
            set
            {
                this.m_IsModify = value;
            }
        }

        /// <summary>
        /// This override and the three that follow set the modified flag before the base handlers
        /// run.
        /// </summary>
        protected override void OnCellChanged(RowColEventArgs e)
        {
            this.m_IsModify = true;
            base.OnCellChanged(e);
        }

        protected override void OnChangeEdit(EventArgs e)
        {
            this.m_IsModify = true;
            base.OnChangeEdit(e);
        }

        protected override void OnValidateEdit(ValidateEditEventArgs e)
        {
            this.m_IsModify = true;
            base.OnValidateEdit(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            this.m_IsModify = true;
            base.OnTextChanged(e);
        }

        protected override void OnAfterAddRow(RowColEventArgs e)
        {
            base.OnAfterAddRow(e);
        }

        /// <summary>
        /// The new grid runs its own initialization first; C1Data then copies this grid's content
        /// and styles into it.
        /// </summary>
        public CGridBase Clone()
        {
            CGridBase grid = new CGridBase();
            C1Data data = new C1Data(this);
            data.WriteToGrid(grid, true);
            return grid;
        }

        /// <summary>
        /// Same copy as Clone, into an existing grid, with styles only when HaveStyle is true.
        /// </summary>
        public void CopyTo(CGridBase grid, bool HaveStyle)
        {
            C1Data data = new C1Data(this);
            data.WriteToGrid(grid, HaveStyle);
        }

        /// <summary>
        /// Returns -1 when irow is hidden or is the last row. If the next row is visible, that row
        /// is returned. If not, it tries irow's next sibling node, which skips a collapsed subtree,
        /// and finally scans down for any visible row. Example: row 3 is collapsed over hidden rows
        /// 4 and 5, and sibling row 6 is visible, so the result is 6.
        /// </summary>
        public int GetNextVisibleRow(int irow)
        {
            if (!base.Rows[irow].Visible)
            {
                return -1;
            }
            if (irow == (base.Rows.Count - 1))
            {
                return -1;
            }
            if (base.Rows[irow + 1].Visible)
            {
                return (irow + 1);
            }
            Node node = base.Rows[irow].Node.GetNode(NodeTypeEnum.NextSibling);
            if ((node != null) && node.Row.Visible)
            {
                return node.Row.Index;
            }
            int num = irow + 1;
            while (num < base.Rows.Count)
            {
                if (base.Rows[num].Visible)
                {
                    return num;
                }
                num++;
            }
            return -1;
        }

        /// <summary>
        /// Puts formula text into canonical token form: uppercase and trimmed, padded with one
        /// space at each end, full-width colon and parentheses converted to ASCII, then spaces
        /// placed around operators, parentheses, colons and SIN, COS and TAN, and runs of spaces
        /// shortened. Example: "f1+2*(F3)" becomes " F1 + 2 * ( F3 ) ". Null gives "". The padding
        /// lets callers match a whole token by searching for " X ".
        /// </summary>
        private string ProFormulaString(string strFormula)
        {
            if (strFormula == null)
            {
                return "";
            }
            string str = strFormula;
            str = str.ToUpper();
            str = str.Trim();
            str = " " + str + " ";
            str = str.Replace("：", ":");
            str = str.Replace("（", "(");
            str = str.Replace("）", ")");
            str = str.Replace("SIN", " SIN ");
            str = str.Replace("COS", " COS ");
            str = str.Replace("TAN", " TAN ");
            str = str.Replace("+", " + ");
            str = str.Replace("-", " - ");
            str = str.Replace("*", " * ");
            str = str.Replace("/", " / ");
            str = str.Replace("(", " ( ");
            str = str.Replace(")", " ) ");
            str = str.Replace(":", " : ");
            str = str.Replace("     ", " ");
            str = str.Replace("    ", " ");
            str = str.Replace("   ", " ");
            return str.Replace("  ", " ");
        }

        /// <summary>
        /// Renames tokens in the formula column of every row in two passes so the renames do not
        /// chain. The first pass turns each key into the placeholder "FF" plus the key and records
        /// what that placeholder maps to. The second pass swaps placeholders for values and removes
        /// all spaces. Example: with F1 to F2 and F2 to F3, "F1+F2" becomes "FFF1+FFF2" and then
        /// "F2+F3". A direct replace would give "F3+F3". Keys only match in uppercase, because the
        /// text is uppercased first.
        /// </summary>
        public void ReplaceColFormulaCode(CArray ReplaceArray, int colFormula)
        {
            CArray array = new CArray();
            for (int j = 0; j < base.Rows.Count; j++)
            {
                string str = this.GetDataString(j, colFormula);
                str = this.ProFormulaString(str);
                for (int m = 0; m < ReplaceArray.Count; m++)
                {
                    string key = ReplaceArray.GetKeyAt(m) as string;
                    string str4 = "FF" + key;
                    string str5 = ReplaceArray.GetValueAt(m) as string;
                    if (!array.ContainsKey(str4))
                    {
                        array.Add(str4, str5);
                    }
                    str = str.Replace(" " + key + " ", " " + str4 + " ");
                }
                this.SetData(j, colFormula, str);
            }
            for (int i = 0; i < base.Rows.Count; i++)
            {
                string text = this.GetDataString(i, colFormula);
                text = this.ProFormulaString(text);
                for (int n = 0; n < array.Count; n++)
                {
                    text = text.Replace(" " + array.GetKeyAt(n) + " ", " " + array.GetValueAt(n) + " ");
                }
                text = text.Replace(" ", "");
                this.SetData(i, colFormula, text);
            }
        }

        /// <summary>
        /// Renumbers row references in the formula column of every row after a row is added or
        /// removed at BeginRow. When adding, it goes from the highest index down so a reference is
        /// shifted only once: BeginRow 3 turns "F3+F5" into "F4+F6". When removing, it goes upward
        /// from BeginRow+1, so "F5" becomes "F4" while "F3" itself is left alone. Only indexes
        /// below Rows.Count are renumbered. Every formula is rewritten in uppercase with its spaces
        /// removed.
        /// </summary>
        public void AdjustRowsCode(int BeginRow, bool beAdd, int ColFormula)
        {
            for (int i = 0; i < base.Rows.Count; i++)
            {
                string text = this.GetDataString(i, ColFormula);
                string strFormula = this.ProFormulaString(text);
                if (beAdd)
                {
                    for (int m = base.Rows.Count - 1; m >= BeginRow; m--)
                    {
                        string str3 = " F" + m.ToString() + " ";
                        if (strFormula.Contains(str3))
                        {
                            int num4 = m + 1;
                            string str4 = " F" + num4.ToString() + " ";
                            strFormula = strFormula.Replace(str3, str4);
                        }
                    }
                }
                else
                {
                    for (int k = BeginRow + 1; k < base.Rows.Count; k++)
                    {
                        string str = " F" + k.ToString() + " ";
                        if (strFormula.Contains(str))
                        {
                            int num = k - 1;
                            string str2 = " F" + num.ToString() + " ";
                            strFormula = strFormula.Replace(str, str2);
                        }
                    }
                }
                strFormula = strFormula.Replace(" ", "");
                this.SetData(i, ColFormula, strFormula);
            }
        }

        private void CGridBase_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            this.RefreshColumnIndex();
        }

        /// <summary>
        /// Any exception from GetData, such as an index out of range, is treated like a null cell,
        /// so the result is "".
        /// </summary>
        public string GetDataString(int row, int col)
        {
            object data = null;
            try
            {
                data = base.GetData(row, col);
            }
            catch
            {
            }
            if (data == null)
            {
                return "";
            }
            return data.ToString();
        }

        /// <summary>
        /// Null or empty cells give 0.0. A boxed double is returned as it is; any other value goes
        /// through GGlobal.Value on its text.
        /// </summary>
        public double GetDataDValue(int row, int col)
        {
            object data = base.GetData(row, col);
            if ((data == null) || (data.ToString() == ""))
            {
                return 0.0;
            }
            if (data is double)
            {
                return (double) data;
            }
            return GGlobal.Value(this.GetDataString(row, col));
        }

        /// <summary>
        /// An unknown column key gives "" rather than an exception.
        /// </summary>
        public string GetDataString(int row, string colKey)
        {
            if (base.Cols[colKey] == null)
            {
                return "";
            }
            int col = base.Cols[colKey].Index;
            return this.GetDataString(row, col);
        }

        /// <summary>
        /// An unknown column key gives 0.0; otherwise this follows the same steps as the index
        /// overload.
        /// </summary>
        public double GetDataDValue(int row, string colKey)
        {
            if (!base.Cols.Contains(colKey))
            {
                return 0.0;
            }
            object obj2 = GetData(row, colKey);
            if ((obj2 == null) || (obj2.ToString() == ""))
            {
                return 0.0;
            }
            if (obj2 is double)
            {
                return (double)obj2;
            }
            return GGlobal.Value(this.GetDataString(row, colKey));
        }

        /// <summary>
        /// Uses the row's current index; unlike the other string-key overload, it does not check
        /// that the column exists.
        /// </summary>
        public double GetDataDValue(C1.Win.C1FlexGrid.Row row, string colKey)
        {
            object obj2 = GetData(row.Index, colKey);
            if ((obj2 == null) || (obj2.ToString() == ""))
            {
                return 0.0;
            }
            if (obj2 is double)
            {
                return (double)obj2;
            }
            return GGlobal.Value(this.GetDataString(row.Index, colKey));
        }

        /// <summary>
        /// One copied row for the clipboard: its level relative to the copied node, its clip text
        /// across all columns, its style name ("" for none), its collapsed state (true until set)
        /// and its user data reference.
        /// </summary>
        protected class MemRow
        {
            private int lev = 0;
            private string cont = "";
            private string style = "";
            private bool m_Collapsed = true;
            private object userData = null;

            public MemRow(int Lev, string Cont, string sty)
            {
                this.lev = Lev;
                this.cont = Cont;
                this.style = sty;
            }

            public int NodeLevel
            {
                get
                {
                    return this.lev;
                }
            }

            public string Content
            {
                get
                {
                    return this.cont;
                }
            }

            public string Style
            {
                get
                {
                    return this.style;
                }
            }

            public bool Collapsed
            {
                get
                {
                    return this.m_Collapsed;
                }
                set
                {
                    this.m_Collapsed = value;
                }
            }

            public object UserData
            {
                get
                {
                    return this.userData;
                }
                set
                {
                    this.userData = value;
                }
            }
        }

        public enum enumCloneType
        {
            enumClone,
            enumDeepClone
        }

        public enum enumType
        {
            enumNone,
            enumBase,
            enumFB,
            enumFX,
            enumQD,
            enumDE,
            enumR,
            enumC,
            enumJ,
            enumCS_CommonFee,
            enumCS_DEZJ,
            enumCS_SWZJ
        }
    }
}
