// Stand-in for the report ActiveX control: one sheet of text cells painted as a grid, read from and saved to a plain-text .cll format of its own (see OpenFile).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AxCELL50Lib
{
    /// <summary>
    /// Row 0 and column 0 hold the row and column labels; cells are addressed (col, row, sheet),
    /// and the only sheet is 0. Sizes are in pixels.
    /// </summary>
    public class AxCell : ScrollableControl, ISupportInitialize
    {
        private class Line
        {
            public int Size;
            public bool Hidden;
        }

        private class Cell
        {
            public string Text = "";
            public int Align;
            public Color Back = Color.Empty;
        }

        private const int DefaultWidth = 80, DefaultHeight = 22;
        private readonly List<Line> cols = new List<Line>();
        private readonly List<Line> rows = new List<Line>();
        private readonly List<List<Cell>> cells = new List<List<Cell>>(); // [row][col]
        private readonly List<int[]> merges = new List<int[]>();            // {c1, r1, c2, r2}
        private readonly List<Color> palette = new List<Color>();

        public AxCell()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.White;
            ResetContent();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        /// <summary>The component's licence check: no licence can be had here, so it always refuses.</summary>
        public void Login(string user, string id, string serial) { }

        public void LocalizeControl(int languageId) { }

        public bool WorkbookReadonly { get; set; }

        public int GetCurSheet()
        {
            return 0;
        }

        public int GetRows(int sheet)
        {
            return rows.Count;
        }

        public int GetCols(int sheet)
        {
            return cols.Count;
        }

        /// <summary>Empties the sheet down to its label row and column.</summary>
        public void ResetContent()
        {
            cols.Clear();
            rows.Clear();
            cells.Clear();
            merges.Clear();
            Grow(0, 0);
            rows[0].Size = 20;
            cols[0].Size = 36;
            Changed();
        }

        public void S(int col, int row, int sheet, string text)
        {
            At(col, row).Text = text ?? "";
            Invalidate();
        }

        public void D(int col, int row, int sheet, double value)
        {
            S(col, row, sheet, value.ToString());
        }

        public string GetCellString(int col, int row, int sheet)
        {
            return row < rows.Count && col < cols.Count ? cells[row][col].Text : "";
        }

        /// <summary>Alignment flags: 1 left, 2 right, 4 centre (the text is always centred vertically).</summary>
        public void SetCellAlign(int col, int row, int sheet, int align)
        {
            At(col, row).Align = align;
            Invalidate();
        }

        public int FindColorIndex(int bgr, int add)
        {
            Color color = Color.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
            int index = palette.IndexOf(color);
            if (index < 0)
            {
                palette.Add(color);
                index = palette.Count - 1;
            }
            return index;
        }

        public void SetCellBackColor(int col, int row, int sheet, int colorIndex)
        {
            At(col, row).Back = palette[colorIndex];
            Invalidate();
        }

        /// <summary>Every cell is drawn with its borders already.</summary>
        public void SetCellBorder(int col, int row, int sheet, int side, int style) { }

        /// <summary>Joins the range into one cell showing the text of its top-left cell; merges it overlaps are undone.</summary>
        public void MergeCells(int col1, int row1, int col2, int row2)
        {
            At(col2, row2);
            merges.RemoveAll(m => m[0] <= col2 && col1 <= m[2] && m[1] <= row2 && row1 <= m[3]);
            merges.Add(new[] { col1, row1, col2, row2 });
            Invalidate();
        }

        public void InsertRow(int row, int count, int sheet)
        {
            for (int i = 0; i < count; i++)
            {
                rows.Insert(row, new Line { Size = DefaultHeight });
                cells.Insert(row, NewCells(cols.Count));
            }
            Shift(1, row, count);
        }

        public void DeleteRow(int row, int count, int sheet)
        {
            count = Math.Min(count, rows.Count - row);
            rows.RemoveRange(row, count);
            cells.RemoveRange(row, count);
            Shift(1, row, -count);
        }

        public void InsertCol(int col, int count, int sheet)
        {
            for (int i = 0; i < count; i++)
            {
                cols.Insert(col, new Line { Size = DefaultWidth });
                foreach (List<Cell> line in cells)
                    line.Insert(col, new Cell());
            }
            Shift(0, col, count);
        }

        public void DeleteCol(int col, int count, int sheet)
        {
            count = Math.Min(count, cols.Count - col);
            cols.RemoveRange(col, count);
            foreach (List<Cell> line in cells)
                line.RemoveRange(col, count);
            Shift(0, col, -count);
        }

        public void SetRowHidden(int row1, int row2)
        {
            Hide(rows, row1, row2, true);
        }

        public void SetRowUnhidden(int row1, int row2)
        {
            Hide(rows, row1, row2, false);
        }

        public void SetColHidden(int col1, int col2)
        {
            Hide(cols, col1, col2, true);
        }

        public void SetColUnhidden(int col1, int col2)
        {
            Hide(cols, col1, col2, false);
        }

        public void SetRowHeight(int mode, int height, int row, int sheet)
        {
            rows[row].Size = height;
            Changed();
        }

        /// <summary>The height that shows the wrapped text of every cell of the row that spans no other row.</summary>
        public int GetRowBestHeight(int row)
        {
            int best = DefaultHeight;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                for (int c = 1; c < cols.Count; c++)
                {
                    int[] m = MergeAt(c, row);
                    if (cells[row][c].Text == "" || (m != null && (m[1] != m[3] || m[0] != c)))
                        continue;
                    int width = m == null ? cols[c].Size : Span(cols, m[0], m[2]);
                    int height = (int)Math.Ceiling(g.MeasureString(cells[row][c].Text, Font, Math.Max(width - 4, 1)).Height) + 6;
                    best = Math.Max(best, height);
                }
            }
            return best;
        }

        public void ShowSheetLabel(int show, int sheet) { }

        public void PrintPara(int a, int b, int c, int d) { }

        /// <summary>
        /// Reads the stand-in's .cll format, UTF-8, one record a line, fields split by tabs:
        /// "CLL cols rows" first, then "W col width", "H row height", "M col1 row1 col2 row2",
        /// "B col row RRGGBB" (background) and "C col row align text", where text writes a
        /// backslash, tab and line break as \\, \t and \n.
        /// </summary>
        public void OpenFile(string fileName, string password)
        {
            string[] lines = File.ReadAllLines(fileName, Encoding.UTF8);
            ResetContent();
            foreach (string line in lines)
            {
                string[] f = line.Split('\t');
                switch (f[0])
                {
                    case "CLL":
                        Grow(Int(f[1]) - 1, Int(f[2]) - 1);
                        break;
                    case "W":
                        At(Int(f[1]), 0);
                        cols[Int(f[1])].Size = Int(f[2]);
                        break;
                    case "H":
                        At(0, Int(f[1]));
                        rows[Int(f[1])].Size = Int(f[2]);
                        break;
                    case "M":
                        MergeCells(Int(f[1]), Int(f[2]), Int(f[3]), Int(f[4]));
                        break;
                    case "B":
                        At(Int(f[1]), Int(f[2])).Back = Color.FromArgb(255, Color.FromArgb(int.Parse(f[3], NumberStyles.HexNumber)));
                        break;
                    case "C":
                        Cell cell = At(Int(f[1]), Int(f[2]));
                        cell.Align = Int(f[3]);
                        cell.Text = Unescape(f[4]);
                        break;
                }
            }
            Changed();
        }

        public void SaveFile(string fileName, int type)
        {
            List<string> lines = new List<string> { "CLL\t" + cols.Count + "\t" + rows.Count };
            for (int c = 0; c < cols.Count; c++)
                lines.Add("W\t" + c + "\t" + cols[c].Size);
            for (int r = 0; r < rows.Count; r++)
                lines.Add("H\t" + r + "\t" + rows[r].Size);
            foreach (int[] m in merges)
                lines.Add("M\t" + m[0] + "\t" + m[1] + "\t" + m[2] + "\t" + m[3]);
            for (int r = 1; r < rows.Count; r++)
            {
                for (int c = 1; c < cols.Count; c++)
                {
                    Cell cell = cells[r][c];
                    if (!cell.Back.IsEmpty)
                        lines.Add("B\t" + c + "\t" + r + "\t" + (cell.Back.ToArgb() & 0xFFFFFF).ToString("X6"));
                    if (cell.Text != "" || cell.Align != 0)
                        lines.Add("C\t" + c + "\t" + r + "\t" + cell.Align + "\t" + Escape(cell.Text));
                }
            }
            File.WriteAllLines(fileName, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>Asks for a file name and writes the sheet there as CSV, which spreadsheets open.</summary>
        public void ExportExcelDlg()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", DefaultExt = "csv" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                StringBuilder csv = new StringBuilder();
                for (int r = 1; r < rows.Count; r++)
                {
                    for (int c = 1; c < cols.Count; c++)
                        csv.Append(c > 1 ? "," : "").Append("\"" + cells[r][c].Text.Replace("\"", "\"\"") + "\"");
                    csv.Append("\r\n");
                }
                File.WriteAllText(dialog.FileName, csv.ToString(), new UTF8Encoding(true));
            }
        }

        /// <summary>Prints the sheet without its labels, as many rows a page as fit; showDialog 1 asks for the printer first. No printer: says so.</summary>
        public void PrintSheet(int showDialog, int sheet)
        {
            using (PrintDocument document = new PrintDocument())
            {
                int next = 1;
                document.PrintPage += (s, e) =>
                {
                    int last = next, height = 0;
                    while (last < rows.Count && (last == next || height + Size(rows, last) <= e.MarginBounds.Height))
                        height += Size(rows, last++);
                    PaintSheet(e.Graphics, new Point(e.MarginBounds.Left, e.MarginBounds.Top), next, last, 1);
                    next = last;
                    e.HasMorePages = next < rows.Count;
                };
                try
                {
                    if (showDialog == 1)
                    {
                        using (PrintDialog dialog = new PrintDialog { Document = document })
                        {
                            if (dialog.ShowDialog(this) != DialogResult.OK)
                                return;
                        }
                    }
                    document.Print();
                }
                catch (InvalidPrinterException e)
                {
                    MessageBox.Show(this, e.Message);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintSheet(e.Graphics, AutoScrollPosition, 0, rows.Count, 0);
        }

        /// <summary>Draws rows first..last-1 and columns from firstCol on, the top-left one at origin.</summary>
        private void PaintSheet(Graphics g, Point origin, int first, int last, int firstCol)
        {
            int[] x = Offsets(cols, firstCol, origin.X), y = Offsets(rows, first, origin.Y);
            Func<int, int, Rectangle> box = (c, r) => Rectangle.FromLTRB(x[c], y[r], x[c + 1], y[r + 1]);
            using (Pen pen = new Pen(Color.Gray))
            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                for (int r = first; r < last; r++)
                {
                    if (rows[r].Hidden)
                        continue;
                    for (int c = firstCol; c < cols.Count; c++)
                    {
                        if (cols[c].Hidden)
                            continue;
                        Rectangle rect = box(c, r);
                        int[] m = MergeAt(c, r);
                        if (m != null)
                        {
                            if (m[0] != c || (m[1] != r && r != first))
                                continue;
                            rect = Rectangle.Union(rect, box(Math.Min(m[2], cols.Count - 1), Math.Min(m[3], last - 1)));
                        }
                        if (!rect.IntersectsWith(Rectangle.Ceiling(g.ClipBounds)))
                            continue;
                        Cell cell = cells[r][c];
                        string text = cell.Text;
                        if (r == 0 || c == 0)
                        {
                            g.FillRectangle(SystemBrushes.Control, rect);
                            text = r == 0 && c > 0 ? Letters(c) : c == 0 && r > 0 ? r.ToString() : "";
                        }
                        else if (!cell.Back.IsEmpty)
                        {
                            using (Brush back = new SolidBrush(cell.Back))
                                g.FillRectangle(back, rect);
                        }
                        format.Alignment = (cell.Align & 4) != 0 || r == 0 || c == 0 ? StringAlignment.Center
                            : (cell.Align & 2) != 0 ? StringAlignment.Far : StringAlignment.Near;
                        g.DrawString(text, Font, Brushes.Black, Rectangle.Inflate(rect, -2, 0), format);
                        g.DrawRectangle(pen, rect);
                    }
                }
            }
        }

        private static string Letters(int col)
        {
            string s = "";
            for (; col > 0; col = (col - 1) / 26)
                s = (char)('A' + (col - 1) % 26) + s;
            return s;
        }

        private static int[] Offsets(List<Line> lines, int first, int start)
        {
            int[] offsets = new int[lines.Count + 1];
            for (int i = first; i < lines.Count; i++)
                offsets[i + 1] = (i == first ? start : offsets[i]) + Size(lines, i);
            offsets[first] = start;
            return offsets;
        }

        private static int Size(List<Line> lines, int i)
        {
            return lines[i].Hidden ? 0 : lines[i].Size;
        }

        private static int Span(List<Line> lines, int from, int to)
        {
            int size = 0;
            for (int i = from; i <= to && i < lines.Count; i++)
                size += Size(lines, i);
            return size;
        }

        private int[] MergeAt(int col, int row)
        {
            return merges.Find(m => m[0] <= col && col <= m[2] && m[1] <= row && row <= m[3]);
        }

        /// <summary>The cell, the sheet growing to hold it.</summary>
        private Cell At(int col, int row)
        {
            Grow(col, row);
            return cells[row][col];
        }

        private void Grow(int col, int row)
        {
            bool grew = false;
            while (cols.Count <= col)
            {
                cols.Add(new Line { Size = DefaultWidth });
                foreach (List<Cell> line in cells)
                    line.Add(new Cell());
                grew = true;
            }
            while (rows.Count <= row)
            {
                rows.Add(new Line { Size = DefaultHeight });
                cells.Add(NewCells(cols.Count));
                grew = true;
            }
            if (grew)
                Changed();
        }

        private static List<Cell> NewCells(int count)
        {
            List<Cell> line = new List<Cell>();
            for (int i = 0; i < count; i++)
                line.Add(new Cell());
            return line;
        }

        /// <summary>Moves the merges after an insert (count > 0) or delete (count < 0) at index, on columns (axis 0) or rows (axis 1).</summary>
        private void Shift(int axis, int index, int count)
        {
            for (int i = merges.Count - 1; i >= 0; i--)
            {
                int[] m = merges[i];
                for (int k = axis; k < 4; k += 2)
                {
                    if (m[k] >= index)
                        m[k] = count > 0 || m[k] >= index - count ? m[k] + count : index - (k == axis ? 0 : 1);
                }
                if (m[axis + 2] < m[axis])
                    merges.RemoveAt(i);
            }
            Changed();
        }

        private void Hide(List<Line> lines, int from, int to, bool hidden)
        {
            for (int i = from; i <= to && i < lines.Count; i++)
                lines[i].Hidden = hidden;
            Changed();
        }

        private void Changed()
        {
            AutoScrollMinSize = new Size(Span(cols, 0, cols.Count - 1), Span(rows, 0, rows.Count - 1));
            Invalidate();
        }

        private static int Int(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        private static string Unescape(string text)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    s.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next);
                }
                else
                    s.Append(text[i]);
            }
            return s.ToString();
        }
    }
}
