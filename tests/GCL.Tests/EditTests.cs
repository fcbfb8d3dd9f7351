/*
 * Moves a pipe with three vertices and then copies it with CadOperate alone. Each action the
 * document starts takes its next point from a queue through ActionStart, and a null entry cancels
 * it as Esc would. The move from (0,0) to (100,200) shifts every vertex by (100,200). The copy
 * from (1100,200) to (1100,1200) adds one copy 1000 higher, and the null then ends the copying.
 */
using System.Collections.Generic;
using System.Linq;
using CFigureBase;
using DevComponents.DotNetBar.Controls;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using PelteDor;
using PelteDor.Story;
using Xunit;

namespace GCL.Tests
{
    /// <summary>Editing (PelteDor's CadOperate) of a pipe that ManualDrawEntity drew, joined to the control as ActiveStory joins them.</summary>
    public class EditTests
    {
        [Fact]
        public void PipeMovedThenCopiedUntilEsc()
        {
            using (MiviTroBaseControl vDraw = new MiviTroBaseControl())
            {
                vDraw.EnsureDocument();
                vdDocument doc = vDraw.ActiveDocument;
                CadOperate cad = new CadOperate(vDraw) { txt_Command = new TextBoxDropDown() };
                BaseLine pipe = new ManualDrawEntity(vDraw, new CommonControl()).InsertInitBaseLine(new gPoints { new gPoint(0, 0), new gPoint(1000, 0), new gPoint(1000, 500) });
                vdSelection sel = doc.Selections.Add("GRIPSELSET");
                sel.AddItem(pipe, true, vdSelection.AddItemCheck.Nochecking);
                // Clicks answer the points asked; Esc (null) ends the copy as ActiveStory's Esc does, clearing ActName.
                Queue<gPoint> clicks = new Queue<gPoint>(new[] { new gPoint(0, 0), new gPoint(100, 200), new gPoint(1100, 200), new gPoint(1100, 1200), null });
                // Each action that starts pulls one answer; Assert.Empty below proves that all
                // five answers were taken, so the copy asked exactly once more before Esc.
                doc.ActionStart += delegate (object sender, string name, ref bool cancel)
                {
                    gPoint p = clicks.Count > 0 ? clicks.Dequeue() : null;
                    if (p != null) ((BaseAction)sender).Click(p);
                    else { cad.ActName = ""; ((BaseAction)sender).Cancel(); }
                };
                cad.Move(sel);
                cad.ContinueCopy(sel);
                Assert.Empty(clicks);
                Assert.Equal(new[] { "100,200 1100,200 1100,700", "100,1200 1100,1200 1100,1700" },
                    doc.Model.Entities.OfType<BaseLine>().Where(l => !l.Deleted).Select(l => string.Join(" ", l.VertexList.Select(v => v.x + "," + v.y))));
            }
        }
    }
}
