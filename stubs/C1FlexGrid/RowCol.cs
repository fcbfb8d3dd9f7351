// Stand-in for the grid library's rows, columns, outline nodes and their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.C1FlexGrid
{
    /// <summary>What rows and columns share; a cell's row settings come before its column's.</summary>
    public abstract class RowCol
    {
        internal C1FlexGrid grid;
        internal int index = -1;
        private bool visible = true;
        private CellStyle style, styleFixed;

        public int Index { get { return index; } }
        public bool Visible { get { return visible; } set { visible = value; grid?.LayoutChanged(); } }
        public bool AllowEditing { get; set; } = true;
        public bool AllowResizing { get; set; } = true;
        public bool AllowSorting { get; set; } = true;
        public string ComboList { get; set; } = "";
        public Type DataType { get; set; }
        public string Format { get; set; } = "";
        public ImageAlignEnum ImageAlign { get; set; }
        public ImageAlignEnum ImageAlignFixed { get; set; }
        public bool ImageAndText { get; set; }
        public TextAlignEnum TextAlign { get; set; }
        public TextAlignEnum TextAlignFixed { get; set; }
        public object UserData { get; set; }
        public virtual CellStyle Style { get { return style; } set { style = value; grid?.Invalidate(); } }
        public CellStyle StyleFixed { get { return styleFixed; } set { styleFixed = value; grid?.Invalidate(); } }
    }

    public class Row : RowCol
    {
        internal readonly Dictionary<Column, object> data = new Dictionary<Column, object>();
        internal readonly Dictionary<Column, CheckEnum> checks = new Dictionary<Column, CheckEnum>();
        internal int level;
        internal bool collapsed;
        internal object key;
        private bool isNode;
        private Node node;

        /// <summary>-1 uses the collection's DefaultSize.</summary>
        public int Height { get; set; } = -1;

        public bool IsNode { get { return isNode; } set { isNode = value; grid?.Invalidate(); } }

        /// <summary>The outline node of a node row, else null.</summary>
        public Node Node { get { return isNode ? node ?? (node = new Node(this)) : null; } }

        public object this[int col] { get { return grid.GetData(index, col); } set { grid.SetData(index, col, value); } }
        public object this[string colName] { get { return grid.GetData(index, colName); } set { grid.SetData(index, colName, value); } }
    }

    public class Column : RowCol
    {
        private string caption;

        public string Name { get; set; }

        /// <summary>-1 uses the collection's DefaultSize.</summary>
        public int Width { get; set; } = -1;

        /// <summary>The heading, kept in the cell of row 0.</summary>
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (grid != null && grid.Rows.Count > 0) grid.SetData(0, index, value);
            }
        }

        /// <summary>A column always has a style of its own, made when first asked for.</summary>
        public override CellStyle Style
        {
            // A column's Style is made on first read in this stub, so it is never null; in the
            // library, Style stays null until a style is assigned, and StyleNew is what creates
            // one.
            get { return base.Style ?? (base.Style = new CellStyle("")); }
            set { base.Style = value; }
        }
    }

    /// <summary>
    /// A node row of the outline. Node rows that follow a node with a deeper Level are its
    /// descendants; a row that is not a node ends the subtree of the node above it.
    /// </summary>
    public class Node
    {
        private readonly Row row;

        internal Node(Row row) { this.row = row; }

        public Row Row { get { return row; } }
        private C1FlexGrid Grid { get { return row.grid; } }
        public int Level { get { return row.level; } set { row.level = value; Grid?.Invalidate(); } }
        public object Key { get { return row.key; } set { row.key = value; } }

        /// <summary>A collapsed node hides the rows of its subtree.</summary>
        public bool Collapsed
        {
            get { return row.collapsed; }
            set { row.collapsed = value; Grid?.ShowSubtree(row.index); }
        }

        public bool Expanded { get { return !Collapsed; } set { Collapsed = !value; } }

        public int Children
        {
            get
            {
                int n = 0;
                for (int c = Grid.FirstChild(row.index); c >= 0; c = Grid.NextSibling(c)) n++;
                return n;
            }
        }

        public Node GetNode(NodeTypeEnum type)
        {
            int i = Grid.Relative(row.index, type);
            return i < 0 ? null : Grid.Rows[i].Node;
        }

        /// <summary>Inserts a node row at <paramref name="position"/> relative to this one, with <paramref name="data"/> in the tree column.</summary>
        public Node AddNode(NodeTypeEnum position, object data)
        {
            C1FlexGrid g = Grid;
            int at, level = row.level;
            switch (position)
            {
                case NodeTypeEnum.FirstChild: at = row.index + 1; level++; break;
                case NodeTypeEnum.LastChild: at = g.SubtreeEnd(row.index) + 1; level++; break;
                case NodeTypeEnum.NextSibling: at = g.SubtreeEnd(row.index) + 1; break;
                case NodeTypeEnum.LastSibling: at = g.SubtreeEnd(g.Relative(row.index, NodeTypeEnum.LastSibling)) + 1; break;
                case NodeTypeEnum.PreviousSibling: at = row.index; break;
                case NodeTypeEnum.FirstSibling: at = g.Relative(row.index, NodeTypeEnum.FirstSibling); break;
                default: throw new ArgumentException("A node can't be added as " + position + ".");
            }
            Row added = g.Rows.Insert(at);
            added.level = level;
            added.IsNode = true;
            if (data != null) g.SetData(at, Math.Max(g.Tree.Column, g.Cols.Fixed), data);
            int parent = g.Relative(at, NodeTypeEnum.Parent);
            if (parent >= 0) g.ShowSubtree(parent);
            return added.Node;
        }

        /// <summary>Moves the node with its subtree past its previous or next sibling; false if there is none.</summary>
        public bool Move(NodeMoveEnum move)
        {
            // Only MoveUp and MoveDown are handled, as past the previous or next sibling; the
            // library's NodeMoveEnum also has moves such as MoveIn, MoveOut, MoveFirst, MoveLast
            // and ChangeParent.
            C1FlexGrid g = Grid;
            int other = g.Relative(row.index, move == NodeMoveEnum.MoveUp ? NodeTypeEnum.PreviousSibling : NodeTypeEnum.NextSibling);
            if (other < 0) return false;
            int top = Math.Min(row.index, other), second = Math.Max(row.index, other);
            g.Rows.MoveBlock(second, g.SubtreeEnd(second) - second + 1, top);
            return true;
        }

        public void RemoveNode()
        {
            Grid.Rows.RemoveRange(row.index, Grid.SubtreeEnd(row.index) - row.index + 1);
        }

        /// <summary>The rows of the node and its subtree, across all columns.</summary>
        public CellRange GetCellRange()
        {
            return Grid.GetCellRange(row.index, 0, Grid.SubtreeEnd(row.index), Grid.Cols.Count - 1);
        }
    }

    public class GridTree
    {
        private readonly C1FlexGrid grid;
        private int column = -1;

        internal GridTree(C1FlexGrid grid) { this.grid = grid; }

        /// <summary>The column that shows the outline; -1 shows none.</summary>
        public int Column { get { return column; } set { column = value; grid.Invalidate(); } }
        public TreeStyleFlags Style { get; set; } = TreeStyleFlags.Complete;
        public DashStyle LineStyle { get; set; } = DashStyle.Dot;
        public Image NodeImageCollapsed { get; set; }
        public Image NodeImageExpanded { get; set; }
    }

    /// <summary>Rows or columns in index order; fixed ones come first, in the same index space as the others.</summary>
    public abstract class RowColCollection : IEnumerable
    {
        internal readonly C1FlexGrid grid;
        internal readonly List<RowCol> items = new List<RowCol>();
        private int fixedCount = 1;

        internal RowColCollection(C1FlexGrid grid) { this.grid = grid; }

        internal abstract RowCol Create();

        public int Count
        {
            get { return items.Count; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException(nameof(value));
                if (value > items.Count) InsertRange(items.Count, value - items.Count);
                else if (value < items.Count) RemoveRange(value, items.Count - value);
            }
        }

        public int Fixed
        {
            get { return fixedCount; }
            set { fixedCount = value; if (Count < value) Count = value; grid.LayoutChanged(); }
        }

        public int Frozen { get; set; }
        public int DefaultSize { get; set; } = -1;
        public int MinSize { get; set; }

        public void InsertRange(int index, int count)
        {
            grid.Changing(this);
            for (int i = 0; i < count; i++)
            {
                RowCol item = Create();
                item.grid = grid;
                items.Insert(index + i, item);
            }
            grid.Changed(this);
        }

        public void RemoveRange(int index, int count)
        {
            grid.Changing(this);
            for (int i = index; i < index + count; i++) items[i].index = -1;
            items.RemoveRange(index, count);
            grid.Changed(this);
        }

        public void Remove(int index) { RemoveRange(index, 1); }

        /// <summary>Moves one item so that it ends up at <paramref name="indexNew"/>.</summary>
        public void Move(int indexOld, int indexNew) { MoveBlock(indexOld, 1, indexNew); }

        internal void MoveBlock(int index, int count, int indexNew)
        {
            grid.Changing(this);
            List<RowCol> block = items.GetRange(index, count);
            items.RemoveRange(index, count);
            items.InsertRange(indexNew, block);
            grid.Changed(this);
        }

        internal void Renumber()
        {
            for (int i = 0; i < items.Count; i++) items[i].index = i;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class RowCollection : RowColCollection
    {
        internal RowCollection(C1FlexGrid grid) : base(grid) { }

        internal override RowCol Create() { return new Row(); }

        public Row this[int index] { get { return (Row)items[index]; } }

        public Row Add() { return Insert(Count); }

        public Row Insert(int index)
        {
            InsertRange(index, 1);
            grid.RowAdded(index);
            return this[index];
        }

        public void Remove(Row row) { Remove(row.Index); }
    }

    public class ColumnCollection : RowColCollection
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid) { }

        internal override RowCol Create() { return new Column(); }

        public Column this[int index] { get { return (Column)items[index]; } }

        /// <summary>The first column with that name, or null.</summary>
        public Column this[string name]
        {
            get
            {
                foreach (Column c in items) if (name != null && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) return c;
                return null;
            }
        }

        public bool Contains(string name) { return this[name] != null; }

        public Column Insert(int index)
        {
            InsertRange(index, 1);
            return this[index];
        }
    }
}
