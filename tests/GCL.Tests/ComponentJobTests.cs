/*
 * Exercises the component panel's jobs by calling its private handlers and fields through
 * ProgramFixture's reflection helpers, against a GCLDataSet read from the shipped DataSet.xml. The
 * constructor publishes that data set as CommonMethod.UserData and points ProjectManage.ExePath at
 * the program folder, so code that reads these statics sees the test's data. NewComponent and the
 * recursive tree helpers make and find components the way the tree's buttons do. Each modal dialog
 * is answered by an Answer call registered before the handler that opens it. Drawing tests build
 * pipes with ManualDrawEntity in a MiviTroBaseControl and assert on their TypeID and SysNo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CFigureBase;
using CGCLDataService;
using CProjectManage;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using PelteDor;
using PelteDor.Component;
using PelteDor.CompGroup;
using PelteDor.PropertyClass;
using PelteDor.Replace;
using PelteDor.Story;
using PelteDor.SystemNo;
using WelmeDex;
using Xunit;
using static GCL.Tests.ProgramFixture;

namespace GCL.Tests
{
    /// <summary>The component panel's jobs (components, groups, import/export, system numbers, batch replace) on the shipped module data; dialogs are answered from a timer as a user would.</summary>
    public class ComponentJobTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test edits its own fresh copy of
        /// the shipped data.
        /// </summary>
        private readonly GCLDataSet ds = new GCLDataSet();

        /// <summary>
        /// ExePath is set first because the data file's path is built from it; the data set is then
        /// made the program's global user data for code that reads CommonMethod.UserData.
        /// </summary>
        public ComponentJobTests()
        {
            ProjectManage.ExePath = ProgramFixture.GclDir;
            ds.ReadXml(Path.Combine(ProjectManage.ExePath, "DataSet.xml"));
            CommonMethod.UserData = ds;
        }

        /// <summary>
        /// Depth-first, parent before its children, so nodes are found however deeply templates are
        /// nested.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection c) { foreach (TreeNode n in c) { yield return n; foreach (TreeNode m in Nodes(n.Nodes)) yield return m; } }

        /// <summary>
        /// Select with no filter returns every row, which is then cast to the typed row class.
        /// </summary>
        private static IEnumerable<T> Rows<T>(DataTable t) { return t.Select().Cast<T>(); }

        /// <summary>
        /// First throws when no node has the text, and with duplicate texts returns the first one
        /// in depth-first order.
        /// </summary>
        private static TreeNode Node(TreeView tv, string text) { return Nodes(tv.Nodes).First(n => n.Text == text); }

        /// <summary>The panel as the program builds it (ActiveStory joins each tree to its property panel), on its 构件 tab.</summary>
        private GCLControls.ActiveStory Story(Form host)
        {
            // The host is shown and the data set assigned before the 构件 tab is chosen through
            // private fields.
            GCLControls.ActiveStory story = new GCLControls.ActiveStory { Dock = DockStyle.Fill };
            host.Controls.Add(story);
            host.Show();
            story.DataSet = ds;
            ((DevComponents.DotNetBar.TabControl)Field(story, "tabControl4")).SelectedTab = (DevComponents.DotNetBar.TabItem)Field(story, "tabItem8");
            return story;
        }

        /// <summary>A component of the template, made by the component tree's 新建 button.</summary>
        private GCLDataSet.UBaseDataRow NewComponent(CComponent comp, string template)
        {
            // 新建 adds under the selected tree node, so the template node is selected first.
            TreeView tv = (TreeView)Field(comp, "tvComp");
            tv.SelectedNode = Node(tv, template);
            Call(comp, "btnAdd_Click", null, EventArgs.Empty);
            // The row that the control records as current right after adding, which is the new
            // component.
            return comp.CurUcompRow;
        }

        [Fact]
        public void ComponentAddedEditedInTheGridRenamedAndDeleted()
        {
            using (Form host = new Form())
            {
                GCLControls.ActiveStory story = Story(host);
                CComponent comp = (CComponent)Field(story, "cComponent1");
                CCompPropertyGrid grid = (CCompPropertyGrid)Field(story, "cCompPropertyGrid1");
                // A second component of one template gets a "-1" suffix, since the first took the
                // bare template name.
                GCLDataSet.UBaseDataRow first = NewComponent(comp, "给水管"), row = NewComponent(comp, "给水管");
                Assert.Equal(new[] { "给水管", "给水管-1" }, new[] { first.Name, row.Name });
                // The new component copies the template's properties, so the two property counts
                // match.
                Assert.Equal(((GCLDataSet.CompTemplateRow)ds.CompTemplate.Select("ID=" + row.RefID)[0]).GetCompPropertyRows().Length, row.GetUCompPropertyRows().Length);

                PropertyGrid pg = (PropertyGrid)Field(grid, "propertyGrid");
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(pg.SelectedObject);
                props["ppSpec"].SetValue(pg.SelectedObject, "DN50");
                // The name typed into the grid's 名称 row: the grid sets it, then raises PropertyValueChanged for that row.
                props["ppName"].SetValue(pg.SelectedObject, "JSG1");
                // The handler reads the edited row from the Edited item, with "给水管-1" as the old
                // value; renaming must reach the data row and the tree node text.
                Call(grid, "propertyGrid_PropertyValueChanged", pg, new PropertyValueChangedEventArgs(new Edited(props["ppName"], "JSG1"), "给水管-1"));
                Assert.Equal("DN50", row.GetUCompPropertyRows().Single(p => p.Name == "ppSpec").Value);
                Assert.Equal("JSG1", row.Name);
                Assert.Equal("JSG1", comp.CurCompNode.Text);

                // The ID is kept before deletion, for the queries that check dependent rows
                // afterwards.
                int id = row.ID;
                // A norm row tied to the component, added so that deletion can be checked to
                // remove it too.
                GCLDataSet.RelateNormRow norm = ds.RelateNorm.NewRelateNormRow();   // a norm given in 套清单定额
                norm.CompID = id;
                ds.RelateNorm.Rows.Add(norm);
                // 删除 asks to confirm (deletes the component on every floor): OK.
                Answer(DialogResult.OK);
                Call(comp, "btnDel_Click", null, EventArgs.Empty);
                // The row has left its table rather than only being marked deleted.
                Assert.Equal(DataRowState.Detached, row.RowState);
                Assert.Empty(ds.UCompProperty.Select("CompID=" + id));
                Assert.Empty(ds.UCompExpression.Select("CompID=" + id));   // its output quantities and norms go with it
                Assert.Empty(ds.RelateNorm.Select("CompID=" + id));
                Assert.DoesNotContain(Nodes(((TreeView)Field(comp, "tvComp")).Nodes), n => n.Text == "JSG1");
            }
        }

        /// <summary>The grid's row of an edited property.</summary>
        private class Edited : GridItem
        {
            private readonly PropertyDescriptor d;
            private readonly object value;
            public Edited(PropertyDescriptor d, object value) { this.d = d; this.value = value; }
            public override GridItemCollection GridItems { get { return null; } }
            public override GridItemType GridItemType { get { return GridItemType.Property; } }
            public override string Label { get { return d.DisplayName; } }
            public override GridItem Parent { get { return null; } }
            public override PropertyDescriptor PropertyDescriptor { get { return d; } }
            public override object Value { get { return value; } }
            public override bool Select() { return false; }
        }

        [Fact]
        public void GroupMadeFromTemplateHoldsTheChosenComponents()
        {
            using (Form host = new Form())
            {
                // A top-level folder row (PID 0, Type 0); the group made from the template is
                // expected to be filed under it.
                GCLDataSet.UCompGroupRow folder = ds.UCompGroup.NewUCompGroupRow();
                ds.UCompGroup.Rows.Add(folder);
                folder.PID = 0; folder.Name = "电气"; folder.Type = 0; folder.Major = 2;
                GCLControls.ActiveStory story = Story(host);
                CComponent comp = (CComponent)Field(story, "cComponent1");
                comp.Major = enumMajor.强弱电;
                GCLDataSet.UBaseDataRow tray = NewComponent(comp, "电缆桥架"), cable = NewComponent(comp, "电力电缆");
                CCompGroup groups = (CCompGroup)Field(story, "cCompGroup1");
                groups.Major = enumMajor.强弱电;

                // 构件组模板: pick 桥架敷线, choose each row's component from its drop-down, OK.
                Answer<FrmGroupTemplate>(f =>
                {
                    ListView list = (ListView)Field(f, "list＿GroupItems");
                    // Focusing 桥架敷线 and raising the selection handler loads that template's rows
                    // into the items grid.
                    list.FocusedItem = list.Items.Cast<ListViewItem>().Single(i => i.Text == "桥架敷线");
                    Call(f, "list＿GroupItems_SelectedIndexChanged", list, EventArgs.Empty);
                    CGridBase items = (CGridBase)Field(f, "cGridBase_Items");
                    foreach (GCLDataSet.UBaseDataRow c in new[] { tray, cable })
                    {
                        // Row 0 is the header, so the tray goes in row 1 and the cable in row 2,
                        // both in column 3.
                        int r = c == tray ? 1 : 2;
                        items.Select(r, 3, r, 3, true);
                        // The cell is selected and clicked before the value is set, as a user
                        // opens the drop-down, and AfterEdit then commits the choice.
                        Call(f, "cGridBase_Items_MouseDown", items, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        items.SetData(r, 3, c.Name);
                        Call(f, "cGridBase_Items_AfterEdit", items, new RowColEventArgs(r, 3));
                    }
                    Call(f, "btnOK_Click", null, EventArgs.Empty);
                });
                Call(groups, "itemModal_Click", null, EventArgs.Empty);

                // Type 1 marks a group rather than a folder; exactly one must exist after the
                // template is applied.
                GCLDataSet.UCompGroupRow group = Rows<GCLDataSet.UCompGroupRow>(ds.UCompGroup).Single(g => g.Type == 1);
                Assert.Equal(new object[] { "桥架敷线", folder.ID }, new object[] { group.Name, group.PID });
                // The group's members keep the grid's row order: tray first, then cable.
                Assert.Equal(new[] { tray.ID, cable.ID }, Rows<GCLDataSet.UCompGroupPropertyRow>(ds.UCompGroupProperty).Where(p => p.GroupID == group.ID).Select(p => p.CompID));
            }
        }

        [Fact]
        public void ComponentExportedToTheLibraryAndImportedUnderANewName()
        {
            // The component control works without a host form here.
            CComponent comp = new CComponent { DataSet = ds };
            GCLDataSet.UBaseDataRow pipe = NewComponent(comp, "给水管");
            using (frmImExport f = new frmImExport(ds))
            {
                // The library as the program seeds it beside GCL.exe (the test host's folder has none).
                GCLDataSet modal = (GCLDataSet)Field(f, "modalData");
                modal.ReadXml(Path.Combine(ProjectManage.ExePath, "template", "CompModals.xml"));
                Node((TreeView)Field(f, "tvComps"), pipe.Name).Checked = true;
                Call(f, "btn_Export_Click", null, EventArgs.Empty);
                GCLDataSet.UBaseDataRow exported = Rows<GCLDataSet.UBaseDataRow>(modal.UBaseData).Single(r => r.Name == pipe.Name);
                // Export must copy every property name and value, in the same order.
                Assert.Equal(pipe.GetUCompPropertyRows().Select(p => p.Name + "=" + p.Value), exported.GetUCompPropertyRows().Select(p => p.Name + "=" + p.Value));

                ((RadioButton)Field(f, "rbRename")).Checked = true;
                Node((TreeView)Field(f, "tvModal"), pipe.Name).Checked = true;
                Call(f, "btn_Import_Click", null, EventArgs.Empty);
                // The library copy has the same name as the existing pipe, so it comes back with a
                // "-1" suffix and must keep its template and its property and expression counts.
                GCLDataSet.UBaseDataRow imported = Rows<GCLDataSet.UBaseDataRow>(ds.UBaseData).Single(r => r.Name == pipe.Name + "-1");
                Assert.Equal(new object[] { pipe.RefID, pipe.GetUCompPropertyRows().Length, pipe.GetUCompExpressionRows().Length },
                    new object[] { imported.RefID, imported.GetUCompPropertyRows().Length, imported.GetUCompExpressionRows().Length });
            }
        }

        [Fact]
        public void SystemNumbersAddedRenamedAssignedDeleted()
        {
            CSystemNo sys = new CSystemNo { DataSet = ds };
            TreeView tree = (TreeView)Field(sys, "tree_SystemNo");
            // Each frmInput answer supplies the text for the click that follows it: the system
            // name, its first item, then J-2 for the update.
            Answer<frmInput>(f => { f.Desc = "给水系统"; Call(f, "btn_Ok_Click", null, EventArgs.Empty); });
            Call(sys, "btn_Add_Click", null, EventArgs.Empty);
            Answer<frmInput>(f => { f.Desc = "J-1"; Call(f, "btn_Ok_Click", null, EventArgs.Empty); });
            Call(sys, "btn_AddItem_Click", null, EventArgs.Empty);
            Answer<frmInput>(f => { f.Desc = "J-2"; Call(f, "btn_Ok_Click", null, EventArgs.Empty); });
            Call(sys, "btn_Update_Click", null, EventArgs.Empty);
            GCLDataSet.SysCodeRow system = Rows<GCLDataSet.SysCodeRow>(ds.SysCode).Single(r => r.Name == "给水系统"), j2 = Rows<GCLDataSet.SysCodeRow>(ds.SysCode).Single(r => r.Name == "J-2");
            // The system is top-level, J-2 lies under it with code "1", and the panel's current
            // system number is J-2's ID as a string.
            Assert.Equal(new object[] { 0, system.ID, "1", j2.ID.ToString() }, new object[] { system.PID, j2.PID, j2.ZYCode, sys.CurSysnoId });

            using (MiviTroBaseControl vDraw = new MiviTroBaseControl())
            {
                vDraw.EnsureDocument();
                BaseLine pipe = new ManualDrawEntity(vDraw, new CommonControl()).InsertInitBaseLine(new gPoints { new gPoint(0, 0), new gPoint(1000, 0) });
                // UpdateCompSysNo acts on the pipes in this selection.
                vdSelection sel = vDraw.ActiveDocument.Selections.Add("SYSNO");
                sel.AddItem(pipe, true, vdSelection.AddItemCheck.Nochecking);
                Answer<PelteDor.SystemNo.frmSystemNo>(f =>
                {
                    TreeView t = (TreeView)Field(Field(f, "cSystemNo1"), "tree_SystemNo");
                    t.SelectedNode = Node(t, "J-2");
                    Call(f, "btn_Ok_Click", null, EventArgs.Empty);
                });
                // The frmSystemNo answer picks J-2, and the chosen number is written to each
                // selected pipe as an ID string.
                new ActiveCommon(vDraw) { DataSet = ds }.UpdateCompSysNo(sel);
                Assert.Equal(j2.ID.ToString(), pipe.SysNo);
            }

            // Deleting the system node also deletes its items, leaving no SysCode rows and no tree
            // nodes.
            Call(sys, "DelSysNoList", Node(tree, "给水系统"));
            Assert.Empty(ds.SysCode.Select());
            Assert.Equal(0, tree.Nodes.Count);
        }

        [Fact]
        public void PipesOfOneSystemReplacedByTheComponentOfAnother()
        {
            using (Form host = new Form())
            using (MiviTroBaseControl vDraw = new MiviTroBaseControl())
            {
                host.Show();
                vDraw.EnsureDocument();
                CComponent comp = new CComponent { DataSet = ds };
                string supply = NewComponent(comp, "给水管").ID.ToString(), drain = NewComponent(comp, "排水管").ID.ToString();
                ManualDrawEntity draw = new ManualDrawEntity(vDraw, new CommonControl());
                Func<double, string, string, BaseLine> pipe = (y, type, sysNo) =>
                {
                    BaseLine p = draw.InsertInitBaseLine(new gPoints { new gPoint(0, y), new gPoint(1000, y) });
                    p.TypeID = type; p.SysNo = sysNo;
                    return p;
                };
                // Pipes a and b are supply pipes in system "1" and c is a drain pipe in system
                // "2", at y = 0, 100 and 500.
                BaseLine a = pipe(0, supply, "1"), b = pipe(100, supply, "1"), c = pipe(500, drain, "2");

                SysAllReplace replace = new SysAllReplace(vDraw, draw, ds);
                using (frmSysAllReplace f = new frmSysAllReplace(replace, ds))
                {
                    // 系统1: pick a pipe of system 1; 系统2: pick the pipe of system 2; pair the rows (<<).
                    FigureTests.Feed(vDraw.ActiveDocument, new gPoint(500, 0), new gPoint(500, 500));
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    Call(f, "btn_FindSour_MouseDown", null, click);
                    Call(f, "btn_FindReplace_MouseDown", null, click);
                    CGridBase source = (CGridBase)Field(f, "cGridBase_Source"), target = (CGridBase)Field(f, "cGridBase_Replace");
                    // Each grid holds its header and one row, the type and system of the picked
                    // pipe.
                    Assert.Equal(new[] { 2, 2 }, new[] { source.Rows.Count, target.Rows.Count });
                    source.Select(1, 1, 1, 1, true);
                    target.Select(1, 1, 1, 1, true);
                    // Pairs the selected source row with the selected target row before the
                    // replacement runs.
                    Call(f, "btn_Move_Click", null, EventArgs.Empty);
                    replace.Replace(source, target);
                }
                // Every supply pipe of system "1", a and b, takes the drain component's type but
                // keeps its system number; c, in system "2", is unchanged.
                Assert.Equal(new[] { drain + " 1", drain + " 1", drain + " 2" }, new[] { a, b, c }.Select(p => p.TypeID + " " + p.SysNo));
            }
        }
    }
}
