/*
 * Checks that the program's figures survive a save to a .vdcl file and a reopen, that Transformby
 * moves and turns them, and that the interactive commands build figures from scripted input. Add
 * puts each figure into a document's Model in call order. Vs builds vertex lists, and V and Items
 * flatten figures to strings, so one Assert.Equal compares a whole vertex list or item list. Feed
 * answers the actions a command starts from a queue, so each command test runs to its end without
 * a user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CFigureBase;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The program's figures (CFigureBase) on the engine stand-in: the .vdcl drawing file, transforms, and entering a pipe.</summary>
    public class FigureTests
    {
        /// <summary>
        /// Runs the same three set-up calls on every figure before adding it to the Model. Figures
        /// land in Model in call order, and that is the order the vdcl test indexes after
        /// reopening.
        /// </summary>
        private static T Add<T>(vdDocument doc, T f) where T : vdFigure
        {
            f.SetUnRegisterDocument(doc);
            f.InitializeProperties();
            f.setDocumentDefaults();
            doc.Model.Entities.AddItem(f);
            return f;
        }

        /// <summary>
        /// Reads the arguments three at a time as x, y and bulge, with z set to 0. For example,
        /// Vs(0,0,0, 1000,0,1) gives a plain vertex at the origin and one at (1000,0) with bulge 1.
        /// A count that isn't a multiple of three throws IndexOutOfRangeException on the last
        /// partial triple.
        /// </summary>
        private static Vertexes Vs(params double[] xyb)
        {
            Vertexes vs = new Vertexes();
            for (int i = 0; i < xyb.Length; i += 3) vs.Add(new Vertex(xyb[i], xyb[i + 1], 0, xyb[i + 2]));
            return vs;
        }

        /// <summary>
        /// Only the bulge is rounded, to 6 places. Coordinates print as they are, so a test with
        /// floating-point noise in x or y rounds them before calling this.
        /// </summary>
        private static string V(Vertexes vs) { return string.Join(" ", vs.Select(v => v.x + "," + v.y + "," + v.z + "," + Math.Round(v.Bulge, 6))); }

        /// <summary>
        /// Anything that isn't a BaseLine is cast to PointClass, so a figure of neither kind throws
        /// InvalidCastException. Each item prints through its own ToString.
        /// </summary>
        private static string Items(vdFigure f)
        {
            var items = f is BaseLine ? ((BaseLine)f).AttachedGJS : ((PointClass)f).AttachedGJS;
            return string.Join("|", items.Select(i => i.ToString()));
        }

        [Fact]
        public void FiguresComeBackFromVdcl()
        {
            vdDocument doc = new vdDocument();
            vdLayer layer = doc.Layers.Add("给水");
            BaseLine pipe = Add(doc, new BaseLine());
            pipe.VertexList = Vs(0, 0, 0, 1000, 0, 1, 1000, 2000, 0);
            pipe.Text = "DN25";
            pipe.PenWidth = 25;
            pipe.Layer = layer;
            pipe.XProperties.Add("CompID").PropValue = "12";
            pipe.AttachedGJS.AddItem(new LineItem { Z_StartPT = "0", Z_EndPT = "3000", m_YLLength = "200", TypeID = "7", Num = "1", m_Memo = "立管" });
            Bridge tray = Add(doc, new Bridge());
            tray.VertexList = Vs(0, 500, 0, 3000, 500, 0);
            tray.Height = 100;
            tray.PenWidth = 200;
            CLine duct = Add(doc, new CLine());
            duct.VertexList = Vs(0, 1000, 0, 0, 4000, 0);
            duct.Width = 400;
            duct.Height = 300;
            duct.Type = eLineType.Square;
            PointClass lamp = Add(doc, new PointClass());
            lamp.TextString = "灯";
            lamp.Radius = 90;
            vdBlock block = doc.Blocks.Add("灯具");
            block.Entities.AddItem(new vdCircle { Radius = 1 });
            lamp.BlockName = "灯具";
            lamp.Origin = new gPoint(500, 600);
            lamp.Rotation = Math.PI / 2;
            lamp.AttachedGJS.AddItem(new PointItem { Z = "2600", TypeID = "3", Num = "2", m_Memo = "" });
            lamp.AttachedGJS.AddItem(new LineItem { Z_StartPT = "2600", Z_EndPT = "3000", m_YLLength = "0", TypeID = "4", Num = "1", m_Memo = "线" });
            StandPointClass riser = Add(doc, new StandPointClass());
            riser.Origin = new gPoint(2000, 2000);
            riser.EndHeight = 3000;
            // A fresh GUID names the temp file so runs don't share one. The finally block deletes
            // it even when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), "figures_" + Guid.NewGuid().ToString("N") + ".vdcl");
            try
            {
                Assert.True(doc.SaveAs(file));
                byte[] head = File.ReadAllBytes(file).Take(2).ToArray();
                // 1F 8B is the gzip signature, so the file is written compressed.
                Assert.Equal(new byte[] { 0x1f, 0x8b }, head);
                vdDocument back = new vdDocument();
                Assert.True(back.Open(file));
                List<vdFigure> figs = back.Model.Entities.ToList();
                // Each figure reopens as its own type and in the order it was added, so the
                // indexes below line up with the figures built above.
                Assert.Equal(new[] { typeof(BaseLine), typeof(Bridge), typeof(CLine), typeof(PointClass), typeof(StandPointClass) }, figs.Select(f => f.GetType()));

                BaseLine p = (BaseLine)figs[0];
                Assert.Equal(V(pipe.VertexList), V(p.VertexList));
                // 1000 straight and a half circle of radius 1000.
                Assert.Equal(Math.Round(1000 + Math.PI * 1000), p.Length);
                Assert.Equal("DN25", p.Text);
                Assert.Equal(25, p.PenWidth);
                Assert.Equal("给水", p.Layer.Name);
                // Same, not just equal: the reopened pipe points at the reopened document's own
                // layer object.
                Assert.Same(back.Layers.FindName("给水"), p.Layer);
                Assert.Equal(Items(pipe), Items(p));
                Assert.Equal("12", p.XProperties.FindName("CompID").PropValue);
                Bridge t = (Bridge)figs[1];
                Assert.Equal(100, t.Height);
                Assert.Equal(V(tray.VertexList), V(t.VertexList));
                CLine d = (CLine)figs[2];
                Assert.Equal(new object[] { 400.0, 300.0, eLineType.Square }, new object[] { d.Width, d.Height, d.Type });
                Assert.Equal(V(duct.VertexList), V(d.VertexList));
                PointClass l = (PointClass)figs[3];
                Assert.Equal(new object[] { "灯", 90.0, 500.0, 600.0, Math.PI / 2 }, new object[] { l.TextString, l.Radius, l.Origin.x, l.Origin.y, l.Rotation });
                Assert.Equal(Items(lamp), Items(l));
                Assert.Equal("灯具", l.BlockName);
                Assert.Equal(1.0, ((vdCircle)back.Blocks.FindName("灯具").Entities.Single()).Radius);
                Assert.Equal(2, l.AttachedGJS.Count);
                // The lamp's TextStyle was never set, yet it reopens tied to the reopened
                // document's Standard style.
                Assert.Same(back.TextStyles.Standard, l.TextStyle);
                StandPointClass r = (StandPointClass)figs[4];
                // Only EndHeight was set, so StartHeight comes back 0 and Length 3000, the span
                // between the two.
                Assert.Equal(new[] { 0.0, 3000.0, 3000.0 }, new[] { r.StartHeight, r.EndHeight, r.Length });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TransformbyMovesAndTurnsFigures()
        {
            vdDocument doc = new vdDocument();
            BaseLine pipe = Add(doc, new BaseLine());
            pipe.VertexList = Vs(0, 0, 0, 100, 0, 0.5, 100, 50, 0);
            PointClass lamp = Add(doc, new PointClass());
            lamp.Origin = new gPoint(100, 0);
            Matrix m = new Matrix();
            m.RotateZMatrix(Math.PI / 2);
            m.TranslateMatrix(10, 20, 0);
            pipe.Transformby(m);
            lamp.Transformby(m);
            // The matrix turns a quarter turn about Z and then moves by (10,20). So (100,0) turns
            // to (0,100) and lands at (10,120), and (100,50) turns to (-50,100) and lands at
            // (-40,120). The bulge stays 0.5. Coordinates are rounded to 9 places because cos(π/2)
            // isn't exactly zero in double arithmetic.
            Assert.Equal("10,20,0,0 10,120,0,0.5 -40,120,0,0", V(new Vertexes(pipe.VertexList.Select(v => new Vertex(Math.Round(v.x, 9), Math.Round(v.y, 9), v.z, v.Bulge)))));
            // The lamp's origin follows the same trace, and its rotation goes from 0 to π/2.
            Assert.Equal(new[] { 10.0, 120.0, Math.PI / 2 }, new[] { Math.Round(lamp.Origin.x, 9), Math.Round(lamp.Origin.y, 9), lamp.Rotation });
        }

        /// <summary>Answers each action the document starts with the next input: a point is a click, a string is typed text, null is Esc.</summary>
        internal static void Feed(vdDocument doc, params object[] inputs)
        {
            // Every ActionStart dequeues exactly one input. Once the queue is empty, each further
            // action is cancelled as by Esc. The handler stays on the document for the document's
            // whole life.
            Queue<object> q = new Queue<object>(inputs);
            doc.ActionStart += delegate (object sender, string name, ref bool cancel)
            {
                BaseAction a = (BaseAction)sender;
                object input = q.Count > 0 ? q.Dequeue() : null;
                if (input is gPoint) a.Click((gPoint)input);
                else if (input is string) a.TypeString((string)input);
                else a.Cancel();
            };
        }

        [Fact]
        public void CmdContinueArcEntersArcPipes()
        {
            vdDocument doc = new vdDocument();
            // The clicks are the start (1000,0), a point on the arc (1500,500) and the end
            // (1000,1000). That is a half circle of radius 500 about (1000,500), so the start gets
            // bulge 1 and the length is π·500 ≈ 1570.8, which rounds to 1571. The null then ends
            // the command.
            Feed(doc, new gPoint(1000, 0), new gPoint(1500, 500), new gPoint(1000, 1000), null);
            BaseLine.CmdContinueArc(doc);
            BaseLine pipe = (BaseLine)doc.Model.Entities.Single();
            Assert.Equal("1000,0,0,1 1000,1000,0,0", V(pipe.VertexList));
            Assert.Equal(Math.Round(Math.PI * 500), pipe.Length);
        }

        [Fact]
        public void CmdBaseLineTakesTypedOptions()
        {
            vdDocument doc = new vdDocument();
            // two points, u(ndo) the last, a(rc) through a point to its end, a point, c(lose); then a line a right click ends
            Feed(doc, new gPoint(0, 0), new gPoint(1000, 0), new gPoint(3000, 0), "u", "a", new gPoint(1500, 500), new gPoint(2000, 0), new gPoint(2000, 1000), "c",
                new gPoint(0, 2000), new gPoint(500, 2000), "");
            // After u drops (3000,0), the arc runs from (1000,0) through (1500,500) to (2000,0).
            // That is a clockwise half circle of radius 500, hence bulge -1 on (1000,0). Then c
            // closes back to (0,0). The second call takes the rest of the queue.
            Assert.Equal("0,0,0,0 1000,0,0,-1 2000,0,0,0 2000,1000,0,0 0,0,0,0", V(ActionBaseLine.CmdBaseLine(doc).VertexList));
            Assert.Equal("0,2000,0,0 500,2000,0,0", V(ActionBaseLine.CmdBaseLine(doc).VertexList));
        }

        [Fact]
        public void CmdContinueBridgeEndsOnRightClick()
        {
            vdDocument doc = new vdDocument();
            // a right click answers the point request as an empty Enter
            Feed(doc, new gPoint(0, 0), new gPoint(1000, 0), new gPoint(1000, 1000), "");
            // The empty string after the third point ends the bridge with three vertexes, and the
            // command reports true.
            Assert.True(Bridge.CmdContinueBridge(doc, "桥架", 100, 100));
            Assert.Equal("0,0,0,0 1000,0,0,0 1000,1000,0,0", V(((Bridge)doc.Model.Entities.Single()).VertexList));
        }

        [Fact]
        public void CmdContinuePointClassPlacesSymbolsUntilEsc()
        {
            vdDocument doc = new vdDocument();
            Feed(doc, new gPoint(300, 400), new gPoint(700, 400), null);
            // Each click places one PointClass with the text 灯 and radius 60, the last argument.
            // The null ends the loop.
            Assert.True(ActionPointClass.CmdContinuePointClass("", "灯", doc, 100, 60));
            Assert.Equal(new[] { "300,400,灯,60", "700,400,灯,60" }, doc.Model.Entities.Cast<PointClass>().Select(l => l.Origin.x + "," + l.Origin.y + "," + l.TextString + "," + l.Radius));
        }
    }
}
