/*
 * Drives ActiveStory's editing commands the way a user would. Each test draws figures with the
 * story's drawing commands and queues the points, texts or callbacks that the next command will
 * ask for. It then calls the command or its private handler and compares the figure list with
 * expected strings. Modal dialogs are answered by ProgramFixture's timer, which is registered
 * before the call that shows them. Pipe gives most tests a selected pipe to start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CFigureBase;
using CGCLDataService;
using GCLControls;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using PelteDor.Story;
using Xunit;

namespace GCL.Tests
{
    /// <summary>ActiveStory's editing commands on a pipe drawn with its own drawing command (move and copy: EditTests).</summary>
    public class EditJobTests
    {
        /// <summary>A pipe from (0,0) to (1000,0), drawn and then selected by its grips, as a click on it selects it.</summary>
        private static ActiveStory Pipe(StoryFixture f)
        {
            // The null follows the last point, and the result is the single BaseLine from (0,0) to
            // (1000,0) that UndoRedo expects.
            ActiveStory story = DrawJobTests.Story(f, 3, new gPoint(0, 0), new gPoint(1000, 0), null);
            story.LineComp();
            DrawJobTests.Figures(story);
            vdDocument doc = DrawJobTests.Doc(story);
            vdSelection grips = new vdSelection();
            grips.SetUnRegisterDocument(doc);
            // Single throws unless the drawn pipe is the only BaseLine; the grips set is then
            // handed to the grip-selection handler.
            grips.AddItem(doc.Model.Entities.OfType<BaseLine>().Single(), true, vdSelection.AddItemCheck.Nochecking);
            ProgramFixture.Call(story, "vDraw1_GripSelectionModified", null, doc.Model, grips);
            return story;
        }

        private static void Answer(StoryFixture f, params object[] answers)
        {
            // Answers go onto the queue held in the fixture form's Tag, in the order the next
            // command asks for them; besides points, tests queue null, "" and delegates that run
            // when the answer is taken.
            foreach (object a in answers) ((Queue<object>)f.Form.Tag).Enqueue(a);
        }

        [Fact]
        public void SystemNumberGoesToTheClickedPipe()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // a pipe, then a duct with its size label, whose box (the label's adds the origin) holds the pipe
                ActiveStory story = DrawJobTests.Story(f, 3, new gPoint(1000, 1000), new gPoint(2000, 1000), null);
                story.LineComp();
                DrawJobTests.Figures(story);
                DrawJobTests.Choose(story, 18);
                Answer(f, new gPoint(4000, 4000), new gPoint(8000, 4000), null);
                story.PLineComp();
                DrawJobTests.Figures(story);
                vdDocument doc = DrawJobTests.Doc(story);
                CLine duct = doc.Model.Entities.OfType<CLine>().Single();
                BaseLine pipe = doc.Model.Entities.OfType<BaseLine>().Single(b => !(b is CLine));
                // The click pixel below comes from World2PixelMatrix, so the view is set to the
                // extents first.
                doc.CommandAction.Zoom("E", null, null);
                // The click point also lies inside the duct's box, so the selection check after
                // the click shows the pick lands on the pipe itself and not on a figure whose box
                // merely holds the point.
                Assert.True(duct.BoundingBox.PointInBox(new gPoint(1500, 1000)));
                // the pipe clicked on the drawing, 系统编号 → 设置系统编号 with the number chosen
                gPoint pixel = doc.World2PixelMatrix.Transform(new gPoint(1500, 1000));
                ProgramFixture.Call(f.VDraw, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)pixel.x, (int)pixel.y, 0));
                Assert.Same(pipe, story.vdSelectionEntities.Cast<vdFigure>().Single());
                // The row is added before its fields are set; no.ID is the value the pipe's SysNo
                // must hold afterwards.
                GCLDataSet.SysCodeRow no = f.Data.SysCode.NewSysCodeRow();
                f.Data.SysCode.Rows.Add(no);
                no.Name = "J-1"; no.PID = 0; no.ZYCode = "1";
                // This answer is registered before the menu click, because the click shows
                // frmSystemNo modally and returns only once the answer has picked the first tree
                // node and pressed OK.
                ProgramFixture.Answer<PelteDor.SystemNo.frmSystemNo>(d =>
                {
                    TreeView t = (TreeView)ProgramFixture.Field(ProgramFixture.Field(d, "cSystemNo1"), "tree_SystemNo");
                    t.SelectedNode = t.Nodes[0];
                    ProgramFixture.Call(d, "btn_Ok_Click", null, EventArgs.Empty);
                });
                ProgramFixture.Click(story, "mbtn_UpdateSysNo_Click");
                // Only the selected pipe takes the number; the duct keeps an empty SysNo.
                Assert.Equal(new[] { no.ID.ToString(), "" }, new[] { pipe.SysNo, duct.SysNo });
            }
        }

        [Fact]
        public void DeleteKey()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                // With the pipe grip-selected, Delete removes it and leaves no figures.
                ProgramFixture.Call(story, "vDraw1_KeyDown", null, new KeyEventArgs(Keys.Delete));
                Assert.Empty(DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void UndoRedo()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                int paints = 0;
                // Counting Invalidated events shows that both undo and redo repaint the control.
                f.VDraw.Invalidated += delegate { paints++; };
                story.UnDo();                                     // 撤消
                Assert.True(paints > 0);                          // the window is painted again
                Assert.Empty(DrawJobTests.Figures(story));
                // The count is reset so that redo's repaint is counted on its own.
                paints = 0;
                story.ReDo();                                     // 恢复
                Assert.True(paints > 0);
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Rotate()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                // A base point of (0,0) and a second point of (0,1000) turn the pipe by 90
                // degrees, so its end at (1000,0) lands at (0,1000).
                Answer(f, new gPoint(0, 0), new gPoint(0, 1000));
                story.RotateComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 0,1000,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Mirror()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                // (500,0) picks the pipe, an empty answer follows, and the mirror line is y = 500;
                // the original stays, and its reflection appears at y = 1000, which is 0 reflected
                // across 500.
                Answer(f, new gPoint(500, 0), "", new gPoint(0, 500), new gPoint(1000, 500));
                story.MirrorComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:0,1000,0 1000,1000,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Pan()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                vdDocument doc = DrawJobTests.Doc(story);
                gPoint center = doc.ViewCenter;
                // Dragging from (0,0) to (300,200) moves the drawing by (300,200), so the view
                // centre moves by (-300,-200).
                Answer(f, new gPoint(0, 0), new gPoint(300, 200));
                ProgramFixture.Call(story, "DefWndProc", Message.Create(story.Handle, 11063, IntPtr.Zero, IntPtr.Zero));
                Assert.Equal(center.x - 300, doc.ViewCenter.x, 6);     // the drawing follows the cursor from the first point to the second
                Assert.Equal(center.y - 200, doc.ViewCenter.y, 6);
            }
        }

        [Fact]
        public void Count()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                // frmEditNumb is answered with "4" and OK before the handler opens it; Nums is
                // compared with the string typed.
                ProgramFixture.Answer<frmEditNumb>(edit => { edit.PNumb = "4"; edit.DialogResult = DialogResult.OK; });
                ProgramFixture.Call(story, "mbtn_编辑构件数量_Click", null, EventArgs.Empty);
                Assert.Equal("4", DrawJobTests.Doc(story).Model.Entities.OfType<BaseLine>().Single().Nums);
            }
        }

        [Fact]
        public void Array()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Pipe(f);
                // the pipe picked; 2 rows and 3 columns typed into the array window and a rectangle drawn; the window closed and Esc
                Answer(f, new gPoint(500, 0), (Func<gPoint>)(() =>
                {
                    // This runs when the command takes the answer, so frmArray is already open and
                    // its row and column boxes are filled before the first corner is given.
                    frmArray array = Application.OpenForms.OfType<frmArray>().Single();
                    array.txt_Row.Text = "2";
                    array.txt_Col.Text = "3";
                    return new gPoint(0, 1000);
                }), new gPoint(2000, 2000), (Action)(() =>
                {
                    Application.OpenForms.OfType<frmArray>().Single().Hide();
                    ProgramFixture.Call(story, "vDraw1_KeyDown", null, new KeyEventArgs(Keys.Escape));
                }));
                // Worked layout: the pick point (500,0) is placed on each grid point of the
                // rectangle from (0,1000) to (2000,2000), split into 3 columns and 2 rows (x 0,
                // 1000, 2000; y 1000, 2000). The copies therefore run -500..500, 500..1500 and
                // 1500..2500 on both rows, and the original stays.
                story.ArrayComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:-500,1000,0 500,1000,0", "BaseLine 1:500,1000,0 1500,1000,0", "BaseLine 1:1500,1000,0 2500,1000,0",
                    "BaseLine 1:-500,2000,0 500,2000,0", "BaseLine 1:500,2000,0 1500,2000,0", "BaseLine 1:1500,2000,0 2500,2000,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Extend()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // three pipes ending 150, 100 and 180 short of lamps; 延伸 with 误差范围 200, the pick button, the pipes clicked, a right click on the drawing
                ActiveStory story = DrawJobTests.Story(f, 3, new gPoint(0, 0), new gPoint(1000, 0), new gPoint(0, 1000), new gPoint(1000, 1000), new gPoint(0, 2000), new gPoint(1000, 2000), null);
                story.LineComp();
                DrawJobTests.Figures(story);
                DrawJobTests.Choose(story, 14);
                Answer(f, new gPoint(1150, 0), new gPoint(1100, 1000), new gPoint(1180, 2000), null);
                story.PointComp();
                Application.DoEvents();
                ProgramFixture.Call(story, "btn_Extend_Click", null, EventArgs.Empty);
                // frmExpandLine is found among the open forms after the click returns, and it is
                // closed by hand at the end of the test.
                Form extend = Application.OpenForms.OfType<PelteDor.DrawOperate.frmExpandLine>().Single();
                ((Control)ProgramFixture.Field(extend, "comb_Scope")).Text = "200";
                // This pixel is away from every pipe and lamp; it is used for the right click that
                // ends the picking.
                gPoint empty = DrawJobTests.Doc(story).World2PixelMatrix.Transform(new gPoint(500, 500));
                Answer(f, new gPoint(500, 0), new gPoint(500, 1000), new gPoint(500, 2000), (Action)(() =>
                    ProgramFixture.Call(f.VDraw, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, (int)empty.x, (int)empty.y, 0))));
                // The queued clicks on each pipe's middle, followed by the right click, are used
                // up while the pick runs.
                ProgramFixture.Call(extend, "btn_Sel_MouseDown", null, null);
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1150,0,0", "BaseLine 1:0,1000,0 1100,1000,0", "BaseLine 1:0,2000,0 1180,2000,0",
                    "PointClass 2:1150,0,0", "PointClass 2:1100,1000,0", "PointClass 2:1180,2000,0" }, DrawJobTests.Figures(story));
                Assert.False((bool)ProgramFixture.Field(extend, "IsPickup"));   // a second pick is not refused with 请先右键确认
                extend.Close();
            }
        }

        [Fact]
        public void FormatPainter()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // a drain pipe painted with the water pipe: the water pipe clicked, the drain pipe clicked, the question confirmed, a right click
                ActiveStory story = Pipe(f);
                DrawJobTests.Choose(story, 4);
                Answer(f, new gPoint(0, 500), new gPoint(1000, 500), null);
                story.LineComp();
                Application.DoEvents();
                // Registered before the painter starts, for the question that the painter asks.
                ProgramFixture.Answer(DialogResult.OK);
                Answer(f, new gPoint(500, 0), new gPoint(500, 500), (Action)(() =>
                    ProgramFixture.Call(story, "vDraw1_vdMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0), false)));
                ProgramFixture.Call(story, "btn_Formate_Click", null, EventArgs.Empty);
                // The painted pipe keeps its coordinates and now shows the same "BaseLine 1"
                // prefix as the source pipe.
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:0,500,0 1000,500,0" }, DrawJobTests.Figures(story));
            }
        }
    }
}
