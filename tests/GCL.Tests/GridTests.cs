/*
 * Tests CGridBase as an outline grid. The cases cover columns built from a definition table, row
 * levels, parent and subtree lookups, and copying and pasting a subtree. They also cover value
 * searches and a round trip through GridToString and LoadFromString. Tree builds the four-node
 * outline that most tests start from, with row 0 as the header.
 */
using System.Data;
using WelmeDex;
using Xunit;

namespace GCL.Tests
{
    public class GridTests
    {
        /// <summary>A grid whose row 1 is a root node with a son (2), a grandson (3) and a second son (4).</summary>
        private static CGridBase Tree()
        {
            var grid = new CGridBase();
            grid.Cols[0].Name = "Fixed";
            grid.Cols[1].Name = "Name";
            // Row 1 becomes a level-0 node, and each AddNewRow returns the new row's index. So son
            // is 2, the grandson lands at 3 under it, and the brother lands at 4 after son's
            // subtree.
            grid.SetRow2Node(1, 0);
            int son = grid.AddNewRow(1, enumNewRowPos.enumSonEndRow);
            grid.AddNewRow(son, enumNewRowPos.enumSonEndRow);
            grid.AddNewRow(son, enumNewRowPos.enumBrotherEndRow);
            for (int i = 1; i <= 4; i++) grid.SetData(i, "Name", "n" + i);
            return grid;
        }

        [Fact]
        public void ColumnsComeFromTheDefinitionTableInOrder()
        {
            var dt = new DataTable();
            foreach (string c in new[] { "OrdID", "FYType", "TitleName", "FieldName", "Width", "AlignmentH", "AlignmentV", "DataType", "Decimal", "WordWrap" })
                dt.Columns.Add(c, c == "OrdID" ? typeof(int) : typeof(string));
            dt.Columns.Add("Visible", typeof(bool));
            dt.Columns.Add("Editable", typeof(bool));
            dt.Rows.Add(2, "1", "名称", "MC", "120", "0", "1", "1", "0", "True", true, true);
            // OrdID 1 orders before OrdID 2, so RGF's column comes before MC's even though RGF's
            // row is second.
            dt.Rows.Add(1, "2", "人工合价", "RGF", "80", "2", "1", "0", "3", "False", true, false);

            var grid = new CGridBase();
            Assert.True(grid.InitGridWithDataTable(dt));

            // The count is column 0 plus three, because RGF brings an extra RGFDJ column before
            // itself, titled 人工单价 in header row 0.
            Assert.Equal(4, grid.Cols.Count);
            Assert.Equal(new[] { "RGFDJ", "RGF", "MC" }, new[] { grid.Cols[1].Name, grid.Cols[2].Name, grid.Cols[3].Name });
            Assert.Equal("人工单价", grid.GetData(0, 1));
            // For RGF, DataType "0" gives a double column, Decimal "3" gives the format N3, and
            // Editable false turns editing off.
            Assert.Equal(typeof(double), grid.Cols["RGF"].DataType);
            Assert.Equal("N3", grid.Cols["RGF"].Format);
            Assert.False(grid.Cols["RGF"].AllowEditing);
            Assert.True(grid.SetData(1, "RGF", "2.5"));
            Assert.Equal(2.5, grid.GetData(1, "RGF"));
        }

        [Fact]
        public void SonsAndBrothersBuildTheOutline()
        {
            CGridBase grid = Tree();

            Assert.Equal(new[] { 0, 1, 2, 1 }, new[] { grid.GetRowLevel(1), grid.GetRowLevel(2), grid.GetRowLevel(3), grid.GetRowLevel(4) });
            // GetSonEndRow gives the last row of a node's subtree: row 1's subtree runs to row 4
            // and row 2's to its grandson at row 3, while row 4 has no sons and gives -1.
            Assert.Equal(4, grid.GetSonEndRow(1));
            Assert.Equal(3, grid.GetSonEndRow(2));
            Assert.Equal(-1, grid.GetSonEndRow(4));
            Assert.Equal(1, grid.GetParentRow(4));
            Assert.Equal(2, grid.GetParentRow(3));
            // Row 5 is past the four tree rows and gives -1.
            Assert.Equal(-1, grid.GetParentRow(5));
        }

        [Fact]
        public void CopiedSubtreePastesAfterTheCurrentNodeAtItsLevel()
        {
            CGridBase grid = Tree();
            grid.Rows[2].UserData = new STRowData("a", "b");
            grid.Row = 2;
            // Copying row 2 also takes its son, row 3.
            Assert.True(grid.CopySelection());

            grid.Row = 4;
            int begin, end;
            // The rows are pasted after row 4, which has no sons, at row 4's level. Rows 5 and 6
            // therefore become a son of row 1 with its own son, and row 1's subtree now ends at 6.
            Assert.True(grid.PasteRows(out begin, out end));

            Assert.Equal(5, begin);
            Assert.Equal(6, end);
            Assert.Equal(new[] { "n2", "n3" }, new[] { grid.GetDataString(5, "Name"), grid.GetDataString(6, "Name") });
            Assert.Equal(1, grid.GetParentRow(5));
            Assert.Equal(5, grid.GetParentRow(6));
            Assert.Equal("a", ((STRowData)grid.Rows[5].UserData).GZNR);
            // The pasted row holds its own STRowData with the same values, not the copied row's
            // instance.
            Assert.NotSame(grid.Rows[2].UserData, grid.Rows[5].UserData);
            Assert.Equal(6, grid.GetSonEndRow(1));
        }

        [Fact]
        public void FindRowByColValueByNameAndIndex()
        {
            CGridBase grid = Tree();

            Assert.Equal(3, grid.FindRowByColValue("Name", "n3").Index);
            Assert.Null(grid.FindRowByColValue("Name", "none"));
            // Searching by column index returns the row number, while searching by name returns a
            // row object or null; FindRowByColValue1 gives -1 for an unknown column.
            Assert.Equal(4, grid.FindRowByColValue(1, "n4"));
            Assert.Equal(-1, grid.FindRowByColValue1("Missing", "n4"));
        }

        [Fact]
        public void GridStringLoadsBackIntoAnotherGrid()
        {
            CGridBase grid = Tree();
            grid.Cols.Count = 3;
            grid.Cols[2].Name = "Qty";
            grid.Cols[2].DataType = typeof(double);
            grid.SetData(3, "Qty", 1.5);
            grid.Rows[2].Node.Collapsed = true;
            grid.Rows.Count = 5;

            var copy = new CGridBase();
            copy.LoadFromString(grid.GridToString());

            Assert.Equal(5, copy.Rows.Count);
            Assert.Equal(grid.Cols.Count, copy.Cols.Count);
            Assert.Equal("n4", copy.GetDataString(4, "Name"));
            Assert.Equal(1.5, copy.GetData(3, "Qty"));
            Assert.Equal(1, copy.GetParentRow(4));
            Assert.True(copy.Rows[2].Node.Collapsed);
            // Row 3 sits under the collapsed row 2, so it loads hidden.
            Assert.False(copy.Rows[3].Visible);
        }
    }
}
