using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CFigureBase;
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
        private static ActiveStory Pipe(Form form)
        {
            ActiveStory story = DrawJobTests.Story(form, 3, new gPoint(0, 0), new gPoint(1000, 0), null);
            story.LineComp();
            DrawJobTests.Figures(story);
            vdDocument doc = DrawJobTests.Doc(story);
            vdSelection grips = new vdSelection();
            grips.SetUnRegisterDocument(doc);
            grips.AddItem(doc.Model.Entities.OfType<BaseLine>().Single(), true, vdSelection.AddItemCheck.Nochecking);
            DrawJobTests.Call(story, "vDraw1_GripSelectionModified", null, doc.Model, grips);
            return story;
        }

        private static void Answer(Form form, params object[] answers)
        {
            foreach (object a in answers) ((Queue<object>)form.Tag).Enqueue(a);
        }

        [Fact]
        public void DeleteKey()
        {
            using (Form form = new Form())
            {
                ActiveStory story = Pipe(form);
                DrawJobTests.Call(story, "vDraw1_KeyDown", null, new KeyEventArgs(Keys.Delete));
                Assert.Empty(DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void UndoRedo()
        {
            using (Form form = new Form())
            {
                ActiveStory story = Pipe(form);
                story.UnDo();
                Assert.Empty(DrawJobTests.Figures(story));
                story.ReDo();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Rotate()
        {
            using (Form form = new Form())
            {
                ActiveStory story = Pipe(form);
                Answer(form, new gPoint(0, 0), new gPoint(0, 1000));
                story.RotateComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 0,1000,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Mirror()
        {
            using (Form form = new Form())
            {
                ActiveStory story = Pipe(form);
                Answer(form, new gPoint(500, 0), "", new gPoint(0, 500), new gPoint(1000, 500));
                story.MirrorComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:0,1000,0 1000,1000,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Pan()
        {
            using (Form form = new Form())
            {
                ActiveStory story = Pipe(form);
                vdDocument doc = DrawJobTests.Doc(story);
                gPoint center = doc.ViewCenter;
                Answer(form, new gPoint(0, 0), new gPoint(300, 200));
                DrawJobTests.Call(story, "DefWndProc", Message.Create(story.Handle, 11063, IntPtr.Zero, IntPtr.Zero));
                Assert.Equal(center.x - 300, doc.ViewCenter.x, 6);     // the drawing follows the cursor from the first point to the second
                Assert.Equal(center.y - 200, doc.ViewCenter.y, 6);
            }
        }

        [Fact]
        public void Count()
        {
            using (Form form = new Form())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                ActiveStory story = Pipe(form);
                timer.Tick += delegate
                {
                    frmEditNumb edit = Application.OpenForms.OfType<frmEditNumb>().FirstOrDefault();
                    if (edit != null) { edit.PNumb = "4"; edit.DialogResult = DialogResult.OK; }
                };
                timer.Start();
                DrawJobTests.Call(story, "mbtn_编辑构件数量_Click", null, EventArgs.Empty);
                Assert.Equal("4", DrawJobTests.Doc(story).Model.Entities.OfType<BaseLine>().Single().Nums);
            }
        }

        [Fact]
        public void Array()
        {
            using (Form form = new Form())
            {
                ActiveStory story = Pipe(form);
                // the pipe picked; 2 rows and 3 columns typed into the array window and a rectangle drawn; the window closed and Esc
                Answer(form, new gPoint(500, 0), (Func<gPoint>)(() =>
                {
                    frmArray array = Application.OpenForms.OfType<frmArray>().Single();
                    array.txt_Row.Text = "2";
                    array.txt_Col.Text = "3";
                    return new gPoint(0, 1000);
                }), new gPoint(2000, 2000), (Action)(() =>
                {
                    Application.OpenForms.OfType<frmArray>().Single().Hide();
                    DrawJobTests.Call(story, "vDraw1_KeyDown", null, new KeyEventArgs(Keys.Escape));
                }));
                story.ArrayComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:-500,1000,0 500,1000,0", "BaseLine 1:500,1000,0 1500,1000,0", "BaseLine 1:1500,1000,0 2500,1000,0",
                    "BaseLine 1:-500,2000,0 500,2000,0", "BaseLine 1:500,2000,0 1500,2000,0", "BaseLine 1:1500,2000,0 2500,2000,0" }, DrawJobTests.Figures(story));
            }
        }

        [Fact]
        public void Extend()
        {
            using (Form form = new Form())
            {
                // a washbasin 150 beyond the pipe's end; the extend window's pick button, the pipe clicked, Esc
                ActiveStory story = Pipe(form);
                DrawJobTests.Choose(story, 6);
                Answer(form, new gPoint(1150, 0), null);
                story.PointComp();
                Application.DoEvents();
                DrawJobTests.Call(story, "btn_Extend_Click", null, EventArgs.Empty);
                Form extend = Application.OpenForms.OfType<PelteDor.DrawOperate.frmExpandLine>().Single();
                Answer(form, new gPoint(500, 0), null);
                DrawJobTests.Call(extend, "btn_Sel_MouseDown", null, null);
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1150,0,0", "PointClass 2:1150,0,0" }, DrawJobTests.Figures(story));
                extend.Close();
            }
        }

        [Fact]
        public void FormatPainter()
        {
            using (Form form = new Form())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // a drain pipe painted with the water pipe: the water pipe clicked, the drain pipe clicked, the question confirmed, a right click
                ActiveStory story = Pipe(form);
                DrawJobTests.Choose(story, 4);
                Answer(form, new gPoint(0, 500), new gPoint(1000, 500), null);
                story.LineComp();
                Application.DoEvents();
                timer.Tick += delegate
                {
                    Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (question != null) question.DialogResult = DialogResult.OK;
                };
                timer.Start();
                Answer(form, new gPoint(500, 0), new gPoint(500, 500), (Action)(() =>
                    DrawJobTests.Call(story, "vDraw1_vdMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0), false)));
                DrawJobTests.Call(story, "btn_Formate_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:0,500,0 1000,500,0" }, DrawJobTests.Figures(story));
            }
        }
    }
}
