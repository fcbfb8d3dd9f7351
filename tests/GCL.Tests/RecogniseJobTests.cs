/*
 * Drives the jobs that work on drawn components and an imported base map: fittings at pipe nodes,
 * the recognition dialogs, and the duplicate check. The constructor loads the module data and
 * makes it CommonMethod.UserData. Plan builds a StoryFixture with the base map imported and a
 * component chosen. It answers point requests from queued clicks and closes any modal dialog
 * nobody answered, keeping its text in Unexpected. Tests call form handlers through
 * ProgramFixture, queue each dialog answer before the step that shows it, and compare the
 * resulting figures as sorted strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CFigureBase;
using CGCLDataService;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using PelteDor;
using PelteDor.DrawOperate;
using PelteDor.Story;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The jobs that work on the drawn components and the base map: recognition, fittings, duplicate check.</summary>
    public class RecogniseJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own dataset and
        /// drawing control.
        /// </summary>
        private readonly GCLDataSet data = new GCLDataSet();
        private readonly MiviTroBaseControl vDraw = new MiviTroBaseControl();
        private readonly CommonControl common = new CommonControl();
        private readonly ManualDrawEntity draw;

        public RecogniseJobTests()
        {
            // CommonMethod.UserData is static, so it points at the dataset of the instance built
            // last. The fitting test's CommonMethod.GetUBaseRow reads through it.
            data.ReadXml(Path.Combine(ProgramFixture.GclDir, "DataSet.xml"));
            CommonMethod.UserData = data;
            // Gives the control its document before ManualDrawEntity is built on it and before any
            // test reads ActiveDocument.
            vDraw.EnsureDocument();
            draw = new ManualDrawEntity(vDraw, common);
        }

        public void Dispose() { vDraw.Dispose(); }

        /// <summary>
        /// Reads the arguments as x,y pairs and draws one pipe of the given component through them.
        /// An odd count throws IndexOutOfRangeException.
        /// </summary>
        private BaseLine Pipe(GCLDataSet.UBaseDataRow comp, params double[] xy)
        {
            gPoints gps = new gPoints();
            for (int i = 0; i < xy.Length; i += 2) gps.Add(new gPoint(xy[i], xy[i + 1]));
            return draw.InsertBaseLine(gps, comp);
        }

        [Fact]
        public void FittingsAtATeeOnASecondSegmentAndOneReducerComponentForTwoNodes()
        {
            GCLDataSet.UBaseDataRow dn25 = StoryFixture.Component(data, 3, "DN25"), dn20 = StoryFixture.Component(data, 3, "DN20");
            Pipe(dn25, 0, 0, 1000, 0, 1000, 1000);   // a bend; the branch meets its second segment
            Pipe(dn25, 1000, 500, 2000, 500);
            Pipe(dn25, 3000, 0, 4000, 0);           // DN25 | DN20 | DN25 in a row: two reducer nodes
            Pipe(dn20, 4000, 0, 5000, 0);
            Pipe(dn25, 5000, 0, 6000, 0);
            // With 20000, the window reaches 200 either side of a node.
            vDraw.ActiveDocument.ViewSize = 20000;   // the node's pick window is ±1% of it: the pipes cross it
            CreatAccessory acc = new CreatAccessory(vDraw, new CompProperty(vDraw), draw)
            { DataSet = data, Progress = new ProgressBar(), CombMatList = new ComboBox() };
            acc.InitMatList();                       // the fitting materials of the module data
            Assert.Equal("镀锌钢管", acc.CombMatList.Text);
            acc.CombSpec = new ComboBox();
            acc.InitSpec();                          // 按管径≥, ticked by default: the pipe sizes of the module data
            acc.CombSpec.SelectedItem = "DN20";
            // Intersection points are gathered before the fittings are drawn.
            acc.GetIntersectPointCol();
            acc.AutoDrawAccesory(false, true);
            // Each placed fitting prints as its component code and origin, sorted so placement
            // order doesn't matter. The tee sits where the branch meets the bend's second segment
            // at (1000,500). There is a reducer at each size change, (4000,0) and (5000,0).
            var placed = vDraw.ActiveDocument.ActiveLayOut.Entities.OfType<PointClass>()
                .Select(p => CommonMethod.GetUBaseRow(p.TypeID).Code + "@" + p.Origin.x + "," + p.Origin.y).OrderBy(s => s);
            Assert.Equal(new[] { "A01009008@1000,500", "A01009009@4000,0", "A01009009@5000,0" }, placed);
            // Both reducer nodes share one A01009009 row in the module data.
            Assert.Single(data.UBaseData.Select("Code='A01009009'"));
        }

        /// <summary>The base map imported into a project's drawing, the component chosen as in the component tree, and clicks that answer the points asked.</summary>
        private static StoryFixture Plan(int templateId, params gPoint[] clicks) { return Plan(templateId, "1", clicks); }

        /// <summary>
        /// Clears Unexpected, imports the base map at the given scale and chooses the component
        /// through the story's UCompChanged handler. Until armed is set, every action is cancelled,
        /// so the drawing started by choosing the component ends during DoEvents. After that, each
        /// point request takes the next click, and once the clicks run out, requests are cancelled.
        /// </summary>
        private static StoryFixture Plan(int templateId, string scale, params gPoint[] clicks)
        {
            StoryFixture f = new StoryFixture();
            // Unexpected is static, so it is cleared here for each fixture; otherwise an earlier
            // test's message would show up.
            Unexpected = null;
            BaseMapJobTests.Import(f, scale);
            GCLDataSet.UBaseDataRow comp = StoryFixture.Component(f.Data, templateId, null);
            ProgramFixture.Call(f.Story, "UCompChanged", comp);
            System.Collections.Generic.Queue<gPoint> answers = new System.Collections.Generic.Queue<gPoint>(clicks);
            bool armed = false;
            f.VDraw.ActiveDocument.ActionStart += delegate (object sender, string name, ref bool cancel)
            {
                if (armed && answers.Count > 0) ((MiviTro.Actions.BaseAction)sender).Click(answers.Dequeue()); else ((MiviTro.Actions.BaseAction)sender).Cancel();
            };
            Application.DoEvents();   // the drawing the chosen component starts, ended with Esc
            armed = true;
            // A Windows Forms Timer ticks on the UI thread only while messages are pumped, such as
            // inside a modal dialog's loop. Each tick closes every visible modal form and keeps
            // the last one's title and message text.
            Timer guard = new Timer { Interval = 2000 };   // no test waits on a message it did not expect
            guard.Tick += delegate
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible).ToList())
                { Unexpected = "[" + d.Text + "] " + ProgramFixture.Field(d, "msgbox_text"); d.Close(); }
            };
            guard.Start();
            // The timer lives as long as the fixture's form and is disposed with it.
            f.Form.Disposed += delegate { guard.Dispose(); };
            return f;
        }

        /// <summary>
        /// Stays null while no unexpected modal dialog has been closed; the sprinkler test asserts
        /// it stays null.
        /// </summary>
        private static string Unexpected;

        /// <summary>
        /// Single throws unless exactly one form of the type is open, so a dialog that failed to
        /// show, or showed twice, fails the test.
        /// </summary>
        private static T Shown<T>() where T : Form { return Application.OpenForms.OfType<T>().Single(); }

        /// <summary>
        /// Invokes the named handler with a null sender and a single left click at (0,0), as
        /// pressing the button would.
        /// </summary>
        private static void Press(Form form, string handler) { ProgramFixture.Call(form, handler, null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }

        /// <summary>
        /// Skips deleted pipes, prints each remaining one as its x,y vertexes and sorts the
        /// strings. Vertex order inside a pipe still counts, so a reversed run must be expected
        /// reversed.
        /// </summary>
        private static string[] Lines(StoryFixture f)
        {
            return f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<BaseLine>().Where(l => !l.Deleted)
                .Select(l => string.Join(" ", l.VertexList.Select(v => v.x + "," + v.y))).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void PipesRecognisedFromTheLayerOfAPickedLine()
        {
            using (StoryFixture f = Plan(3, new gPoint(2500, 0)))
            {
                ProgramFixture.Click(f.Story, "btn_选层识别_Click");
                PelteDor.Recognise.frmSelLayerRecognise form = Shown<PelteDor.Recognise.frmSelLayerRecognise>();
                Press(form, "btn_SelLayer_MouseDown");                    // 提取图层: the pick on a water pipe
                Assert.Equal("WATER", ((TextBox)ProgramFixture.Field(form, "txt_LayerName")).Text);
                // The answer is queued before the press that shows the message, since that dialog
                // blocks until it is answered.
                ProgramFixture.Answer(d => d.Close());                     // 完成识别！
                Press(form, "btn_ReplaceAll_MouseDown");                  // 全部识别
                form.Close();
                // The picked WATER lines come back as two pipes: the run with its bend at
                // (5000,0), and the branch from (2000,0).
                Assert.Equal(new[] { "0,0 5000,0 5000,3000", "2000,0 2000,1500" }, Lines(f));
            }
        }

        [Fact]
        public void ElectricLineRecognisedAsAWireOfTwoConductors()
        {
            using (StoryFixture f = Plan(10, new gPoint(2000, 2000)))          // 管内穿线
            {
                ProgramFixture.Click(f.Story, "btn_管线识别_Click");
                PelteDor.Recognise.frmElectricRecognise form = Shown<PelteDor.Recognise.frmElectricRecognise>();
                Press(form, "btn_Sel_MouseDown");                          // 提取线型
                ProgramFixture.Answer(d => d.Close());                     // 查找结束！
                ProgramFixture.Click(form, "btn_Find_Click");
                ProgramFixture.Click(form, "btn_All_Click");               // 一键识别 with 【无标记】 = 2
                form.Close();
                Assert.Equal(new[] { "0,2000 4000,2000" }, Lines(f));
                // A single wire remains, and its Nums string holds 2.
                Assert.Equal("2", f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<BaseLine>().Single().Nums);
            }
        }

        [Fact]
        public void ElectricLinePiecesJoinedOnlyAcrossAGapWithALineInIt()
        {
            using (StoryFixture f = Plan(10, new gPoint(2000, 2000)))
            {
                // two more pieces of the electric line in line with it, each 300 on: nothing lies in the first gap, a wall line crosses the second
                MiviTro.Professional.vdObjects.vdDocument plan = f.VDraw.ActiveDocument.Blocks.FindName("myblock").ExternalReference;
                MiviTro.Professional.vdFigures.vdLine elec = plan.Model.Entities.OfType<MiviTro.Professional.vdFigures.vdLine>().Single(l => l.Layer.Name == "ELEC");
                // Each array is x1,y1,x2,y2. Two horizontal pieces start at 4300 and 6300, and a
                // vertical one at x 6150 crosses the 6000–6300 gap; the 4000–4300 gap stays empty.
                foreach (double[] xy in new[] { new double[] { 4300, 2000, 6000, 2000 }, new double[] { 6300, 2000, 8000, 2000 }, new double[] { 6150, 1900, 6150, 2100 } })
                {
                    // Each clone starts from the electric line's properties. Only the vertical
                    // one, where start x equals end x, is moved to WALL.
                    MiviTro.Professional.vdFigures.vdLine piece = (MiviTro.Professional.vdFigures.vdLine)elec.Clone(plan);
                    piece.StartPoint = new gPoint(xy[0], xy[1]);
                    piece.EndPoint = new gPoint(xy[2], xy[3]);
                    if (xy[0] == xy[2]) piece.Layer = plan.Layers.FindName("WALL");
                    plan.Model.Entities.AddItem(piece);
                }
                ProgramFixture.Click(f.Story, "btn_管线识别_Click");
                PelteDor.Recognise.frmElectricRecognise form = Shown<PelteDor.Recognise.frmElectricRecognise>();
                Press(form, "btn_Sel_MouseDown");
                ProgramFixture.Answer(d => d.Close());
                ProgramFixture.Click(form, "btn_Find_Click");
                ProgramFixture.Click(form, "btn_All_Click");
                form.Close();
                // The two new pieces join across the walled gap into one run from 8000 back to
                // 4300, while the first line stays apart across the empty gap.
                Assert.Equal(new[] { "0,2000 4000,2000", "8000,2000 4300,2000" }, Lines(f));
            }
        }

        [Fact]
        public void PipeRunBecomesTheComponentOfItsSizeLabel()
        {
            using (StoryFixture f = Plan(3, new gPoint(1000, 0)))             // 给水管 DN25; the pick on the bend's labelled run
            {
                ProgramFixture.Click(f.Story, "btn_管道识别_Click");
                PelteDor.Recognise.frmLRecognise form = Shown<PelteDor.Recognise.frmLRecognise>();
                Press(form, "btn_SelGD_MouseDown");                        // 选择实体
                WelmeDex.CGridBase grid = (WelmeDex.CGridBase)ProgramFixture.Field(form, "cGridBase_List");
                // The label beside the picked run fills the Spec cell of grid row 1.
                Assert.Equal("DN25", grid.GetDataString(1, "Spec"));
                string comp = f.Component(3).ToString();
                grid.SetData(1, "compID", comp);                             // the DN25 component chosen for the label
                ((CheckBox)ProgramFixture.Field(form, "chk_sel")).Checked = false;   // no default for the unlabelled run
                ProgramFixture.Click(form, "btn_ReplaceAll_Click");        // 全部识别
                form.Close();
                // One pipe from (0,0) to (5000,0) is made, with the chosen component's ID as its
                // TypeID.
                Assert.Equal(new[] { "0,0 5000,0" }, Lines(f));
                Assert.Equal(comp, f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<BaseLine>().Single().TypeID);
            }
        }

        /// <summary>
        /// Prints each live fixture's origin with z, so the installation height typed in
        /// comb_Height shows as the third number.
        /// </summary>
        private static string[] Points(StoryFixture f)
        {
            return f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<PointClass>().Where(p => !p.Deleted)
                .Select(p => p.Origin.x + "," + p.Origin.y + "," + p.Origin.z).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void EveryInsertOfThePickedBlockBecomesAFixture()
        {
            using (StoryFixture f = Plan(6, new gPoint(1000, 1000)))          // 洗脸盆; the pick on a basin
            {
                ProgramFixture.Click(f.Story, "btn_点识别_Click");
                PelteDor.Recognise.frmRecogniseBlock form = Shown<PelteDor.Recognise.frmRecogniseBlock>();
                ((ComboBox)ProgramFixture.Field(form, "comb_Height")).Text = "800";
                Press(form, "btn_Sel_MouseDown");                          // 选择图块
                ProgramFixture.Click(form, "btn_RecAll_Click");            // 全部识别
                form.Close();
                Assert.Equal(new[] { "1000,1000,800", "3000,1000,800", "9000,1000,800" }, Points(f));   // the legend's symbol too
            }
        }

        [Fact]
        public void EveryCopyOfThePickedShapeBecomesAFixture()
        {
            using (StoryFixture f = Plan(6, new gPoint(1000, 1200)))          // 洗脸盆; the pick on a basin's circle, then Esc
            {
                ProgramFixture.Click(f.Story, "btn_形识别_Click");
                PelteDor.Recognise.frmSharpRecognise form = Shown<PelteDor.Recognise.frmSharpRecognise>();
                ((ComboBox)ProgramFixture.Field(form, "comb_Height")).Text = "800";
                Press(form, "btn_SelPoint_MouseDown");                     // 提取图形
                ProgramFixture.Answer(d => d.Close());                     // 共识别出[3]个构件
                ProgramFixture.Click(form, "btn_RecAll_Click");            // 全部识别
                form.Close();
                Assert.Equal(new[] { "1000,1000,800", "3000,1000,800", "9000,1000,800" }, Points(f));
            }
        }

        [Fact]
        public void WallsRecognisedFromAPickedWallLineAndCleared()
        {
            using (StoryFixture f = Plan(3, new gPoint(3000, 5000)))
            {
                ProgramFixture.Click(f.Story, "btn_墙体识别_Click");
                PelteDor.Recognise.frmWallRecognise form = Shown<PelteDor.Recognise.frmWallRecognise>();
                Press(form, "btn_SelLayer_MouseDown");                     // 提取墙体
                ProgramFixture.Answer(d => d.Close());                     // 完成识别！
                Press(form, "btn_ReplaceAll_MouseDown");
                form.Close();
                Assert.Equal(new[] { "0,5000 6000,5000", "0,5200 6000,5200" }, Lines(f));
                // Every recognised wall line carries the otheraddWall label.
                Assert.All(f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<BaseLine>(), l => Assert.Equal("otheraddWall", l.Label));
                // Yes is queued for the confirm question before the clear button is clicked.
                // Clearing leaves no pipe lines.
                ProgramFixture.Answer(DialogResult.Yes);                   // 是否清除已识别的墙体？
                ProgramFixture.Click(f.Story, "btn_清除墙体_Click");
                Assert.Empty(Lines(f));
            }
        }

        [Fact]
        public void DuctRecognisedBetweenItsTwoSidesWithTheSizeOfItsLabel()
        {
            using (StoryFixture f = Plan(18, new gPoint(3000, 10000), new gPoint(6450, 10250)))   // 矩形风管; a side, then the label past its end
            {
                ProgramFixture.Click(f.Story, "btn_风管识别_Click");
                PelteDor.Recognise.frmFGRecognise form = Shown<PelteDor.Recognise.frmFGRecognise>();
                Press(form, "btn_SelLayer_MouseDown");                     // 提取风管
                Press(form, "btn_SelContent_MouseDown");                   // 提取标注
                WelmeDex.CGridBase grid = (WelmeDex.CGridBase)ProgramFixture.Field(form, "cGridBase_List");
                Assert.Equal("400*300", grid.GetDataString(1, "ppSpec"));
                grid.SetData(1, "CompName", "矩形风管");                   // the duct component chosen for the size
                // Calls the grid's after-edit handler for row 1, as the grid itself would after
                // the user typed the name.
                ProgramFixture.Call(form, "cGridBase_List_AfterEdit", grid, new C1.Win.C1FlexGrid.RowColEventArgs(1, 3));
                Press(form, "btn_Rec_MouseDown");                          // 识别
                form.Close();
                CLine duct = f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<CLine>().Single(l => !l.Deleted);
                // The centreline at 10200 lies between the picked side at y 10000 and the other
                // side. The width 400 matches the first number of the 400*300 label.
                Assert.Equal(new object[] { "0,10200 6000,10200", 400.0 }, new object[] { string.Join(" ", duct.VertexList.Select(v => v.x + "," + v.y)), duct.Width });
            }
        }

        [Fact]
        public void DuctRecognisedOnAPlanImportedAtTwiceItsScale()
        {
            // Every coordinate is doubled against the scale-1 duct test. The picks (6000,20000)
            // and (12900,20500) are twice (3000,10000) and (6450,10250). The result doubles too:
            // centreline 20400, length 12000, width 800.
            using (StoryFixture f = Plan(18, "2", new gPoint(6000, 20000), new gPoint(12900, 20500)))   // the plan at scale 2: a side, then the label
            {
                ProgramFixture.Click(f.Story, "btn_风管识别_Click");
                PelteDor.Recognise.frmFGRecognise form = Shown<PelteDor.Recognise.frmFGRecognise>();
                Press(form, "btn_SelLayer_MouseDown");
                Press(form, "btn_SelContent_MouseDown");
                WelmeDex.CGridBase grid = (WelmeDex.CGridBase)ProgramFixture.Field(form, "cGridBase_List");
                grid.SetData(1, "CompName", "矩形风管");
                ProgramFixture.Call(form, "cGridBase_List_AfterEdit", grid, new C1.Win.C1FlexGrid.RowColEventArgs(1, 3));
                Press(form, "btn_Rec_MouseDown");                          // the label is searched beside each side in the plan's own coordinates
                form.Close();
                CLine duct = f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<CLine>().Single(l => !l.Deleted);
                Assert.Equal(new object[] { "0,20400 12000,20400", 800.0 }, new object[] { string.Join(" ", duct.VertexList.Select(v => v.x + "," + v.y)), duct.Width });
            }
        }

        [Fact]
        public void DuplicatePipeFoundAndCleared()
        {
            using (StoryFixture f = new StoryFixture())
            {
                int supply = f.Component(3);
                f.Pipe(supply, 0, 2000);
                f.Pipe(supply, 0, 2000);                                   // drawn twice
                f.Pipe(supply, 500, 2000);
                ProgramFixture.Click(f.Story, "btn_重复校验_Click");
                Form form = Shown<PelteDor.DrawOperate.frmDupCheck>();
                ((RadioButton)ProgramFixture.Field(form, "radio_All")).Checked = true;
                ProgramFixture.Click(form, "btn_Check_Click");             // 校验
                // One duplicate is listed. Clearing removes one copy and keeps the other, leaving
                // the two distinct pipes.
                Assert.Single(((ListView)ProgramFixture.Field(form, "lv_Dup")).Items);
                ProgramFixture.Answer(d => d.Close());                     // 共清除1个实体
                ProgramFixture.Click(form, "btn_Clear_Click");             // 清除重复
                form.Close();
                Assert.Equal(new[] { "0,0 2000,0", "0,500 2000,500" }, Lines(f));
                DrawJobTests.AssertOrange(f.VDraw);                        // closing gave the pipes back their colour
            }
        }

        [Fact]
        public void SprinklerMainSizedByTheHeadsItFeeds()
        {
            using (StoryFixture f = Plan(3, new gPoint(1000, 8000), new gPoint(2000, 8450), new gPoint(0, 8000)))   // the main, a head, the inlet
            {
                // Both IDs come from f.Component(3). The final check tells pipes apart only by
                // whether TypeID equals dn25, so the DN32 line shows only because the two IDs
                // differ.
                string dn25 = f.Component(3).ToString(), dn32 = f.Component(3).ToString();
                ProgramFixture.Click(f.Story, "btn_喷淋管识别_Click");
                PelteDor.Recognise.frmPLGDRec form = Shown<PelteDor.Recognise.frmPLGDRec>();
                for (int i = 1; i < form.Grid.Rows.Count; i++) form.Grid.SetData(i, "CompID", i == 1 ? dn25 : dn32);   // 1 head: DN25, more: DN32
                ProgramFixture.Answer(d => d.Close());                     // 完成识别！共2个喷头。
                Press(form, "btn_Replace_MouseDown");
                // The guard timer closed no modal dialog while the replace ran.
                Assert.Null(Unexpected);
                form.Close();
                // The main is split at each head. The piece from the inlet (0,8000) to (2000,8000)
                // feeds more than one head and gets DN32; every other main piece and both head
                // branches get DN25.
                Assert.Equal(new[] { "DN25 2000,8000 2000,8400", "DN25 2000,8000 4000,8000", "DN25 4000,8000 4000,8400", "DN25 4000,8000 6000,8000", "DN32 0,8000 2000,8000" }, f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<BaseLine>().Where(l => !l.Deleted)
                    .Select(l => (l.TypeID == dn25 ? "DN25 " : "DN32 ") + string.Join(" ", l.VertexList.Select(v => v.x + "," + v.y))).OrderBy(s => s).ToArray());
            }
        }

        [Fact]
        public void LegendRowBecomesAComponentOfTheChosenType()
        {
            using (StoryFixture f = Plan(6, new gPoint(8500, 700), new gPoint(10500, 1300)))   // a window round the legend
            {
                ProgramFixture.Click(f.Story, "btn_设备识别_Click");
                PelteDor.Story.frmGetTuLiToBaseComp form = Shown<PelteDor.Story.frmGetTuLiToBaseComp>();
                Press(form, "btn_RePickUp_MouseDown");                     // 提取材料表
                WelmeDex.CGridBase grid = (WelmeDex.CGridBase)ProgramFixture.Field(form, "cGridBase1");
                // There are three rows in all. Row 2 holds the picked block insert, with BASIN in
                // column 3.
                Assert.Equal(new object[] { 3, "vdInsert", "BASIN" }, new object[] { grid.Rows.Count, grid.GetDataString(2, "block"), grid.GetDataString(2, 3) });
                grid.SetData(1, 3, "构件名称");                             // the text column holds the names
                int type = grid.Cols["comptype"].Index;
                // The type cell of row 2 is selected and clicked, then F2 opens its editor before
                // the cell button handler runs.
                grid.Select(2, type, 2, type, true);
                ProgramFixture.Call(form, "cGridBase1_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                ProgramFixture.Call(grid, "OnKeyDown", new KeyEventArgs(Keys.F2));   // the type cell's editor with its ... button
                ProgramFixture.Answer<PelteDor.Story.frmTuLiCompList>(d =>    // the row's type cell: 洗脸盆 picked in 选择构件类型
                {
                    TreeView tree = (TreeView)ProgramFixture.Field(d, "tvComp");
                    tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[0];
                    ((Button)d.Controls["btnOK"]).PerformClick();
                });
                // The answer is queued first. The cell button handler then shows 选择构件类型, and the
                // queued callback picks the node and confirms.
                ProgramFixture.Call(form, "cGridBase1_CellButtonClick", grid, new C1.Win.C1FlexGrid.RowColEventArgs(2, type));
                ProgramFixture.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));   // a click elsewhere ends the edit
                Assert.Equal("洗脸盆", grid.GetDataString(2, "comptype"));
                ProgramFixture.Answer(d => d.Close());                     // 已提取！
                Press(form, "btn_OK_MouseDown");
                // Select returns every matching row and Single demands exactly one. So exactly one
                // BASIN component is made, with code A01006001 and ppName set to the row's text.
                GCLDataSet.UBaseDataRow made = (GCLDataSet.UBaseDataRow)f.Data.UBaseData.Select("Name='BASIN'").Single();
                Assert.Equal(new object[] { "A01006001", "BASIN" }, new object[] { made.Code, made.GetUCompPropertyRows().Single(p => p.Name == "ppName").Value });
            }
        }

        [Fact]
        public void LegendRowWithoutTextBecomesAComponentToo()
        {
            using (StoryFixture f = Plan(6, new gPoint(500, -100), new gPoint(1500, 1300)))   // a window round a basin and the text DN25 below it
            {
                ProgramFixture.Click(f.Story, "btn_设备识别_Click");
                PelteDor.Story.frmGetTuLiToBaseComp form = Shown<PelteDor.Story.frmGetTuLiToBaseComp>();
                Press(form, "btn_RePickUp_MouseDown");                     // 提取材料表
                WelmeDex.CGridBase grid = (WelmeDex.CGridBase)ProgramFixture.Field(form, "cGridBase1");
                // There are four rows: the DN25 text in row 2, and the basin insert in row 3,
                // whose text cell is null.
                Assert.Equal(new object[] { 4, "DN25", "vdInsert", null }, new object[] { grid.Rows.Count, grid.GetDataString(2, 3), grid.GetDataString(3, "block"), grid.GetData(3, 3) });
                grid.SetData(1, 3, "构件名称");                             // the text column holds the names; the basin's row has none
                int type = grid.Cols["comptype"].Index;
                // Rows 2 and 3 each get their type through their own queued answer, queued before
                // that row's button click.
                for (int r = 2; r < 4; r++)
                {
                    ProgramFixture.Answer<PelteDor.Story.frmTuLiCompList>(d =>    // 洗脸盆 picked in 选择构件类型
                    {
                        TreeView tree = (TreeView)ProgramFixture.Field(d, "tvComp");
                        tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[0];
                        ((Button)d.Controls["btnOK"]).PerformClick();
                    });
                    ProgramFixture.Call(form, "cGridBase1_CellButtonClick", grid, new C1.Win.C1FlexGrid.RowColEventArgs(r, type));
                }
                ProgramFixture.Answer(d => d.Close());                     // 已提取！
                Press(form, "btn_OK_MouseDown");
                // Sorted names: the textless row gives an empty name, and the text row gives DN25.
                // The chosen type 洗脸盆 itself shares the code A01006001.
                Assert.Equal(new[] { "", "DN25", "洗脸盆" }, f.Data.UBaseData.Select("Code='A01006001'").Select(r => ((GCLDataSet.UBaseDataRow)r).Name).OrderBy(n => n));   // the two made beside the chosen one
            }
        }
    }
}
