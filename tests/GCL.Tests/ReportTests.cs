/*
 * Checks that amounts saved to a project's Access file come back correctly, both through the
 * report page and through the report SQL. Each test builds a GCLDataSet by hand from floors,
 * drawings, components, private properties, amounts and bill/norm links, and saves it into a
 * temporary project folder. Report tests then set ProjectManage's static paths, show a Reports
 * control on a form, select report nodes in its trees and read the AxCell grid. Query tests run
 * the report SQL through GetDataSetBySql instead. One test drives a full project page through
 * StoryFixture. Another calls a private filter on an instance whose constructor never ran.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CGCLDataService;
using CProjectManage;
using GCLControls;
using Xunit;

namespace GCL.Tests
{
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own random temporary
        /// root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "gcl" + Guid.NewGuid().ToString("N"));
        // The program joins project paths with "\" (ProList: ProjectWorkPath + "\\" + name).
        private string Folder { get { return root + "\\proj"; } }

        /// <summary>
        /// Creates the proj folder that Folder names, with a zero-byte LANTALIN.mdb in it, the same
        /// file the StoryFixture test writes into its own project root.
        /// </summary>
        public ReportTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "proj"));
            File.WriteAllBytes(Path.Combine(root, "proj", "LANTALIN.mdb"), new byte[0]);
        }

        /// <summary>
        /// The recursive delete also removes the Access files that SaveToAccess wrote into proj.
        /// </summary>
        public void Dispose() { Directory.Delete(root, true); }

        [Fact]
        public void SummaryReportShowsTheSavedAmounts()
        {
            ProjectManage.ExePath = ProgramFixture.GclDir;   // the templates ship in GCL\report, next to GCL.exe
            // The header asserted below shows only the bare name: "样板工程.gcl" under root becomes
            // "工程名称：样板工程".
            ProjectManage.ProjectName = root + "\\样板工程.gcl";
            ProjectManage.ProjectNameWithPath = Folder;

            // two lengths and two counts (without unit, and with an empty one) of a pipe on a floor built twice; saved as ActiveStory.SaveToReport does
            GCLDataSet ds = new GCLDataSet();
            // The first value is null so the table generates the row's ID. The last value, 2, is
            // the floor's multiplier: the report shows lengths 1.5 + 2.25 = 3.75 as 7.5, and
            // counts 3 + 1 = 4 as 8.
            GCLDataSet.FloorRow floor = (GCLDataSet.FloorRow)ds.Floor.Rows.Add(null, "1层", 3000, 0, 2);
            GCLDataSet.PicInfoRow pic = (GCLDataSet.PicInfoRow)ds.PicInfo.Rows.Add(null, floor.ID, "图形-1", 1);
            GCLDataSet.UBaseDataRow comp = (GCLDataSet.UBaseDataRow)ds.UBaseData.Rows.Add(null, 1, null, "给水管-1", "A01001001");
            GCLDataSet.UCompPrivatePropertyRow pp = (GCLDataSet.UCompPrivatePropertyRow)ds.UCompPrivateProperty.Rows.Add(null, comp.ID, pic.ID);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", "m", null, null, 1.5);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", "m", null, null, 2.25);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "个数", null, null, null, 3.0);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "个数", "", null, null, 1.0);   // grouped with the count without unit
            // The rows are written to the project folder before the report opens, and the same
            // data set is also handed to the control below.
            ds.SaveToAccess(ProjectManage.ProjectNameWithPath);

            // the report page (GCLPorject.ShowPage) on a shown form, then a click on the summary report
            using (Form form = new Form())
            {
                // The control sits on a shown form before its data and tree are set, so its window
                // handles, including the hosted ActiveX cell's, already exist.
                Reports reports = new Reports();
                form.Controls.Add(reports);
                form.Show();
                reports.DataSet = ds;
                reports.InitTree();
                TreeView tree = (TreeView)ProgramFixture.Field(reports, "tree_Floors");
                // Nodes[string] looks a node up by its Name key. Assigning SelectedNode raises the
                // tree's selection events, and the grid is read straight after, with no other call
                // in between.
                tree.SelectedNode = tree.Nodes["工程量汇总表"];

                AxCELL50Lib.AxCell cell = reports.ReportCell;
                Assert.Equal("工程名称：样板工程", cell.GetCellString(1, 3, 0));
                // Seven rows in all: the header lines and two data rows, at rows 5 and 6.
                Assert.Equal(7, cell.GetRows(0));
                // Each data row becomes kind|spec|unit|amount, read from columns 2 to 5. The count
                // row's unit cell is empty because both its null and "" units fell into one group.
                string[] rows = Enumerable.Range(5, 2).Select(r => string.Join("|", Enumerable.Range(2, 4).Select(c => cell.GetCellString(c, r, 0)))).ToArray();
                // The rows are sorted ordinally before comparing, so the test does not depend on
                // the order in which the report writes its groups.
                Assert.Equal(new[] { "个数|DN100||8", "长度|DN100|m|7.5" }, rows.OrderBy(r => r, StringComparer.Ordinal));
                // Column 1 numbers the data rows from 1.
                Assert.Equal(new[] { "1", "2" }, new[] { cell.GetCellString(1, 5, 0), cell.GetCellString(1, 6, 0) });
            }
        }

        [Fact]
        public void FloorSummaryCountsOnlyTheDrawingsOfThatFloor()
        {
            ProjectManage.ExePath = ProgramFixture.GclDir;
            ProjectManage.ProjectName = root + "\\样板工程.gcl";
            ProjectManage.ProjectNameWithPath = Folder;

            // floor 1 has two drawings, floor 2 one; floor 2's ID is that of floor 1's second drawing
            GCLDataSet ds = new GCLDataSet();
            // Floor 1 has two drawings and floor 2 has one. Only floor 1's second drawing (2.0 m)
            // and floor 2's drawing (5.0 m) get amounts below.
            GCLDataSet.FloorRow floor1 = (GCLDataSet.FloorRow)ds.Floor.Rows.Add(null, "1层", 3000, 0, 1, 1);
            GCLDataSet.FloorRow floor2 = (GCLDataSet.FloorRow)ds.Floor.Rows.Add(null, "2层", 3000, 3000, 1, 2);
            ds.PicInfo.Rows.Add(null, floor1.ID, "图形-1", 1);
            GCLDataSet.PicInfoRow pic2 = (GCLDataSet.PicInfoRow)ds.PicInfo.Rows.Add(null, floor1.ID, "图形-2", 2);
            GCLDataSet.PicInfoRow pic3 = (GCLDataSet.PicInfoRow)ds.PicInfo.Rows.Add(null, floor2.ID, "图形-1", 1);
            // Both rows are the second of their own table, so their generated IDs match. A report
            // that took the selected floor ID as a drawing ID would therefore show 2 instead of 5.
            Assert.Equal(floor2.ID, pic2.ID);
            GCLDataSet.UBaseDataRow comp = (GCLDataSet.UBaseDataRow)ds.UBaseData.Rows.Add(null, 1, null, "给水管-1", "A01001001");
            foreach (GCLDataSet.PicInfoRow pic in new[] { pic2, pic3 })
            {
                GCLDataSet.UCompPrivatePropertyRow pp = (GCLDataSet.UCompPrivatePropertyRow)ds.UCompPrivateProperty.Rows.Add(null, comp.ID, pic.ID);
                ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", "m", null, null, pic == pic3 ? 5.0 : 2.0);
            }
            ds.SaveToAccess(ProjectManage.ProjectNameWithPath);

            // 楼层汇总工程量表, then 2层 in the detail tree, under both groupings
            using (Form form = new Form())
            {
                Reports reports = new Reports();
                form.Controls.Add(reports);
                form.Show();
                reports.DataSet = ds;
                reports.InitTree();
                TreeView tree = (TreeView)ProgramFixture.Field(reports, "tree_Floors");
                tree.SelectedNode = tree.Nodes["楼层汇总工程量表"];
                TreeView detail = (TreeView)ProgramFixture.Field(reports, "tree_Detail");
                // Detail nodes are keyed by the floor ID as a string. Expecting 5 proves that only
                // floor 2's drawing is summed.
                detail.SelectedNode = detail.Nodes[floor2.ID.ToString()];

                AxCELL50Lib.AxCell cell = reports.ReportCell;
                Assert.Equal("长度|DN100|m|5", string.Join("|", Enumerable.Range(2, 4).Select(c => cell.GetCellString(c, 5, 0))));
                ((DevComponents.DotNetBar.ComboBoxItem)ProgramFixture.Field(reports, "comb_Parame")).SelectedIndex = 1;
                // The second grouping adds the component name as a leading column, so five columns
                // are read instead of four.
                Assert.Equal("给水管-1|长度|DN100|m|5", string.Join("|", Enumerable.Range(2, 5).Select(c => cell.GetCellString(c, 5, 0))));
            }
        }

        [Fact]
        public void NormChosenForAComponentIsReportedInItsUnit()
        {
            using (StoryFixture f = new StoryFixture())
            {
                File.WriteAllBytes(f.Root + "\\LANTALIN.mdb", new byte[0]);   // copied from the template when the project loads
                WelmeDex.GGlobal.DEDbName = "北京市建设工程预算定额(2001)";      // the wizard's 定额库, shipped beside GCL.exe
                Environment.CurrentDirectory = f.Root;                           // as opening a drawing moves it
                // The supply component of template 3; Select returns matching rows, and [0] takes
                // the only one.
                GCLDataSet.UBaseDataRow supply = (GCLDataSet.UBaseDataRow)f.Data.UBaseData.Select("ID=" + f.Component(3))[0];
                // 套清单定额: 读取定额, the first section of 给排水工程, a double click on its first norm (8-1, 10m), 取消 closes the dialog
                ProgramFixture.Answer<PelteDor.Component.frmGCLDE>(d =>
                {
                    ProgramFixture.Click(d, "btn_ReadDE_Click");
                    TreeView tree = (TreeView)ProgramFixture.Field(d, "treeView_DE");
                    TreeNode section = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "给排水工程");
                    // The expand handler is called before the first child is selected, so the
                    // section has child nodes to choose from.
                    ProgramFixture.Call(d, "treeView_DE_BeforeExpand", tree, new TreeViewCancelEventArgs(section, false, TreeViewAction.Expand));
                    ProgramFixture.Call(d, "treeView_DE_AfterSelect", tree, new TreeViewEventArgs(section.Nodes[0]));
                    ListView list = (ListView)ProgramFixture.Field(d, "listView_Item");
                    // The double-click handler is called with the first norm as the focused item.
                    list.FocusedItem = list.Items[0];
                    ProgramFixture.Click(d, "listView_Item_DoubleClick");
                    ProgramFixture.Click(d, "btn_Cancel_Click");
                });
                ((PelteDor.Component.CComponent)ProgramFixture.Field(f.Story, "cComponent1")).SetGCLDE(supply);
                // The handler registered with Answer ran on the dialog that SetGCLDE opened,
                // before SetGCLDE returned.
                Assert.True(f.Form.Enabled);   // the modal dialog has ended, giving the window back
                // A 7000 long pipe of the supply component, which carries norm 8-1.
                f.Pipe(supply.ID, 0, 7000);
                ProgramFixture.Answer(DialogResult.OK);   // 计算完成！
                ProgramFixture.Click(f.Story, "btn_CalAll_Click");

                Reports reports = f.Project.Reports1;
                reports.DataSet = f.Data;
                ((DevComponents.DotNetBar.TabControl)ProgramFixture.Field(f.Project, "tabControl1")).SelectedTab = (DevComponents.DotNetBar.TabItem)ProgramFixture.Field(f.Project, "tab_Report");
                TreeView reportTree = (TreeView)ProgramFixture.Field(reports, "tree_Floors");
                AxCELL50Lib.AxCell cell = reports.ReportCell;
                reportTree.SelectedNode = reportTree.Nodes["定额工程量明细表"];
                // The 7000 long pipe gives 7 m, which is 0.7 in the norm's 10m unit. The detail
                // table puts the norm code in column 2.
                Assert.Equal("8-1|10m|0.7", string.Join("|", new[] { 2, 5, 6 }.Select(c => cell.GetCellString(c, 5, 0))));
                reportTree.SelectedNode = reportTree.Nodes["定额工程量汇总表"];
                // The summary table moves the norm code to column 3, while unit and amount stay in
                // columns 5 and 6.
                Assert.Equal("8-1|10m|0.7", string.Join("|", new[] { 3, 5, 6 }.Select(c => cell.GetCellString(c, 5, 0))));
            }
        }

        [Fact]
        public void SavedRowsComeBackThroughTheReportQueries()
        {
            GCLDataSet ds = new GCLDataSet();
            GCLDataSet.FloorRow floor = (GCLDataSet.FloorRow)ds.Floor.Rows.Add(null, "1层", 3000, 0, 2);
            GCLDataSet.PicInfoRow pic = (GCLDataSet.PicInfoRow)ds.PicInfo.Rows.Add(null, floor.ID, "图形-1", 1);
            GCLDataSet.UBaseDataRow comp = (GCLDataSet.UBaseDataRow)ds.UBaseData.Rows.Add(null, 1, null, "桥架-1", "A03002001");
            GCLDataSet.UCompPrivatePropertyRow pp = (GCLDataSet.UCompPrivatePropertyRow)ds.UCompPrivateProperty.Rows.Add(null, comp.ID, pic.ID);
            // Five lengths with units m, m, null, "" and m; the fifth (100.0) is deleted below.
            foreach (object[] a in new[] { new object[] { "m", 1.5 }, new object[] { "m", 2.0 }, new object[] { null, 4.0 }, new object[] { "", 1.0 }, new object[] { "m", 100.0 } })
                ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", a[0], null, null, a[1]);
            // A bill row of type 1. Its child norm on the next line is type 2, points to it
            // through its PID, and has an apostrophe in its description to exercise quoting.
            GCLDataSet.RelateInfoRow bill = (GCLDataSet.RelateInfoRow)ds.RelateInfo.Rows.Add(null, pp.ID, "010101", 1, null, null, 7, null, null, 3.0);
            ds.RelateInfo.Rows.Add(null, pp.ID, "010101", 2, null, bill.ID, 8, null, null, 1.5, null, null, "x'y");
            ds.AcceptChanges();
            // After AcceptChanges the row is Unchanged, so Delete marks it as Deleted instead of
            // removing it from the table.
            ds.UCompAmount.Rows[4].Delete();
            ds.SaveToAccess(Folder);
            // Saving twice must neither write the rows again nor bring back the deleted one.
            ds.SaveToAccess(Folder);

            // Reports.楼层汇总工程量表按图形1 runs the drawing's ID into the next "and"
            string sql = "SELECT Sum(UCompAmount.Result) AS amount FROM UCompAmount,UCompPrivateProperty where UCompAmount.PPID=UCompPrivateProperty.ID and UCompPrivateProperty.PicID=" + pic.ID + "and UCompAmount.PicID=" + pic.ID;
            // 1.5 + 2.0 + 4.0 + 1.0 = 8.5: the units null and "" are summed, and the deleted 100.0
            // is not.
            Assert.Equal(8.5, (double)ds.GetDataSetBySql(sql, Folder).Tables[0].Rows[0]["amount"]);

            // Reports.清单工程量明细表: the child norms of bill 010101
            string cyType = "010101";
            // Doubling apostrophes keeps the bill code a valid SQL string literal.
            sql = "Select * From (Select tmpRelateInfo.ItemID,tmpRelateInfo.Result,tmpRelateInfo.PPID,tmpRelateInfo.Desc,tmpRelateInfo.Property,-1 as Floor,tmpRelateInfo.Unit,tmpRelateInfo.ModalNo,tmpRelateInfo.picID "+
                         "From RelateInfo,(Select RelateInfo.ModalNo,RelateInfo.ItemID,RelateInfo.Result*Floor.Numb as Result,RelateInfo.PPID,RelateInfo.Desc,RelateInfo.Property,RelateInfo.PID,RelateInfo.Unit,RelateInfo.ModalNo,PicInfo.ID as picID "+
                         "From RelateInfo,UCompPrivateProperty,Floor,PicInfo Where RelateInfo.Type=2 And RelateInfo.PPID=UCompPrivateProperty.ID And UCompPrivateProperty.PicID=PicInfo.ID and PicInfo.FloorId=Floor.ID) as tmpRelateInfo Where RelateInfo.ID=tmpRelateInfo.PID And RelateInfo.ModalNo='" + cyType.Replace("'", "''") + "')  Order By ItemID";
            DataRow child = ds.GetDataSetBySql(sql, Folder).Tables[0].Rows.Cast<DataRow>().Single();
            // The child's 1.5 is multiplied by the floor's 2 to give 3.0, and the description
            // "x'y" comes back unchanged.
            Assert.Equal(new object[] { pic.ID, 3.0, "x'y" }, new object[] { (int)child["picID"], (double)child["Result"], child["Desc"] });
        }

        [Fact]
        public void NormQueryKeepsOnlyTheGivenDescriptions()
        {
            GCLDataSet.RelateNormDataTable norms = new GCLDataSet.RelateNormDataTable();
            foreach (string desc in new[] { "a'b", "c", "d" })
                norms.Rows.Add(null, null, null, null, null, null, null, desc);
            // Mono has no OleDb, so the constructor's adapters cannot be made; the filter needs none of them.
            DH_Query query = (DH_Query)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DH_Query));
            MethodInfo filter = typeof(DH_Query).GetMethod("RelateNormDataTableFilterRefs", BindingFlags.NonPublic | BindingFlags.Instance);

            // Only rows whose Desc appears in the list are kept; "d" is dropped and "a'b" survives
            // its apostrophe.
            GCLDataSet.RelateNormDataTable kept = (GCLDataSet.RelateNormDataTable)filter.Invoke(query, new object[] { norms, new[] { "a'b", "c" } });
            Assert.Equal(new[] { "a'b", "c" }, kept.Rows.Cast<GCLDataSet.RelateNormRow>().Select(r => r.Desc));
            // An empty list returns the very same table object, not a filtered copy.
            Assert.Same(norms, filter.Invoke(query, new object[] { norms, new string[0] }));
        }
    }
}
