// Stand-in for the grid library's cell styles and cell ranges; styles are written as text in the stand-in's own format.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Colours and word wrap of cells. As text a style is "Key:Value;" pairs, for example
    /// "BackColor:Control;ForeColor:255, 0, 0;WordWrap:True;"; an empty colour is not written.
    /// </summary>
    public class CellStyle
    {
        private static readonly ColorConverter colors = new ColorConverter();

        internal CellStyle(string name) { Name = name ?? ""; }

        public string Name { get; set; }
        /// <summary>
        /// Only back colour, fore colour and word wrap are kept; the library's CellStyle also has
        /// elements such as Font, TextAlign and Border, which this stub neither stores nor writes
        /// in BuildString.
        /// </summary>
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public bool WordWrap { get; set; }

        internal bool IsEmpty { get { return BackColor.IsEmpty && ForeColor.IsEmpty && !WordWrap; } }

        internal void CopyFrom(CellStyle other)
        {
            BackColor = other.BackColor;
            ForeColor = other.ForeColor;
            WordWrap = other.WordWrap;
        }

        public string BuildString()
        {
            var sb = new StringBuilder();
            if (!BackColor.IsEmpty) sb.Append("BackColor:").Append(colors.ConvertToInvariantString(BackColor)).Append(';');
            if (!ForeColor.IsEmpty) sb.Append("ForeColor:").Append(colors.ConvertToInvariantString(ForeColor)).Append(';');
            if (WordWrap) sb.Append("WordWrap:True;");
            return sb.ToString();
        }

        /// <summary>Reads the pairs of <see cref="BuildString"/>; false if one of them can't be read.</summary>
        public bool ParseString(string s)
        {
            bool ok = true;
            foreach (string pair in (s ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = pair.IndexOf(':');
                string key = colon < 0 ? pair.Trim() : pair.Substring(0, colon).Trim();
                string value = colon < 0 ? "" : pair.Substring(colon + 1).Trim();
                try
                {
                    switch (key)
                    {
                        case "BackColor": BackColor = (Color)colors.ConvertFromInvariantString(value); break;
                        case "ForeColor": ForeColor = (Color)colors.ConvertFromInvariantString(value); break;
                        case "WordWrap": WordWrap = bool.Parse(value); break;
                        default: ok = false; break;
                    }
                }
                catch (Exception) { ok = false; }
            }
            return ok;
        }
    }

    /// <summary>
    /// The grid's named styles. As text the collection is "Name{style}" entries separated by tabs,
    /// each style in the format of <see cref="CellStyle.BuildString"/>.
    /// </summary>
    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();
        private readonly List<string> order = new List<string>();

        internal CellStyleCollection()
        {
            // The stub makes just these seven built-in styles. The library also has others, such
            // as Alternate, Focus, Frozen and Subtotal1 to Subtotal5, for which this[string] gives
            // null here.
            Add("Normal").ParseString("BackColor:Window;ForeColor:WindowText;");
            Add("Fixed").ParseString("BackColor:Control;ForeColor:ControlText;");
            Add("Highlight").ParseString("BackColor:Highlight;ForeColor:HighlightText;");
            Add("Editor");
            Add("EmptyArea").ParseString("BackColor:AppWorkspace;");
            Add("Subtotal0");
            Add("GrandTotal").ParseString("BackColor:ControlLight;");
        }

        public CellStyle this[string name]
        {
            get { CellStyle s; return name != null && styles.TryGetValue(name, out s) ? s : null; }
        }

        public CellStyle this[CellStyleEnum style] { get { return this[style.ToString()]; } }
        public CellStyle EmptyArea { get { return this["EmptyArea"]; } }
        public CellStyle Editor { get { return this["Editor"]; } }
        internal CellStyle Normal { get { return this["Normal"]; } }
        internal CellStyle Fixed { get { return this["Fixed"]; } }
        internal CellStyle Highlight { get { return this["Highlight"]; } }

        public bool Contains(string name) { return name != null && styles.ContainsKey(name); }

        /// <summary>Gives the style of that name, made if missing; a null or empty name gives a new style outside the collection.</summary>
        public CellStyle Add(string name)
        {
            if (string.IsNullOrEmpty(name)) return new CellStyle("");
            CellStyle s = this[name];
            if (s == null)
            {
                styles[name] = s = new CellStyle(name);
                order.Add(name);
            }
            return s;
        }

        public CellStyle Add(string name, CellStyle basedOn)
        {
            CellStyle s = Add(name);
            if (basedOn != null) s.CopyFrom(basedOn);
            return s;
        }

        public string BuildString(bool includeEmpty)
        {
            var parts = new List<string>();
            foreach (string name in order)
                if (includeEmpty || !styles[name].IsEmpty) parts.Add(name + "{" + styles[name].BuildString() + "}");
            return string.Join("\t", parts.ToArray());
        }

        public bool ParseString(string s)
        {
            bool ok = true;
            foreach (string entry in (s ?? "").Split(new[] { '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int open = entry.IndexOf('{'), close = entry.LastIndexOf('}');
                if (open <= 0 || close < open) { ok = false; continue; }
                ok &= Add(entry.Substring(0, open).Trim()).ParseString(entry.Substring(open + 1, close - open - 1));
            }
            return ok;
        }
    }

    /// <summary>A block of cells; the default value belongs to no grid and is not valid.</summary>
    public struct CellRange
    {
        private readonly C1FlexGrid grid;
        public int r1, c1, r2, c2;

        internal CellRange(C1FlexGrid grid, int r1, int c1, int r2, int c2)
        {
            this.grid = grid;
            this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2;
        }

        public int TopRow { get { return Math.Min(r1, r2); } }
        public int BottomRow { get { return Math.Max(r1, r2); } }
        internal int LeftCol { get { return Math.Min(c1, c2); } }
        internal int RightCol { get { return Math.Max(c1, c2); } }

        public bool IsValid
        {
            get { return grid != null && TopRow >= 0 && LeftCol >= 0 && BottomRow < grid.Rows.Count && RightCol < grid.Cols.Count; }
        }

        public bool ContainsRow(int row) { return row >= TopRow && row <= BottomRow; }

        /// <summary>The cells' values as text: columns separated by tabs, rows by new lines; setting writes them back from the top left cell.</summary>
        public string Clip
        {
            get
            {
                var sb = new StringBuilder();
                for (int r = TopRow; r <= BottomRow; r++)
                {
                    if (r > TopRow) sb.Append('\n');
                    for (int c = LeftCol; c <= RightCol; c++)
                    {
                        if (c > LeftCol) sb.Append('\t');
                        sb.Append(Convert.ToString(grid.GetData(r, c)));
                    }
                }
                return sb.ToString();
            }
            set
            {
                string[] lines = (value ?? "").Split('\n');
                for (int i = 0; i < lines.Length && TopRow + i < grid.Rows.Count; i++)
                {
                    string[] cells = lines[i].TrimEnd('\r').Split('\t');
                    for (int j = 0; j < cells.Length && LeftCol + j < grid.Cols.Count; j++)
                        grid.SetData(TopRow + i, LeftCol + j, cells[j] == "" ? null : cells[j]);
                }
            }
        }
    }
}
