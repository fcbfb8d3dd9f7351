/*
 * Captures a grid's layout, tree settings, styles and cell values into a serializable snapshot,
 * and can rebuild a grid from that snapshot. Building from a grid runs ReadFromGrid, which fills
 * one ColumnData per column, one RowData per row, a row-by-column value array and the grid-level
 * settings, and records styles as strings last. WriteToGrid replays them, sizing the grid before
 * it touches indexed rows and columns. The snapshot becomes bytes through BinaryFormatter, as a
 * stream or a Base64 string, and DeserializeObject reads bytes back through C1DataBinder, which
 * limits the types it may create. Alongside sit two empty serializable classes and STRowData, a
 * pair of strings with a Clone method.
 */
using C1.Win.C1FlexGrid;
using System.Drawing.Drawing2D;

namespace WelmeDex
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// 可序列化、保存定额界面的数据类
    /// </summary>
    [Serializable()]
    public class C1Data
    {
        /// <summary>
        /// ReadFromGrid overwrites this default with "1.01". WriteToGrid treats "1.0" or an empty
        /// string as having no stored fixed counts and no row visibility, and applies the stored
        /// values for any other string.
        /// </summary>
        private string version = "1.00";

        private int FrozenCol;
        private TreeStyleFlags TreeStyle;
        private DashStyle TreeLineStyle;
        private AllowResizingEnum AllowResizeing;
        private int TreeColumn;
        private ColumnData[] columns;
        private RowData[] rows;
        /// <summary>
        /// Indexed [row, column] and covers fixed rows and columns too, holding whatever GetData
        /// returned; every value must itself be serializable, or BinaryFormatter throws a
        /// SerializationException when the snapshot is saved.
        /// </summary>
        private object[,] griddata;
        /// <summary>
        /// The whole grid style collection as one string; WriteStyleToGrid parses it before
        /// resolving per-column and per-row "Name=" references, so those names exist by then.
        /// </summary>
        private string StylesString;
        private int FixedRows;
        private int FixedCols;
        private object[,] m_BakArr1 = null;
        private object[] m_BakArr2 = null;
        /// <summary>
        /// Filled from the grid when read, but WriteToGrid always sets OwnerDraw rather than
        /// restoring this value.
        /// </summary>
        private DrawModeEnum m_DrawMode = DrawModeEnum.OwnerDraw;
        public DrawModeEnum DrawMode
        {
            get{return m_DrawMode;}
            set{m_DrawMode = value;}
        }
        public object[,] BakArr1
        {
            get{return m_BakArr1;}
            set{m_BakArr1 = value;}
        }
        public object[] BakArr2
        {
            get{return m_BakArr2;}
            set{m_BakArr2 = value;}
        }
        /// <summary>
        /// Leaves columns and rows null, so Write on an instance built this way throws until the
        /// fields are filled by deserialization.
        /// </summary>
        public C1Data()
        {
            FixedRows = 1;
            FixedCols = 1;
        }

        public C1Data(CGridBase grid)
        {
            ReadFromGrid(grid);
        }

        public void Write(CGridBase grid, bool HaveStyle)
        {
            WriteToGrid(grid, HaveStyle);
        }

        /// <summary>
        /// BinaryFormatter leaves the stream positioned at its end, so a reader must set Position
        /// to 0 first, as DeserializeObject does.
        /// </summary>
        public MemoryStream ToStream()
        {
            return SerializeObject(this);
        }

        /// <summary>
        /// Base64 lets the binary snapshot travel as text; decoding it with
        /// Convert.FromBase64String gives back the same bytes.
        /// </summary>
        public string WriteToString()
        {
            MemoryStream stm = SerializeObject(this);
            byte[] bytes = stm.ToArray();
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Returns null for no style, "Name=" plus the name when the grid's collection holds a
        /// style of that name, and otherwise the full style definition, so shared named styles are
        /// stored by reference only.
        /// </summary>
        private string GetStyleString(CellStyle cs, CGridBase grid)
        {
            string strName = null;
            if(cs == null)
            {
                strName = null;
            }
            else if(grid.Styles.Contains(cs.Name))
            {
                strName = "Name=" + cs.Name;
            }
            else
            {
                strName = cs.BuildString();
            }
            return strName;
        }

        /// <summary>
        /// Loops start at 1, so column 0 and row 0 get no style strings. The columns and rows
        /// arrays must already hold at least as many entries as the grid, which ReadFromGrid
        /// ensures by calling this last.
        /// </summary>
        public void ReadStyleFromGrid(CGridBase grid)
        {
            StylesString = grid.Styles.BuildString(true);
            for(int lp=1;lp<grid.Cols.Count;lp++)
            {
                columns[lp].StyleString = this.GetStyleString(grid.Cols[lp].Style, grid);
                columns[lp].StyleFixedString = this.GetStyleString(grid.Cols[lp].StyleFixed, grid);
            }            
            for(int lp=1;lp<grid.Rows.Count;lp++)
            {
                rows[lp].StyleString = this.GetStyleString(grid.Rows[lp].Style, grid);
            }
        }

        /// <summary>
        /// Reads structure, then data, then grid-level settings, then styles; each array is sized
        /// from the grid's current counts, so the snapshot mirrors exactly the grid's size at that
        /// moment.
        /// </summary>
        private bool ReadFromGrid(CGridBase grid)
        {
            version = "1.01";

            columns = new ColumnData[grid.Cols.Count];
            FrozenCol = grid.Cols.Frozen;

            FixedCols = grid.Cols.Fixed;
            FixedRows = grid.Rows.Fixed;

            //  列属性
            for(int lp=0;lp<grid.Cols.Count;lp++)
            {
                columns[lp] = new ColumnData();
                columns[lp].Index = lp;
                // A grid object used as the name would become null here; any other name is stored
                // through its ToString.
                columns[lp].Key = GetSeriableObject(grid.Cols[lp].Name).ToString();
                columns[lp].Width = grid.Cols[lp].Width;
                columns[lp].Visible = grid.Cols[lp].Visible;
                columns[lp].TextAlign = grid.Cols[lp].TextAlign;
                columns[lp].TextAlignFixed = grid.Cols[lp].TextAlignFixed;
                columns[lp].ImageAlign = grid.Cols[lp].ImageAlign;
                columns[lp].ImageAlignFixed = grid.Cols[lp].ImageAlignFixed;
                columns[lp].ImageAndText = grid.Cols[lp].ImageAndText;
                columns[lp].Format = grid.Cols[lp].Format;
                columns[lp].type = grid.Cols[lp].DataType;                
                columns[lp].AllowEditing = grid.Cols[lp].AllowEditing;
                columns[lp].AllowResizing = grid.Cols[lp].AllowResizing;
                columns[lp].AllowSorting = grid.Cols[lp].AllowSorting;
                // UserData is kept as the object itself, except a grid reference, which
                // GetSeriableObject replaces with null so serialization does not pull in a whole
                // grid.
                columns[lp].UserData = GetSeriableObject(grid.Cols[lp].UserData);
            }

            //  行属性
            rows = new RowData[grid.Rows.Count];
            for(int lp=0;lp<grid.Rows.Count;lp++)
            {
                rows[lp] = new RowData();
                rows[lp].Index = lp;
                rows[lp].IsNode = grid.Rows[lp].IsNode;
                rows[lp].AllowEditing = grid.Rows[lp].AllowEditing;
                rows[lp].TextAlign = grid.Rows[lp].TextAlign;
                rows[lp].TextAlignFixed = grid.Rows[lp].TextAlignFixed;
                rows[lp].ImageAlign = grid.Rows[lp].ImageAlign;
                rows[lp].ImageAlignFixed = grid.Rows[lp].ImageAlignFixed;
                rows[lp].ImageAndText = grid.Rows[lp].ImageAndText;
                rows[lp].AllowEditing = grid.Rows[lp].AllowEditing;
                rows[lp].AllowResizing = grid.Rows[lp].AllowResizing;
                rows[lp].Visible = grid.Rows[lp].Visible;
                rows[lp].Height = grid.Rows[lp].Height;
                rows[lp].type = grid.Rows[lp].DataType;
                rows[lp].UserData = GetSeriableObject(grid.Rows[lp].UserData);
                // Key, Level and Collapsed are read only for tree node rows; other rows keep null,
                // 0 and false.
                if(grid.Rows[lp].IsNode)
                {
                    rows[lp].Key = GetSeriableObject(grid.Rows[lp].Node.Key);
                    rows[lp].Level = grid.Rows[lp].Node.Level;
                    rows[lp].Collapsed = grid.Rows[lp].Node.Collapsed;
                }
            }

            //  数据
            griddata = new object[grid.Rows.Count,grid.Cols.Count];
            for(int i=0;i<grid.Rows.Count;i++)
            {
                for(int j=0;j<grid.Cols.Count;j++)
                {
                    griddata[i,j] = grid.GetData(i, j);
                }
            }

            //  设置C1FlexGrid的主要属性

            this.DrawMode  = grid.DrawMode;
            this.AllowResizeing   =  grid.AllowResizing;
            this.TreeColumn  =  grid.Tree.Column;
            this.TreeStyle  =  grid.Tree.Style;
            this.TreeLineStyle  =  grid.Tree.LineStyle;
            this.TreeColumn  =  grid.Tree.Column;

            ReadStyleFromGrid(grid);
            return true;
        }
        /// <summary>
        /// Returns null for any CGridBase instance and the object unchanged otherwise, including
        /// null.
        /// </summary>
        public object GetSeriableObject(object obj)
        {
            if( obj is CGridBase )  return null;
            else return obj;
        }
        /// <summary>
        /// Reverses GetStyleString: null stays null; a string of at least five characters starting
        /// with "Name" is treated as "Name=" plus a name, so "Name=Total" looks up the style
        /// "Total"; anything else becomes a new unnamed style parsed from the string.
        /// </summary>
        private CellStyle GetStringStyle(string strStyle, CGridBase grid)
        {
            CellStyle style;
            if(strStyle == null)
            {
                style = null;
            }
            else if(strStyle.Length >= 5 && strStyle.Substring(0,4)=="Name")
            {
                string strName2 = strStyle.Substring(5);
                style = grid.Styles[strName2];
            }
            else
            {
                // Each restored unnamed style adds a new entry to the grid's Styles collection.
                style = grid.Styles.Add(null);
                style.ParseString(strStyle);
            }
            return style;
        }
        /// <summary>
        /// The collection string is parsed first so that named lookups in GetStringStyle find their
        /// styles. Column loops stop at the stored column count and row loops at the grid's row
        /// count, which WriteToGrid has just set to the stored row count.
        /// </summary>
        private void WriteStyleToGrid(CGridBase grid)
        {
            grid.Styles.ParseString(StylesString);
            for(int lp=1;lp<columns.Length;lp++)
            {
                string strStyle = columns[lp].StyleString;
                string strStyleFixed = columns[lp].StyleFixedString;
                grid.Cols[lp].Style  = GetStringStyle(strStyle, grid);
                grid.Cols[lp].StyleFixed  = GetStringStyle(strStyleFixed, grid);
            }
            for(int lp=1;lp<grid.Rows.Count;lp++)
            {
                string strStyle = rows[lp].StyleString;
                grid.Rows[lp].Style = GetStringStyle(strStyle, grid);
            }
        }

        /// <summary>
        /// Column and row properties are restored from index 1 upward, so column 0 and row 0 keep
        /// the grid's own settings, while cell data is written for every cell, including index 0.
        /// Styles and node collapse states are applied only when HaveStyle is true.
        /// </summary>
        public bool WriteToGrid(CGridBase grid, bool HaveStyle)
        {
            //  设置C1FlexGrid的主要属性

            grid.Tree.Style = TreeStyle;
            grid.Tree.LineStyle = TreeLineStyle;
            grid.Tree.Column = TreeColumn;
            grid.AllowResizing = AllowResizeing;
            // Counts are set before any indexed access, so every index from the arrays exists in
            // the grid.
            grid.Cols.Count = columns.Length;
            grid.Rows.Count = rows.Length;

            if(version == "1.0" || version == "")//旧版兼容
            {}
            else
            {
                grid.Cols.Fixed = FixedCols;
                grid.Rows.Fixed = FixedRows;
            }

            //  列属性
            for(int lp=1;lp<columns.Length;lp++)
            {
                grid.Cols[lp].Name = columns[lp].Key;
                grid.Cols[lp].Width = columns[lp].Width;
                grid.Cols[lp].Visible = columns[lp].Visible;
                // Assigned once per column pass; with a single column the loop body never runs and
                // Frozen keeps the grid's value.
                grid.Cols.Frozen = FrozenCol;//    过去可能没有                
                grid.Cols[lp].DataType = columns[lp].type;
                grid.Cols[lp].TextAlign = columns[lp].TextAlign;
                grid.Cols[lp].TextAlignFixed = columns[lp].TextAlignFixed;                
                grid.Cols[lp].ImageAlignFixed = columns[lp].ImageAlignFixed;
                grid.Cols[lp].ImageAlign = columns[lp].ImageAlign;
                grid.Cols[lp].ImageAndText = columns[lp].ImageAndText;
                grid.Cols[lp].UserData = columns[lp].UserData;
                grid.Cols[lp].Format = columns[lp].Format;
                grid.Cols[lp].AllowEditing = columns[lp].AllowEditing;
                grid.Cols[lp].AllowResizing = columns[lp].AllowResizing;
                grid.Cols[lp].AllowSorting = columns[lp].AllowSorting;
            }
            //  行属性
            for(int lp=1;lp<grid.Rows.Count;lp++)
            {
                // IsNode is set before Node is read, because Node refers to the row's tree node
                // only once the row is a node.
                grid.Rows[lp].IsNode = rows[lp].IsNode;
                if(grid.Rows[lp].IsNode)
                {
                    grid.Rows[lp].Node.Key = rows[lp].Key;
                    grid.Rows[lp].Node.Level = rows[lp].Level;
                }
                grid.Rows[lp].AllowEditing = rows[lp].AllowEditing;
                grid.Rows[lp].AllowResizing = rows[lp].AllowResizing;
                grid.Rows[lp].TextAlign = rows[lp].TextAlign;
                grid.Rows[lp].TextAlignFixed = rows[lp].TextAlignFixed;
                grid.Rows[lp].DataType = rows[lp].type;
                grid.Rows[lp].ImageAlignFixed = rows[lp].ImageAlignFixed;
                grid.Rows[lp].ImageAlign = rows[lp].ImageAlign;
                grid.Rows[lp].ImageAndText = rows[lp].ImageAndText;
                grid.Rows[lp].UserData = rows[lp].UserData;

                // With a version of "1.0" or empty, every restored row is made visible instead of
                // using the stored flag.
                if(version == "1.0"|| version == "")//旧版兼容
                {
                    grid.Rows[lp].Visible= true;
                }
                else
                {
                    grid.Rows[lp].Visible = rows[lp].Visible;
                }
            }

            //  样式部分的处理
            if(HaveStyle)
            {
                WriteStyleToGrid(grid);

                for(int lp=1;lp<grid.Rows.Count;lp++)
                {
                    if(grid.Rows[lp].IsNode)
                    {
                        // Collapse states are applied after styles and before data, and only for
                        // rows that the row loop above made into nodes.
                        grid.Rows[lp].Node.Collapsed = rows[lp].Collapsed;
                    }
                }
            }

            //  数据
            for(int i=0;i<grid.Rows.Count;i++)
            {
                for(int j=0;j<grid.Cols.Count;j++)
                {
                    // Data goes in after structure and styles, so values land in cells whose data
                    // types and formats are already restored.
                    grid.SetData(i, j, griddata[i,j]);
                }
            }
            // Forced to OwnerDraw whatever DrawMode was captured.
            grid.DrawMode = DrawModeEnum.OwnerDraw;
            
            return true;
        }
        /// <summary>
        /// Serializes the whole object graph reachable from obj; the caller receives the stream
        /// without it being rewound.
        /// </summary>
        private MemoryStream SerializeObject(object obj)
        {
            IFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            binaryFormatter.Serialize(stream, obj);
            return stream;
        }

        /// <summary>
        /// Rewinds the stream to 0 so a stream returned by SerializeObject can be passed in
        /// directly; the binder throws for any type it does not allow.
        /// </summary>
        private object DeserializeObject(MemoryStream stream)
        {
            IFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new C1DataBinder();
            stream.Position = 0;
            return binaryFormatter.Deserialize(stream);
        }
    }


    /// <summary>
    /// One grid row's settings; Key, Level and Collapsed matter only when IsNode is true.
    /// </summary>
    [Serializable()]
    public class RowData
    {
        public bool Visible = true;
        public RowData()
        {
            Visible = true;
        }

        public int Index;
        public bool IsNode;
        public int Level;
        public object Key;
        public int Height;
        public bool Collapsed;
        public Type type;
        public TextAlignEnum TextAlign;
        public TextAlignEnum TextAlignFixed;
        public string  StyleString;
        public string  StyleFixedString;
        public bool AllowEditing;
        public bool AllowResizing;
        public ImageAlignEnum ImageAlign;
        public ImageAlignEnum ImageAlignFixed;
        public bool ImageAndText;
        public object UserData;
    }

    /// <summary>
    /// One grid column's settings; Key holds the column name and type the column data type.
    /// </summary>
    [Serializable()]
    public class ColumnData
    {
        public int Index;
        public string Key;
        public int Width;
        public bool Visible;
        public TextAlignEnum TextAlign;
        public TextAlignEnum TextAlignFixed;
        public Type type;
        public String Format;
        public ImageAlignEnum ImageAlign;
        public ImageAlignEnum ImageAlignFixed;
        public bool ImageAndText;
        public bool AllowEditing;
        public bool AllowResizing;
        public bool AllowSorting;
        public string  StyleString;
        public string  StyleFixedString;
        public object UserData;
    }
    /// <summary>
    /// Lets only the snapshot's own classes and plain cell values out of a stored grid; any other
    /// type in the bytes is refused before it is made.
    /// </summary>
    internal class C1DataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the type from the names stored in the stream; a name that cannot be
            // resolved gives null and falls through to the exception.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && (type.Assembly == typeof(C1Data).Assembly || type.IsEnum || type.IsPrimitive
                || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DBNull)
                || type.FullName == "System.UnitySerializationHolder"))
            {
                return type;
            }
            throw new SerializationException("Type not allowed in grid data: " + typeName);
        }
    }

    /// <summary>
    /// Empty serializable classes with no members.
    /// </summary>
    [Serializable()]
    public class ColFormatItem
    {

    }
    [Serializable()]
    public class RowAttachedItem
    {

    }
    /// <summary>
    /// 用于定位库的RowData
    /// </summary>
    [Serializable()]
    public class STRowData
    {
        public STRowData()
        { }
        public STRowData(string Gznr, string RCJtype)
        {
            gznr = Gznr;
            rcjType = RCJtype;
        }
        /// <summary>
        /// Both fields start as empty strings, so they are null only when null is assigned.
        /// </summary>
        private string gznr = "";
        private string rcjType = "";
        public string GZNR
        {
            get{ return gznr;}
            set{ gznr = value;}
        }
        public string RCJType
        {
            get{ return rcjType;}
            set{ rcjType = value;}
        }
        /// <summary>
        /// Copies both strings into a new instance; strings are immutable, so the copy and the
        /// original cannot affect each other.
        /// </summary>
        public STRowData Clone()
        {
            STRowData tmpRowData = new STRowData();
            tmpRowData.gznr = gznr;
            tmpRowData.rcjType = rcjType;

            return tmpRowData;
        }
    }
}
