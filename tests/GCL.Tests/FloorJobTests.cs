/*
 * Each test creates a new project, opens it in frmMain and drives the floor tree's menu handlers
 * by reflection. It then checks the tree, the status bar, the data set and the drawing files.
 * Dialogs are answered through ProgramFixture.Answer before the click that opens them. When one
 * dialog opens another, the inner answer is registered inside the outer one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The floor tree's jobs (CFloorTree's menu handlers) on a new project opened in frmMain.</summary>
    public class FloorJobTests : ProgramFixture
    {
        private readonly frmMain main;
        private readonly object floorTree;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with its own project and
        /// main window.
        /// </summary>
        public FloorJobTests()
        {
            NewProject("工程一");
            main = Main();
            floorTree = Field(Story(main), "cFloorTree1");
        }

        /// <summary>
        /// The main window is disposed before base.Dispose deletes the temporary folder it works
        /// in.
        /// </summary>
        public override void Dispose() { main.Dispose(); base.Dispose(); }

        private TreeView Tree { get { return FloorTree(main); } }

        /// <summary>
        /// Returns the texts of the drawing nodes under the floor at that index.
        /// </summary>
        private string[] Pics(int floor) { return Tree.Nodes[floor].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }

        [Fact]
        public void FloorDeletedInTheFloorDialogLeavesTheTreeWithItsDrawingQueued()
        {
            string picId = Tree.Nodes[0].Nodes[0].Name;
            Answer(f =>
            {
                ((C1.Win.C1FlexGrid.C1FlexGrid)((PelteDor.Floor.CFloor)Field(f, "cFloor1")).FloorGrid).Row = 1;
                // Registered inside the floor dialog's answer because the confirmation opens only
                // after btn_Del_Click. Grid row 1 holds 地下二层, so that floor goes, the tree drops
                // from 8 nodes to 7, and 地下一层 becomes the first node.
                Answer(DialogResult.Yes);
                Click(Field(f, "cFloor1"), "btn_Del_Click");
                Click(f, "btn_Ok_Click");
            });
            Click(floorTree, "mbtn_Floors_Click");
            Assert.Equal(7, Tree.Nodes.Count);
            Assert.Equal("地下一层", Tree.Nodes[0].Text);
            // The deleted floor's drawing id is held in DelPicCols instead of being removed at
            // once.
            Assert.Contains(picId, WelmeDex.GGlobal.DelPicCols);
        }

        [Fact]
        public void DrawingAddedAndOpenedShowsInTheStatusBar()
        {
            Tree.SelectedNode = Tree.Nodes[2];
            Click(floorTree, "mbtn_Add_Click");
            Assert.Equal(new[] { "图形-1", "图形-2" }, Pics(2));
            // The status bar names the new drawing, so the new drawing is the one that was opened.
            Assert.Equal("当前楼层:首层\\图形-2", Story(main).curFloorDesc.Text);
        }

        [Fact]
        public void DrawingAddedAfterADeletedOneGetsAFreeName()
        {
            string cwd = Environment.CurrentDirectory;   // opening the saved 图形-1 moves it into the project folder
            Tree.SelectedNode = Tree.Nodes[2];
            Click(floorTree, "mbtn_Add_Click");
            Tree.SelectedNode = Tree.Nodes[2].Nodes[0];
            Answer(DialogResult.Yes);
            Click(floorTree, "mbtn_Del_Click");
            Click(floorTree, "mbtn_Add_Click");
            Environment.CurrentDirectory = cwd;
            // Deleting 图形-1 frees its name, so the next drawing reuses it and is listed after
            // 图形-2.
            Assert.Equal(new[] { "图形-2", "图形-1" }, Pics(2));
        }

        [Fact]
        public void DrawingRenamed()
        {
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Answer(f => { ((PelteDor.frmInput)f).Desc = "给排水"; f.DialogResult = DialogResult.OK; });
            Click(floorTree, "mbtn_ReName_Click");
            Assert.Equal(new[] { "给排水" }, Pics(0));
            Assert.Equal("给排水", main.DataSet.PicInfo.Rows[0]["Name"]);
        }

        [Fact]
        public void DrawingCopiedIntoAnotherFloorGetsItsFile()
        {
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Click(floorTree, "mbtn_Copy_Click");
            Tree.SelectedNode = Tree.Nodes[1];
            Click(floorTree, "mbtn_Paste_Click");
            // Index 1 is used because the pasted copy follows floor 1's own 图形-1.
            string id = Tree.Nodes[1].Nodes[1].Name;
            Assert.True(File.Exists(Work + "\\工程一\\vdrawfile\\vdrawpic\\" + id + ".vdcl"));
        }

        [Fact]
        public void DrawingDeletedLeavesTheTreeAndItsFileAtTheNextSave()
        {
            TreeNode pic = Tree.Nodes[0].Nodes[0];
            Tree.SelectedNode = pic;
            Call(Story(main), "SavePic");
            string file = Work + "\\工程一\\vdrawfile\\vdrawpic\\" + pic.Name + ".vdcl";
            Assert.True(File.Exists(file));
            Answer(DialogResult.Yes);
            Click(floorTree, "mbtn_Del_Click");
            Assert.Empty(Pics(0));
            // The file is checked again only after SaveProject, which must have removed it.
            Call(main, "SaveProject");
            Assert.False(File.Exists(file));
        }
    }
}
