/*
 * Lets the user draw a BaseLine point by point, with arc, close and undo options. CmdBaseLine asks
 * for a start point and then loops. Each pass runs a fresh ActionBaseLine, whose last vertex
 * follows the cursor, and reads its result: a picked point is appended, and a keyword string
 * either changes the vertex list or ends the loop. Each new action starts from a copy of the
 * current last vertex, so the preview always grows from the end of the line. When the loop ends, a
 * line with at least two vertices is moved from user to world coordinates, added to the layout and
 * drawn.
 */
using System;
using System.Linq;
using MiviTro.Professional.Actions;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Geometry;

namespace CFigureBase
{
    /// <summary>
    /// ActionBaseLine 基础线交互
    /// </summary>
    public class ActionBaseLine : MiviTro.Professional.Actions.ActionEntity
    {

        /// <summary>
        /// Preview figure whose last vertex is the rubber-band point moved by OnMyPositionChanged.
        /// </summary>
        private BaseLine line;
        /// <summary>
        /// The reference point is appended to the given list, so its last entry is the point that
        /// tracks the cursor. The keyword strings let the action finish with a string value for
        /// Arc, Close or Undo.
        /// </summary>
        public ActionBaseLine(gPoint reference, MiviTro.Professional.vdPrimaries.vdLayout layout, MiviTro.Geometry.Vertexes vertexlist) : base(reference, layout)
        {
            line = new BaseLine();
            line.SetUnRegisterDocument(layout.Document);
            line.setDocumentDefaults();
            line.LineAmount = 2;
            line.VertexList = vertexlist;
            line.VertexList.Add(reference);
            SetAcceptedStringValues(new string[] { "Arc;A;a", "Close;C;c", "Undo;U;u" });

        }

        /// <summary>
        /// The preview entity draws the moving segment itself, so the action's own rubber line is
        /// turned off.
        /// </summary>
        public override bool HideRubberLine
        {
            get
            {
                return true;
            }
        }

        public override MiviTro.Professional.vdPrimaries.vdFigure Entity
        {
            get
            {
                return line;
            }

        }

        protected override void OnMyPositionChanged(MiviTro.Geometry.gPoint newPosition)
        {
            // Copies the coordinates into the existing last vertex instead of appending one, so
            // the vertex count stays fixed while the cursor moves.
            line.VertexList[line.VertexList.Count - 1].CopyFrom(newPosition);
        }       
        public override bool needUpdate
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 输入基础线图形
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static BaseLine CmdBaseLine(MiviTro.Professional.vdObjects.vdDocument document)
        {
            document.Prompt("输入起点");

            object p = document.ActionUtility.getUserPoint();

            document.Prompt(null);
            // A cancelled or non-point input ends the command with no figure.
            if (p == null || !(p is gPoint)) return null;
            var point = p as gPoint;

            var line = new BaseLine();
            line.InitializeProperties();
            line.VertexList.Add(point);
            var action = new ActionBaseLine(point, document.ActiveLayOut, line.VertexList);
            document.Prompt("输入下一点  Arc;A;a,Close;C;c, Undo;U;u");
            document.ActionAdd(action);
            document.ActionUtility.SetAcceptedStringValues(new string[] { "Arc;A;a", "Close;C;c", "Undo;U;u" }, null);
            var returnCode = action.WaitToFinish();

            while (returnCode == MiviTro.Actions.StatusCode.ActionSuccedded)
            {
                string option = action.Value as string;
                // Enter or a right click ends the line; Close ends it back at its start point.
                if (option == "" || option == "Close")
                {
                    if (option == "Close") line.VertexList.makeClosed();
                    break;
                }
                // Undo drops the last picked point, never the start point.
                if (option == "Undo" && line.VertexList.Count > 1) line.VertexList.RemoveAt(line.VertexList.Count - 1);
                // Arc asks a point on the arc and then its end; the bulge goes to the arc's start vertex.
                gPoint middle;
                if (option == "Arc" && document.ActionUtility.getUserRefPoint(line.VertexList.Last(), out middle) == MiviTro.Actions.StatusCode.Success)
                {
                    var arc = new MiviTro.Professional.CommandActions.ActionPolyLineSecondArcPt(line.VertexList.Last(), middle, line.VertexList, document.ActiveLayOut);
                    document.ActionAdd(arc);
                    if (arc.WaitToFinish() == MiviTro.Actions.StatusCode.Success && arc.Value is Vertex)
                    {
                        line.VertexList.Last().Bulge = ((Vertex)arc.Value).Bulge;
                        line.VertexList.Add(new gPoint((Vertex)arc.Value));
                    }
                }
                // A null string means the action returned a point, which becomes the new end
                // vertex; after Undo or Arc nothing more is appended here.
                if (option == null) line.VertexList.Add((gPoint)action.Value);
                action = new ActionBaseLine(new gPoint(line.VertexList.Last()), document.ActiveLayOut, line.VertexList); //here the action point is assigned to the last point of the generated polyline.
                document.ActionAdd(action);
                returnCode = action.WaitToFinish();

            }

            // A start point on its own, for example when the user ends the line at once, is not a
            // line, so nothing is added to the document.
            if (line.VertexList.Count < 2) return null;
            document.ActionLayout.Entities.AddItem(line);
            line.setDocumentDefaults();
            // Picked points are in user coordinates; the world matrix is applied only once, after
            // all vertices are final.
            line.Transformby(document.User2WorldMatrix);
            document.ActionDrawFigure(line);
            return line;
        }
    }
}
