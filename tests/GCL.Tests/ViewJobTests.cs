/*
 * Provides StoryFixture, a temporary one-floor, one-drawing project shown on a form inside
 * GCLPorject, plus view tests that draw pipes into it. Those tests check zoom, 3D and 2D render
 * modes, display settings, measuring, print preview and search. The fixture sets ProjectManage's
 * static paths, loads the template data set, adds a floor and a drawing, shows the form, and
 * initializes the story. It then selects the drawing in the floor tree. Component copies a
 * template's properties and expressions into a new component. Pipe draws a line while that
 * component is the current row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CGCLDataService;
using CProjectManage;
using GCLControls;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GCL.Tests
{
    /// <summary>A project with one floor and one drawing, opened in the project page (GCLPorject) as frmMain opens it.</summary>
    public sealed class StoryFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "gcl" + Guid.NewGuid().ToString("N"));
        public readonly Form Form = new Form();
        public readonly GCLPorject Project = new GCLPorject();
        public readonly GCLDataSet Data = new GCLDataSet();
        public GCLDataSet.PicInfoRow Pic;
        /// <summary>
        /// The current directory is captured at construction so Dispose can return to it.
        /// </summary>
        private readonly string cwd = Environment.CurrentDirectory;

        public StoryFixture()
        {
            ProjectManage.ExePath = ProgramFixture.GclDir;
            ProjectManage.ProjectName = "样板";
            ProjectManage.ProjectNameWithPath = Root;
            Directory.CreateDirectory(Path.Combine(Root, "vdrawfile", "vdrawpic"));
            WelmeDex.GGlobal.BlockPath = ProjectManage.ExePath + "\\Block\\";
            // Loads the template tables, such as CompTemplate and its properties and expressions,
            // which Component copies from.
            Data.ReadXml(Path.Combine(ProjectManage.ExePath, "DataSet.xml"));
            GCLDataSet.FloorRow floor = (GCLDataSet.FloorRow)Data.Floor.Rows.Add(null, "1层", 3000, 0, 1);
            Pic = (GCLDataSet.PicInfoRow)Data.PicInfo.Rows.Add(null, floor.ID, "图形-1", 1);
            Form.Size = new System.Drawing.Size(1000, 700);
            Project.Dock = DockStyle.Fill;
            Form.Controls.Add(Project);
            Form.Show();
            Story.PicSelectedChangedEvent += delegate { };
            Story.Init();
            Story.DataSet = Data;
            Story.InitPicTree();
            Project.DefaultSelectedTab();
            TreeView tree = (TreeView)ProgramFixture.Field(ProgramFixture.Field(Story, "cFloorTree1"), "tree_Floors");
            // The first child of the first floor node is the drawing just added; selecting it
            // opens that drawing.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
        }

        public int Component(int templateId) { return Component(Data, templateId, null).ID; }

        /// <summary>A component of the template with its properties (ppSpec the given spec, if any) and selected expressions, as the component tree makes it.</summary>
        public static GCLDataSet.UBaseDataRow Component(GCLDataSet data, int templateId, string spec)
        {
            GCLDataSet.CompTemplateRow t = (GCLDataSet.CompTemplateRow)data.CompTemplate.Select("ID=" + templateId)[0];
            // With a null spec the name is just the template's, for example "给水管", as the search
            // test expects.
            GCLDataSet.UBaseDataRow c = (GCLDataSet.UBaseDataRow)data.UBaseData.Rows.Add(null, 1, t.ID, t.Name + spec, t.Code);
            foreach (GCLDataSet.CompPropertyRow p in t.GetCompPropertyRows())
            {
                GCLDataSet.UCompPropertyRow u = data.UCompProperty.NewUCompPropertyRow();
                // ppSpec takes the given spec; any other property takes its default, or "" when
                // the template has none.
                u.CompID = c.ID; u.Name = p.Name; u.Value = p.Name == "ppSpec" && spec != null ? spec : p.IsDefaultValueNull() ? "" : p.DefaultValue; u.ModalID = p.ID;
                data.UCompProperty.Rows.Add(u);
            }
            foreach (GCLDataSet.CompExpressionRow e in t.GetCompExpressionRows())
            {
                GCLDataSet.UCompExpressionRow u = data.UCompExpression.NewUCompExpressionRow();
                // Every expression is marked selected, so each one counts for this component.
                u.CompID = c.ID; u.Name = e.Name; u.Expression = e.Expression; u.Unit = e.Unit; u.ExpressionVar = e.ExpressionVar; u.ModalID = e.ID; u.Selected = true;
                data.UCompExpression.Rows.Add(u);
            }
            return c;
        }

        /// <summary>A pipe drawn in the open drawing while the component is the current one (ActiveStory gives it the component's data).</summary>
        public CFigureBase.BaseLine Pipe(int compId, double y, double length)
        {
            CFigureBase.BaseLine pipe = new CFigureBase.BaseLine();
            pipe.SetUnRegisterDocument(VDraw.ActiveDocument);
            pipe.InitializeProperties();
            pipe.setDocumentDefaults();
            pipe.VertexList.Add(new Vertex(0, y, 0));
            pipe.VertexList.Add(new Vertex(length, y, 0));
            // The current component is set before the pipe is added to the layout; the order
            // matters because the story gives the new figure the current component's data.
            Story.CurBaseRow = (GCLDataSet.UBaseDataRow)Data.UBaseData.Select("ID=" + compId)[0];
            VDraw.ActiveDocument.ActionLayout.Entities.AddItem(pipe);
            return pipe;
        }

        public ActiveStory Story { get { return Project.Story1; } }
        public MiviTroBaseControl VDraw { get { return (MiviTroBaseControl)ProgramFixture.Field(Story, "vDraw1"); } }

        public void Dispose()
        {
            Form.Dispose();
            Environment.CurrentDirectory = cwd;   // opening a drawing moves it into the project folder deleted below
            Directory.Delete(Root, true);
        }
    }

    public class ViewJobTests
    {
        [Fact]
        public void ZoomButtonsScaleTheViewAndRedrawKeepsIt()
        {
            using (StoryFixture f = new StoryFixture())
            {
                f.Pipe(f.Component(3), 0, 10000);
                f.Story.Zoom(2);                                  // 全部显示
                MiviTro.Professional.vdObjects.vdDocument doc = f.VDraw.ActiveDocument;
                double size = doc.ViewSize;
                Assert.Equal(5000, doc.ViewCenter.x, 6);          // the pipe in the middle of the view
                f.Story.Zoom(3);                                  // 放大
                // Zooming in divides the view size by 1.25; zooming out and redrawing then bring
                // it back to exactly the starting size.
                Assert.Equal(size / 1.25, doc.ViewSize, 6);
                f.Story.Zoom(4);                                  // 缩小
                f.Story.RegenAll();                               // 重绘
                Assert.Equal(size, doc.ViewSize, 6);
            }
        }

        [Fact]
        public void ThreeDViewsShowTheRiserUprightAndTwoDReopensThePlan()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = DrawJobTests.Story(f, 3, new gPoint(0, 0), new gPoint(2000, 0), null);
                story.LineComp();                                 // a pipe at elevation 0
                Application.DoEvents();
                // The point 1000,0 and a null are queued in the form's Tag before the riser
                // command, and the riser is expected at that point.
                foreach (object a in new object[] { new gPoint(1000, 0), null }) ((Queue<object>)f.Form.Tag).Enqueue(a);
                story.VerticalLineComp();                         // a riser 0→3000 on it
                // The riser goes from z 0 to 3000, the fixture floor's 3000 height.
                string[] drawn = { "BaseLine 1:0,0,0 2000,0,0", "BaseLine 1:1000,0,0 1000,0,3000" };
                Assert.Equal(drawn, DrawJobTests.Figures(story));
                MiviTro.Professional.vdObjects.vdDocument doc = f.VDraw.ActiveDocument;
                f.Story.ShowThreeDModal();                        // 三维渲染
                Assert.Equal(MiviTro.Render.vdRender.Mode.Shade, doc.RenderMode);
                Assert.All(doc.ActionLayout.Entities.OfType<CFigureBase.BaseLine>(), p => Assert.Equal(CFigureBase.ViewModal.Render, p.ViewModal));
                f.Story.ShowThreeDModal_1();                      // 三维线框
                Assert.Equal(MiviTro.Render.vdRender.Mode.Hide, doc.RenderMode);
                Func<gPoint, PointF> pixel;
                using (Bitmap bmp = Paint(f.VDraw, out pixel))
                {
                    PointF foot = pixel(new gPoint(1000, 0, 0)), top = pixel(new gPoint(1000, 0, 3000)), mid = pixel(new gPoint(1000, 0, 1500));
                    // Screen Y grows downward, so a standing riser has its foot more than 100
                    // pixels below its top.
                    Assert.True(foot.Y - top.Y > 100, foot + " " + top);                           // the riser stands up on the screen
                    Assert.True(pixel(new gPoint(0, 0, 0)).Y > top.Y && pixel(new gPoint(2000, 0, 0)).Y > top.Y);   // above the pipe's plane
                    Assert.True(Painted(bmp, mid), "nothing drawn at the riser's middle " + mid);
                }
                f.Story.ShowWire2d();                             // 二维平面: the saved drawing again, in plan
                Assert.Equal(MiviTro.Render.vdRender.Mode.Wire2d, doc.RenderMode);
                Assert.Equal(drawn, DrawJobTests.Figures(story));
                using (Paint(f.VDraw, out pixel))
                    Assert.Equal(pixel(new gPoint(1000, 0, 0)), pixel(new gPoint(1000, 0, 3000)));    // the riser seen end-on
            }
        }

        /// <summary>The control painted, and the pixel of a world point in that painting.</summary>
        private static Bitmap Paint(MiviTroBaseControl c, out Func<gPoint, PointF> pixel)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            Matrix m = c.ActiveDocument.World2PixelMatrix;
            // World points go through the document's world-to-pixel matrix and are rounded to
            // whole pixels.
            pixel = p => { gPoint q = m.Transform(p); return new PointF((float)Math.Round(q.x), (float)Math.Round(q.y)); };
            return bmp;
        }

        private static bool Painted(Bitmap bmp, PointF at)
        {
            // The top-left pixel is taken as the background colour. The 9 by 9 box around the
            // point must lie inside the bitmap, or GetPixel throws.
            Color bk = bmp.GetPixel(0, 0);
            for (int dx = -4; dx <= 4; dx++)
                for (int dy = -4; dy <= 4; dy++)
                    if (bmp.GetPixel((int)at.X + dx, (int)at.Y + dy).ToArgb() != bk.ToArgb()) return true;
            return false;
        }

        [Fact]
        public void DisplaySettingsReachEveryPipe()
        {
            using (StoryFixture f = new StoryFixture())
            {
                CFigureBase.BaseLine pipe = f.Pipe(f.Component(3), 0, 2000);
                bool len = WelmeDex.GGlobal.IsShowLen;
                double height = WelmeDex.GGlobal.TextHeight;
                try
                {
                    WelmeDex.GGlobal.IsShowLen = !len;            // 显示长度 (frmMain.btn_构件长度_Click)
                    WelmeDex.GGlobal.TextHeight = 420;            // 参数设置 (frmSysVars)
                    // Pushes the changed globals onto the pipes already drawn, which the test
                    // checks on the existing pipe.
                    f.Story.AfterSetShowParame();
                    Assert.Equal(new object[] { !len, 420.0 }, new object[] { pipe.ShowLen, pipe.TextHeight });
                }
                finally { WelmeDex.GGlobal.IsShowLen = len; WelmeDex.GGlobal.TextHeight = height; }
            }
        }

        [Fact]
        public void MeasuredLengthShowsInItsDialog()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // The two fed points are 300 apart in x and 400 in y, giving a length of 500.
                FigureTests.Feed(f.VDraw.ActiveDocument, new gPoint(100, 100), new gPoint(400, 500));
                string shown = null;
                ProgramFixture.Answer<CFigureBase.frmLength>(d => { shown = d.Length.ToString(); d.Close(); });
                f.Story.MeasureLength();                          // 量测长度
                Assert.Equal("500", shown);
            }
        }

        [Fact]
        public void PrintPreviewShowsTheDrawing()
        {
            using (StoryFixture f = new StoryFixture())
            {
                f.Pipe(f.Component(3), 0, 4000);
                string shown = null;
                ProgramFixture.Answer<PrintPreviewDialog>(d => { shown = d.Document.DocumentName; d.Close(); });
                f.Story.PrintPic();                               // 打印图纸
                Assert.Equal("图形打印", shown);
            }
        }

        [Fact]
        public void SearchListsTheComponentsOfTheDrawing()
        {
            using (StoryFixture f = new StoryFixture())
            {
                int supply = f.Component(3);
                f.Pipe(supply, 0, 1000);
                f.Pipe(supply, 0, 2000);
                f.Pipe(f.Component(18), 0, 3000);
                f.Story.SearchComp();                             // 查找: an empty name lists all
                Form form = Application.OpenForms.OfType<GCLControls.Search.FrmSearchEntity>().Single();
                ListView list = (ListView)ProgramFixture.Field(form, "lv_Item");
                // Two pipes of the supply component and one of template 18 give counts of 2 and 1
                // per name, sorted ordinally.
                Assert.Equal(new[] { "矩形风管:1", "给水管:2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text).OrderBy(s => s, StringComparer.Ordinal).ToArray());
                form.Close();
            }
        }
    }
}
