/*
 * ProgramFixture gives each test a private program folder under the temp path, holding a copy of
 * DataSet.xml, and points ProjectManage's static paths at it. It also offers reflection helpers
 * that read private fields and call private handlers, and a timer-based Answer that handles the
 * next modal dialog. ProjectJobTests uses it to create, open, save, rename, copy, delete, export
 * and import projects and folders through ProList and frmMain. The tests check the files that each
 * step leaves under Work.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CProjectManage;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The program's folder in a temporary place (ExePath with DataSet.xml), its project list and main window, driven through their handlers.</summary>
    public class ProgramFixture : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps test folders apart; the "N" format writes it as 32
        /// digits without hyphens.
        /// </summary>
        public readonly string Exe = Path.Combine(Path.GetTempPath(), "gcl" + Guid.NewGuid().ToString("N"));
        public string Work { get { return Exe + "\\工程目录"; } }

        /// <summary>The program's folder in the source tree (GCL: DataSet.xml, template, report, Block).</summary>
        public static readonly string GclDir = FindGclDir();

        private static string FindGclDir()
        {
            // Climbs one parent per pass from the test's base directory until GCL\DataSet.xml
            // appears; a trailing '/' is trimmed so that GetDirectoryName moves to the parent.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "GCL", "DataSet.xml"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, "GCL");
        }

        public ProgramFixture()
        {
            Directory.CreateDirectory(Exe);
            File.Copy(Path.Combine(GclDir, "DataSet.xml"), Path.Combine(Exe, "DataSet.xml"));
            // ProjectManage holds these as statics shared by every test, so each fixture resets
            // them and clears any project name left by an earlier test.
            ProjectManage.ExePath = Exe;
            ProjectManage.ProjectWorkPath = Work;   // as Program.Main opens the list
            ProjectManage.ProjectName = ProjectManage.ProjectNameWithPath = null;
        }

        /// <summary>
        /// Deletes the folder together with every project created in it; a file still held open
        /// makes the recursive delete throw, which is why windows are disposed first.
        /// </summary>
        public virtual void Dispose() { Directory.Delete(Exe, true); }

        public static object Field(object o, string name)
        {
            // Looks only at fields declared on the object's runtime type; an unknown name gives
            // null, and GetValue then throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // Picks the method by name and argument count; Single throws when no overload matches
            // or several do.
            return o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>Clicks a button or menu item's handler as the click would.</summary>
        public static void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

        /// <summary>Answers the next modal dialog T (a form of the program, or a message box) once it shows, as a user would.</summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            // A WinForms timer ticks on the UI thread, so it also fires inside the modal loop of
            // the dialog it waits for. It must be registered before the call that shows the
            // dialog, because that call returns only after the dialog closes.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Takes the newest visible modal form of type T; ticks that come before the form
                // appears do nothing.
                T dialog = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null) return;
                // The timer is disposed before acting, so each Answer handles exactly one dialog.
                timer.Dispose();
                try { act(dialog); }
                finally { if (dialog.Visible) dialog.Close(); }   // a failed answer must not leave the test waiting
            };
            timer.Start();
        }

        public static void Answer(Action<Form> act) { Answer<Form>(act); }

        /// <summary>
        /// Setting DialogResult on a modal form closes it with that result.
        /// </summary>
        public static void Answer(DialogResult result) { Answer(f => f.DialogResult = result); }

        /// <summary>ProList's 新建工程 with the wizard's name typed and 完成 pressed.</summary>
        public string NewProject(string name)
        {
            using (ProList list = new ProList())
            {
                // The wizard is answered before bt_New_Click opens it, and PerformClick on btn_Ok
                // finishes the wizard inside its modal loop.
                Answer(f => { ((TextBox)Field(f, "txt_Name")).Text = name; ((Button)Field(f, "btn_Ok")).PerformClick(); });
                Click(list, "bt_New_Click");
                Assert.Equal(DialogResult.OK, list.DialogResult);
            }
            return ProjectManage.ProjectNameWithPath;
        }

        /// <summary>frmMain shown on the project ProjectManage names (Load builds the page, Shown loads the project).</summary>
        public static frmMain Main()
        {
            frmMain main = new frmMain();
            main.Show();
            // Five passes of DoEvents let Load and Shown run before the window is used.
            for (int i = 0; i < 5; i++) Application.DoEvents();
            return main;
        }

        public static GCLControls.ActiveStory Story(frmMain main) { return ((GCLControls.GCLPorject)Field(main, "GP1")).Story1; }

        public static TreeView FloorTree(frmMain main) { return (TreeView)Field(Field(Story(main), "cFloorTree1"), "tree_Floors"); }

        public static ListView Projects(ProList list) { return (ListView)Field(list, "ProView"); }

        public static void Focus(ProList list, string project)
        {
            list.Show();
            ListView view = Projects(list);
            // Single needs exactly one project with that name in the list.
            view.FocusedItem = view.Items.Cast<ListViewItem>().Single(i => i.Text == project);
        }
    }

    public class ProjectJobTests : ProgramFixture
    {
        private static string[] Names(ProList list) { return Projects(list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

        [Fact]
        public void NewProjectGetsItsFolderAndOpensWithFloorsDrawingsAndComponents()
        {
            string path = NewProject("工程一");
            // A project lands directly under Work with the name typed.
            Assert.Equal(Work + "\\工程一", path);
            Assert.True(File.Exists(path + "\\ProjectData.xml"));
            using (frmMain main = Main())
            {
                TreeView floors = FloorTree(main);
                Assert.Equal("地下二层", floors.Nodes[0].Text);
                // A new project has eight floors starting at 地下二层, each with a first drawing named
                // 图形-1.
                Assert.Equal(8, floors.Nodes.Count);
                Assert.All(floors.Nodes.Cast<TreeNode>(), n => Assert.Equal("图形-1", n.Nodes[0].Text));
                TreeView comps = (TreeView)Field(Field(Story(main), "cComponent1"), "tvComp");
                Assert.Equal(new[] { "管道", "卫生器具" }, comps.Nodes.Cast<TreeNode>().Select(n => n.Text).Take(2));
                Assert.Equal("地下二层", main.DataSet.Floor.Rows[0]["Name"]);
            }
        }

        [Fact]
        public void SavedProjectOpensAgainWithTheFloorDrawingAndComponentAdded()
        {
            NewProject("工程一");
            using (frmMain main = Main())
            {
                object floorTree = Field(Story(main), "cFloorTree1");
                // The floor dialog adds a floor and is confirmed. The floor becomes the ninth
                // node, at index 8, named 楼层9 when the project is reopened.
                Answer(f => { Click(Field(f, "cFloor1"), "btn_Add_Click"); Click(f, "btn_Ok_Click"); });
                Click(floorTree, "mbtn_Floors_Click");
                FloorTree(main).SelectedNode = FloorTree(main).Nodes[8];
                Click(floorTree, "mbtn_Add_Click");
                object comp = Field(Story(main), "cComponent1");
                TreeView comps = (TreeView)Field(comp, "tvComp");
                comps.SelectedNode = comps.Nodes[0].Nodes[0];
                Click(comp, "btnAdd_Click");
                // Saved while the window is open; the using block then closes the window before
                // the list reopens the project.
                Call(main, "SaveProject");
            }
            using (ProList list = new ProList())
            {
                Focus(list, "工程一");
                Click(list, "bt_Open_Click");
                Assert.Equal(DialogResult.OK, list.DialogResult);
            }
            using (frmMain main = Main())
            {
                TreeNode floor = FloorTree(main).Nodes[8];
                Assert.Equal("楼层9", floor.Text);
                Assert.Equal(new[] { "图形-1", "图形-2" }, floor.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The one component added, taken from the first group's first entry, is the only
                // UBaseData row and is compared by its RefID.
                Assert.Equal(3, main.DataSet.UBaseData.Rows.Cast<CGCLDataService.GCLDataSet.UBaseDataRow>().Single().RefID);
            }
        }
        [Fact]
        public void RenameDeleteAndCopyActOnTheFocusedProject()
        {
            NewProject("工程一");
            Directory.CreateDirectory(Work + "\\工程一\\vdrawfile\\vdrawpic");
            File.WriteAllText(Work + "\\工程一\\vdrawfile\\vdrawpic\\1.vdcl", "图形");   // a saved drawing
            NewProject("工程二");   // the open project, which the list refuses to rename or delete
            using (ProList list = new ProList())
            {
                Focus(list, "工程一");
                Answer(f => { ((AnyEdit)f).tbValue.Text = "工程三"; f.DialogResult = DialogResult.OK; });
                Click(list, "bt_Rename_Click");
                // Names are compared sorted because the list's order is not part of the check.
                Assert.Equal(new[] { "工程三", "工程二" }.OrderBy(n => n), Names(list).OrderBy(n => n));
                Focus(list, "工程三");
                Click(list, "tsbCopy_Click");
                // The copy is named 复件 plus the source name and carries the drawing file, while
                // the source keeps its own file.
                Assert.True(File.Exists(Work + "\\复件工程三\\ProjectData.xml"));
                Assert.Equal("图形", File.ReadAllText(Work + "\\工程三\\vdrawfile\\vdrawpic\\1.vdcl"));
                Assert.Equal("图形", File.ReadAllText(Work + "\\复件工程三\\vdrawfile\\vdrawpic\\1.vdcl"));
                Focus(list, "工程三");
                Answer(DialogResult.OK);
                Click(list, "bt_Delete_Click");
                // Deleting 工程三 leaves its copy and the open project.
                Assert.Equal(new[] { "复件工程三", "工程二" }.OrderBy(n => n), Names(list).OrderBy(n => n));
            }
        }

        [Fact]
        public void ExportedProjectImportsBack()
        {
            NewProject("工程一");
            using (ProList list = new ProList())
            {
                Focus(list, "工程一");
                Answer(DialogResult.OK);
                // The export confirmation is answered with OK, and the archive appears as
                // Work\工程一.XDS next to the project folder, which the next line deletes.
                list.bt_Export_Click(null, EventArgs.Empty);
                Directory.Delete(Work + "\\工程一", true);
                // ImportProject hands the file chosen in its dialog to UnZipProject
                Assert.True(ProjectManage.UnZipProject(Work + "\\工程一.XDS"));
                // Reloads the list so that the imported project shows.
                Call(list, "ShowProList");
                Assert.Equal(new[] { "工程一" }, Names(list));
            }
        }

        [Fact]
        public void FoldersAreAddedRenamedAndDeletedFromTheTree()
        {
            using (ProList list = new ProList())
            {
                list.Show();
                TreeView tree = (TreeView)Field(list, "dirTree");
                tree.SelectedNode = tree.Nodes[0];
                Click(list, "AddSub_Click");
                // AddSub and AddSame both create folders directly under Work, named 新建目录1 and
                // 新建目录2.
                Click(list, "AddSame_Click");
                Assert.True(Directory.Exists(Work + "\\新建目录1") && Directory.Exists(Work + "\\新建目录2"));
                Answer(f => { ((AnyEdit)f).tbValue.Text = "分区"; f.DialogResult = DialogResult.OK; });
                // The rename applies to 新建目录2, the folder AddSame just made, and ProjectWorkPath
                // follows it to 分区.
                Click(list, "Rename_Click");
                Assert.True(Directory.Exists(Work + "\\分区") && !Directory.Exists(Work + "\\新建目录2"));
                Assert.Equal(Work + "\\分区", ProjectManage.ProjectWorkPath);
                Answer(DialogResult.OK);
                Click(list, "Del_Click");
                Assert.False(Directory.Exists(Work + "\\分区"));
                Assert.Equal(new[] { "新建目录1" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void AutoSaveSavesAndBacksUpTheProject()
        {
            string path = NewProject("工程一");
            using (frmMain main = Main())
            {
                main.DataSet.Floor.Rows[0]["Name"] = "负二层";
                // The auto-save tick handler is called directly instead of waiting for the timer.
                Call(main, "timer_SaveInterval_Tick", null, EventArgs.Empty);
            }
            Assert.Contains("负二层", File.ReadAllText(path + "\\ProjectData.xml"));
            // Besides writing the change into ProjectData.xml, the tick writes a non-empty .XDS
            // next to the project folder.
            Assert.True(new FileInfo(path + ".XDS").Length > 0);
        }
    }
}
