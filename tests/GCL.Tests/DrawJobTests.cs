/*
 * Runs the story's drawing commands against a scripted queue of answers and then checks the
 * figures left in the model. Story attaches a handler to the document's ActionStart event. The
 * handler takes one queued answer each time an action begins and applies it as a click, typed
 * text, a callback, a computed click or an Escape key. The queue sits on the form's Tag, so Choose
 * and the test bodies can append answers later through the story alone. Choose queues an Escape
 * before it selects a component, and most tests then compare Figures' strings with the expected
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CFigureBase;
using CGCLDataService;
using GCLControls;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdObjects;
using PelteDor.Story;
using WelmeDex;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The drawing commands of ActiveStory (its tool bar's handlers, posted to DefWndProc) on a component of the shipped templates.</summary>
    public class DrawJobTests
    {
        /// <summary>The fixture's drawing with the component of the template chosen in the component tree; each point the drawing asks for is answered by the next answer: a point is a click, a string is typed (Enter), an Action runs instead (a button), a Func is done before its point is clicked, null is Esc.</summary>
        internal static ActiveStory Story(StoryFixture f, int templateId, params object[] answers)
        {
            ActiveStory story = f.Story;
            // Answers are consumed first in, first out; Choose reaches this same queue again
            // through story.FindForm().Tag.
            Queue<object> q = new Queue<object>();
            f.Form.Tag = q;
            // Subscribed before Choose runs, so the drawing that the component choice starts is
            // answered by this handler too; each action start consumes exactly one answer.
            Doc(story).ActionStart += delegate (object sender, string name, ref bool cancel)
            {
                // An empty queue gives null, which falls through to the Escape branch, so a prompt
                // that has no scripted answer ends the command instead of waiting.
                object a = q.Count > 0 ? q.Dequeue() : null;
                // The gPoint test comes first; the Func branch evaluates the function at the
                // moment of the prompt and clicks the point it returns.
                if (a is gPoint) ((BaseAction)sender).Click((gPoint)a);
                else if (a is string) ((BaseAction)sender).TypeString((string)a);
                else if (a is Action) ((Action)a)();
                else if (a is Func<gPoint>) ((BaseAction)sender).Click(((Func<gPoint>)a)());
                else ProgramFixture.Call(story, "vDraw1_KeyDown", null, new KeyEventArgs(Keys.Escape));
                // Pumps the message loop so the work triggered by this answer is processed before
                // the event returns.
                Application.DoEvents();
            };
            // Runs before the answers are queued: the null that Choose enqueues is the only item
            // and is eaten by the drawing the choice starts, so every caller answer remains for
            // the command the test issues next.
            Choose(story, templateId);
            foreach (object a in answers) q.Enqueue(a);
            return story;
        }

        /// <summary>A component of the template added and chosen in the component tree; the drawing it starts by itself is ended with Esc.</summary>
        internal static GCLDataSet.UBaseDataRow Choose(ActiveStory story, int templateId)
        {
            Application.DoEvents();
            // Creates the component row for the template in the story's own DataSet; the row is
            // returned so callers can put it into a group.
            GCLDataSet.UBaseDataRow c = StoryFixture.Component(story.DataSet, templateId, null);
            ((Queue<object>)story.FindForm().Tag).Enqueue(null);
            // The row is carried in the node's Tag, imitating a selection in the component tree.
            story.CompBaseRowChangedEvent(new TreeNode(c.Name) { Tag = c });
            Application.DoEvents();
            return c;
        }

        /// <summary>
        /// Reads the story's vDraw1 field by name and returns that control's active document;
        /// Story, Figures and several tests reach the model and the command state through it.
        /// </summary>
        internal static vdDocument Doc(ActiveStory story)
        {
            return ((MiviTroBaseControl)ProgramFixture.Field(story, "vDraw1")).ActiveDocument;
        }

        /// <summary>Shows the whole drawing and checks that its pipes are painted in their component's colour (ppColor 33023, orange), not the default white.</summary>
        internal static void AssertOrange(MiviTroBaseControl c)
        {
            // The zoom must come before the capture, because only the visible part of the drawing
            // ends up in the bitmap.
            c.ActiveDocument.CommandAction.Zoom("E", null, null);
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, c.Width, c.Height));
                // Samples one column at a quarter of the width and passes if any pixel there is
                // orange-ish: red above 150, blue below 50 and green at least 60 under red. For
                // example (255,128,0) passes because 128 < 195, while white fails on blue.
                Assert.Contains(Enumerable.Range(0, c.Height).Select(y => bmp.GetPixel(c.Width / 4, y)), p => p.R > 150 && p.B < 50 && p.G < p.R - 60);
            }
        }

        /// <summary>The figures drawn: type, component, vertices (x,y,z).</summary>
        internal static string[] Figures(ActiveStory story)
        {
            // Pumps messages first so figures created by the last command are already in the model
            // when it is read.
            Application.DoEvents();
            // Deleted figures are skipped. BaseLine subclasses keep their own type name, such as
            // Bridge or CLine in TrayAndDuct. A line with TypeID 1 from (0,0) to (1000,0) prints
            // "BaseLine 1:0,0,0 1000,0,0".
            return Doc(story).Model.Entities.OfType<MiviTro.Professional.vdPrimaries.vdFigure>().Where(f => !f.Deleted).Select(f =>
                f is BaseLine ? f.GetType().Name + " " + ((BaseLine)f).TypeID + ":" + string.Join(" ", ((BaseLine)f).VertexList.Select(v => P(v)))
                : f is PointClass ? "PointClass " + ((PointClass)f).TypeID + ":" + P(((PointClass)f).Origin)
                : f.GetType().Name).ToArray();
        }

        private static string P(gPoint p)
        {
            // The "0.###" format rounds to three decimals and drops trailing zeros, so 100.0
            // prints as 100 and 1.23456 prints as 1.235; z is included even for flat figures.
            return p.x.ToString("0.###") + "," + p.y.ToString("0.###") + "," + p.z.ToString("0.###");
        }

        [Fact]
        public void Point()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // Two clicks place two points; the queued null then escapes the third prompt.
                ActiveStory story = Story(f, 6, new gPoint(100, 200), new gPoint(300, 200), null);
                story.PointComp();
                Assert.Equal(new[] { "PointClass 1:100,200,0", "PointClass 1:300,200,0" }, Figures(story));
            }
        }

        [Fact]
        public void Line()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // Four clicks give two separate segments: LineComp takes the points in pairs
                // instead of chaining from the previous end.
                ActiveStory story = Story(f, 3, new gPoint(0, 0), new gPoint(1000, 0), new gPoint(2000, 0), new gPoint(2000, 500), null);
                story.LineComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:2000,0,0 2000,500,0" }, Figures(story));
                AssertOrange((MiviTroBaseControl)ProgramFixture.Field(story, "vDraw1"));
            }
        }

        [Fact]
        public void Polyline()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Story(f, 3, "0,0", new gPoint(1000, 0), "@0,500", null);   // typed points: absolute, then from the last one
                story.PLineComp();
                // The polyline is stored as one BaseLine per segment, each one starting where the
                // previous segment ended.
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0", "BaseLine 1:1000,0,0 1000,500,0" }, Figures(story));
            }
        }

        [Fact]
        public void Arc()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Story(f, 3, new gPoint(0, 0), new gPoint(500, 500), new gPoint(1000, 0), null);
                story.ArcComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0" }, Figures(story));
                // The arc through three points is stored as a single BaseLine between its ends;
                // the curve is kept in the first vertex's bulge, where -1 is a half circle turning
                // clockwise, here over the top from (0,0) to (1000,0).
                Assert.Equal(-1, Doc(story).Model.Entities.OfType<BaseLine>().Single().VertexList[0].Bulge, 6);
            }
        }

        [Fact]
        public void PointAndLine()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // the length asked after the second point (frmLength, modal) is typed as 1500 and confirmed
                ProgramFixture.Answer<frmLength>(len => { len.Length = 1500; len.DialogResult = DialogResult.OK; });
                // Only two clicks are scripted: a start and a direction point; the dialog's 1500
                // sets the length, so the end lands at 1500 rather than at the clicked 1000.
                ActiveStory story = Story(f, 3, new gPoint(0, 0), new gPoint(1000, 0), null);
                story.PointLineComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1500,0,0" }, Figures(story));
            }
        }

        [Fact]
        public void TwoPointLine()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // The answers for both commands are queued up front and consumed in order by
                // whichever actions start next.
                ActiveStory story = Story(f, 6, new gPoint(0, 0), new gPoint(1000, 0), null, new gPoint(0, 0), new gPoint(1000, 0), null);
                story.PointComp();
                // Called here only for its DoEvents, so PointComp finishes before the next
                // component is chosen.
                Figures(story);
                Choose(story, 3);
                story.P2LineComp();
                // The line joins the two existing points, and both points stay in the model.
                Assert.Equal(new[] { "PointClass 1:0,0,0", "PointClass 1:1000,0,0", "BaseLine 2:0,0,0 1000,0,0" }, Figures(story));
            }
        }

        [Fact]
        public void Riser()
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Story(f, 3, new gPoint(500, 500), null);
                story.VerticalLineComp();
                // One click places the riser: it runs straight up at the clicked x and y, from z 0
                // to z 3000.
                Assert.Equal(new[] { "BaseLine 1:500,500,0 500,500,3000" }, Figures(story));
            }
        }

        [Theory]
        [InlineData(12, "Bridge")]   // tray
        [InlineData(18, "CLine")]    // duct
        public void TrayAndDuct(int templateId, string figure)
        {
            using (StoryFixture f = new StoryFixture())
            {
                ActiveStory story = Story(f, templateId, new gPoint(0, 0), new gPoint(1000, 0), null);
                story.PLineComp();
                // The same two clicks give a figure whose type depends only on the template: 12
                // gives a Bridge and 18 gives a CLine.
                Assert.Equal(new[] { figure + " 1:0,0,0 1000,0,0" }, Figures(story));
            }
        }

        [Fact]
        public void CancelButton()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // Declared first so the lambda can capture the variable; the lambda reads it only
                // when it runs, which is after Story has assigned it.
                ActiveStory story = null;
                // The Action is the third answer, so the cancel button is pressed at the prompt
                // for the polyline's next point.
                story = Story(f, 3, new gPoint(0, 0), new gPoint(1000, 0), (Action)(() => ProgramFixture.Call(story, "btn_Cancel_Click", null, EventArgs.Empty)));
                story.PLineComp();
                Assert.Equal(new[] { "BaseLine 1:0,0,0 1000,0,0" }, Figures(story));
                // No open command loops remain after the cancel, and the segment drawn before it
                // is kept.
                Assert.Equal(0, Doc(story).CommandAction.OpenLoops);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CableAlongTray(bool inGroup)
        {
            // The finally block restores the static lay-style flag even when an assertion fails,
            // so other tests are not affected.
            using (StoryFixture f = new StoryFixture())
            try
            {
                ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle = false; // the lay style dialog's "don't show again"
                // a lamp at the far end of a tray, then a cable drawn from a point on the tray
                ActiveStory story = Story(f, 14, new gPoint(3000, 0), null);
                story.PointComp();
                Choose(story, 12);
                // Story's answers are used up by now, so further answers go straight onto the
                // form's queue: the tray runs from (0,0) to the lamp at (3000,0).
                foreach (object a in new object[] { new gPoint(0, 0), new gPoint(3000, 0), null }) ((Queue<object>)f.Form.Tag).Enqueue(a);
                story.PLineComp();
                // the cable chosen alone, or in a component group (构件组 tab)
                GCLDataSet ds = story.DataSet;
                // Template 9 is chosen; its row is kept so it can be added to a group.
                GCLDataSet.UBaseDataRow cable = Choose(story, 9);
                if (inGroup)
                {
                    // A group is created and the chosen component is added as its only member.
                    GCLDataSet.UCompGroupRow group = ds.UCompGroup.NewUCompGroupRow();
                    ds.UCompGroup.Rows.Add(group);
                    ds.UCompGroupProperty.Rows.Add(null, group.ID, cable.ID, "2", null, null, null, null, null, 1, true);
                    typeof(ActiveStory).GetField("m_curOperateIsGroup", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(story, true);
                    ((Queue<object>)f.Form.Tag).Enqueue(null);
                    // A null is queued before the group change, as Choose does for its own
                    // selection, so the cable's points queued below stay for the cable command.
                    story.CompGroupChangedEvent(new TreeNode { Tag = group });
                    Application.DoEvents();
                }
                foreach (object a in new object[] { new gPoint(0, 0), new gPoint(0, 2000), null }) ((Queue<object>)f.Form.Tag).Enqueue(a);
                // The handler btn_画线穿桥架_MouseDown is called directly by name with a null sender
                // and null event args.
                ProgramFixture.Call(story, "btn_画线穿桥架_MouseDown", null, null);
                // the cable drawn, and one along the tray from the lamp's edge to it, of a new component laid along trays
                Assert.Equal(new[] { "PointClass 1:3000,0,0", "Bridge 2:0,0,0 3000,0,0", "BaseLine 3:0,0,0 0,2000,0", "BaseLine 4:2893.934,0,0 0,0,0" }, Figures(story));
            }
            finally { ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle = true; }
        }

        [Fact]
        public void CableAlongEitherOfTwoTraysAtThePoint()
        {
            using (StoryFixture f = new StoryFixture())
            try
            {
                ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle = false;
                // two trays in a line, apart, both at the point 0,0: one leads to a lamp, the other to two
                ActiveStory story = Story(f, 14, new gPoint(3000, 0), new gPoint(-1500, 0), new gPoint(-3000, 0), null);
                story.PointComp();
                Choose(story, 12);
                // This tray starts 50 units right of the origin and runs to the lamp at 3000; the
                // second tray mirrors it to the left, so a cable starting at (0,0) is 50 units
                // from either tray end.
                foreach (object a in new object[] { new gPoint(50, 0), new gPoint(3000, 0), null }) ((Queue<object>)f.Form.Tag).Enqueue(a);
                story.PLineComp();
                Figures(story);
                foreach (object a in new object[] { new gPoint(-50, 0), new gPoint(-3000, 0), null }) ((Queue<object>)f.Form.Tag).Enqueue(a);
                story.PLineComp();
                Choose(story, 9);
                // every lamp reached is offered in the list; the first is taken
                int offered = 0;
                // The frmSelPdx answer is registered before the command runs. It records how many
                // entries the list holds, selects the first one and presses the select button.
                ProgramFixture.Answer<frmSelPdx>(d =>
                {
                    ListView list = (ListView)ProgramFixture.Field(d, "list_Pdx");
                    offered = list.Items.Count;
                    list.Items[0].Selected = true;
                    ProgramFixture.Call(d, "btn_Sel_Click", null, EventArgs.Empty);
                });
                foreach (object a in new object[] { new gPoint(0, 0), new gPoint(0, 2000), null }) ((Queue<object>)f.Form.Tag).Enqueue(a);
                ProgramFixture.Call(story, "btn_画线穿桥架_MouseDown", null, null);
                // Called for its DoEvents, so the command finishes before the count is checked.
                Figures(story);
                // Three entries: one lamp on the right tray and two on the left, which shows that
                // both trays were searched.
                Assert.Equal(3, offered);
            }
            finally { ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle = true; }
        }

        [Fact]
        public void Elevation()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // The global is saved and then restored in finally, because it is static state
                // shared with other tests.
                bool shown = GGlobal.IsShowSetHeight;
                GGlobal.IsShowSetHeight = true;
                try
                {
                    ActiveStory story = Story(f, 3);
                    story.SetShowFrmHeight(true);
                    // The height form is read from the story's frmHeight field to confirm that
                    // SetShowFrmHeight displayed it.
                    frmHeight height = (frmHeight)ProgramFixture.Field(story, "frmHeight");
                    Assert.True(height.Visible);
                    ((TextBox)ProgramFixture.Field(height, "txt_StartHeight")).Text = "300";
                    // Enter is delivered by calling the text box's KeyDown handler directly, which
                    // commits the typed 300.
                    ProgramFixture.Call(height, "txt_StartHeight_KeyDown", null, new KeyEventArgs(Keys.Enter));
                    ((Queue<object>)f.Form.Tag).Enqueue(new gPoint(0, 0));
                    ((Queue<object>)f.Form.Tag).Enqueue(new gPoint(1000, 0));
                    story.LineComp();
                    // Both ends sit at z 300, so the entered start height was applied to the line.
                    Assert.Equal(new[] { "BaseLine 1:0,0,300 1000,0,300" }, Figures(story));
                }
                finally { GGlobal.IsShowSetHeight = shown; }
            }
        }
    }
}
