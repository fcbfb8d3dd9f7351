/*
 * Each test builds a 200 by 100 pixel MiviTroBaseControl and drives it through file round trips,
 * drag entry, an interactive line command and zoom extents. NewControl calls EnsureDocument so
 * that ActiveDocument exists; the drag test builds a bare control to check what happens without a
 * document. Shapes turns the model into one string, so drawings are compared as text. The
 * line-command test supplies its clicks and the Esc key from inside the ActionStart event, posting
 * each one with BeginInvoke so that it runs after the command starts waiting for input.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The drawing control (011) on the engine stand-in: its files, its view, and actions fed by its mouse and keys.</summary>
    public class ControlTests
    {
        private static MiviTroBaseControl NewControl()
        {
            MiviTroBaseControl c = new MiviTroBaseControl { Size = new Size(200, 100) };
            c.EnsureDocument();
            return c;
        }

        private static string Shapes(vdDocument doc)
        {
            return string.Join(" ", doc.Model.Entities.Cast<vdFigure>().Where(f => !f.Deleted).Select(f =>
                f is vdLine ? "line " + ((vdLine)f).StartPoint.x + "," + ((vdLine)f).StartPoint.y + "-" + ((vdLine)f).EndPoint.x + "," + ((vdLine)f).EndPoint.y
                : f is vdCircle ? "circle " + ((vdCircle)f).Center.x + "," + ((vdCircle)f).Center.y + " r" + ((vdCircle)f).Radius : f.GetType().Name));
        }

        [Fact]
        public void DxfVdfAndVdclOpenThroughTheControl()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ctl" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (MiviTroBaseControl c = NewControl())
            {
                vdDocument doc = c.ActiveDocument;
                doc.CommandAction.CmdLine(new gPoints { new gPoint(1, 2), new gPoint(30, 40) });
                doc.CommandAction.CmdCircle(new gPoint(5, 5), 2.5);
                string expected = Shapes(doc);
                Assert.Equal("line 1,2-30,40 circle 5,5 r2.5", expected);
                // Each format is saved, then reopened in a second control, and must reproduce the
                // same summary string.
                foreach (string ext in new[] { ".dxf", ".vdf", ".vdcl" })
                {
                    string file = Path.Combine(dir, "d" + ext);
                    Assert.True(doc.SaveAs(file), ext);
                    using (MiviTroBaseControl other = NewControl())
                    {
                        Assert.True(other.ActiveDocument.Open(file), ext);
                        Assert.Equal(expected, Shapes(other.ActiveDocument));
                    }
                }
                Assert.True(doc.CommandAction.Undo(""));   // the circle goes: saved over the larger file, the file is what a new one would be
                Assert.True(doc.SaveAs(Path.Combine(dir, "d.vdf")));
                Assert.True(doc.SaveAs(Path.Combine(dir, "new.vdf")));
                // Both files are written from the same one-line drawing. Equal bytes show that
                // saving over the older two-entity d.vdf keeps nothing of its former contents.
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "new.vdf")), File.ReadAllBytes(Path.Combine(dir, "d.vdf")));
                string bad = Path.Combine(dir, "bad.vdf");
                File.WriteAllText(bad, "not a drawing");
                // Text that is not a drawing makes Open return false rather than throw.
                Assert.False(doc.Open(bad));
                Assert.True(doc.SaveAs(bad));   // the failed read leaves the file free to save over
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DragEnteringBeforeADocumentIsSetIsNotTaken()
        {
            using (MiviTroBaseControl c = new MiviTroBaseControl())
            {
                // The drag offers Copy, and the effect starts as None. The control must leave it
                // at None because it has no document yet.
                DragEventArgs e = new DragEventArgs(new DataObject("text"), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
                ProgramFixture.Call(c, "OnDragEnter", e);
                Assert.Equal(DragDropEffects.None, e.Effect);
            }
        }

        [Fact]
        public void LineCommandTakesTwoClicksThenEscAndUndoes()
        {
            using (MiviTroBaseControl c = NewControl())
            {
                vdDocument doc = c.ActiveDocument;
                // BeginInvoke needs a window handle, so the handle is created before the command
                // posts its input.
                c.CreateControl();
                doc.ViewCenter = new gPoint(0, 0);
                doc.ViewSize = 100;  // 100 pixels high: one drawing unit a pixel, (0,0) at pixel (100,50)
                // With the view set above, pixel (150,30) maps to drawing point (50,20) and pixel
                // (50,80) to (-50,-30), which gives the expected line.
                Point[] clicks = { new Point(150, 30), new Point(50, 80) };
                int started = 0;
                c.ActionStart += delegate (object sender, string name, ref bool cancel)
                {
                    // n takes the count before it goes up, so each posted callback keeps its own
                    // index. The first two calls click, and the third sends Esc.
                    int n = started++;
                    c.BeginInvoke((Action)(() =>
                    {
                        if (n < clicks.Length) ProgramFixture.Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, clicks[n].X, clicks[n].Y, 0));
                        else ProgramFixture.Call(c, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                    }));
                };
                Assert.True(doc.CommandAction.CmdLine(null));
                Assert.Equal(3, started);
                Assert.Equal("line 50,20--50,-30", Shapes(doc));
                // Once Esc ends the command, no input loop may remain open. The single undo then
                // removes the whole line.
                Assert.Equal(0, doc.CommandAction.OpenLoops);
                Assert.True(doc.CommandAction.Undo(""));
                Assert.Equal("", Shapes(doc));
            }
        }

        [Fact]
        public void ZoomExtentsPaintsTheWholeDrawingInTheView()
        {
            using (MiviTroBaseControl c = NewControl())
            {
                vdDocument doc = c.ActiveDocument;
                doc.CommandAction.CmdLine(new gPoints { new gPoint(1000, 1000), new gPoint(5000, 1500) });
                // The line lies far outside the default view, so "E" has to move and scale the
                // view to fit it.
                doc.CommandAction.Zoom("E", null, null);
                using (Bitmap bmp = new Bitmap(200, 100))
                {
                    c.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 100));
                    Box view = doc.ActiveRender.ClipBounds, box = doc.Model.Entities.GetBoundingBox(true, true);
                    Assert.True(view.Left <= box.Left && view.Right >= box.Right && view.Bottom <= box.Bottom && view.Top >= box.Top);
                    // The view must contain the whole box and be less than 1.2 times its width.
                    // For a box 4000 units wide, the view must be under 4800.
                    Assert.True(view.Width < box.Width * 1.2);
                    Color bk = bmp.GetPixel(0, 0);
                    // At least one pixel on the middle row must differ from the corner's
                    // background colour, which shows that the line was actually painted.
                    Assert.Contains(Enumerable.Range(0, 200), x => bmp.GetPixel(x, 50) != bk);
                }
            }
        }
    }
}
