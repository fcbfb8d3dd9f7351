// Part of the engine stand-in (stubs/MiviTro): the document's drawing commands. Given all their values the drawing and editing
// commands work on the active layout. A missing point of the line, rectangle, move, copy, pan and zoom window commands is asked
// from the user (clicks on the control, typed text; Esc cancels); other missing values, dialogs and 3D commands end with false.
using System;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.ActionUtilities
{
    public class vdCommandAction
    {
        private readonly vdDocument mDocument;

        public vdCommandAction(vdDocument document) { mDocument = document; }

        private int mLoops;

        /// <summary>The given point, or one the user picks (with a rubber line from <paramref name="reference"/>); null on cancel.</summary>
        private gPoint Ask(object given, gPoint reference)
        {
            if (given is gPoint) return (gPoint)given;
            gPoint p;
            mLoops++;
            try
            {
                MiviTro.Actions.StatusCode sc = reference == null ? mDocument.ActionUtility.getUserPoint(out p) : mDocument.ActionUtility.getUserRefPoint(mDocument.World2UserMatrix.Transform(reference), out p);
                return sc == MiviTro.Actions.StatusCode.Success ? mDocument.User2WorldMatrix.Transform(p) : null;
            }
            finally { mLoops--; }
        }

        private bool Add(vdFigure f)
        {
            f.SetUnRegisterDocument(mDocument);
            f.setDocumentDefaults();
            return mDocument.ActiveLayOut.Entities.AddItem(f);
        }

        private static vdSelection Set(object o)
        {
            vdSelection set = o as vdSelection;
            if (set != null || !(o is vdFigure)) return set;
            set = new vdSelection();
            set.AddItem((vdFigure)o, true, vdSelection.AddItemCheck.Nochecking);
            return set;
        }

        private bool Transform(object selSet, Matrix m)
        {
            vdSelection set = Set(selSet);
            if (set == null || m == null) return false;
            set.Transformby(m);
            return true;
        }

        private static Matrix Move(object from, object to)
        {
            gPoint a = from as gPoint, b = to as gPoint;
            if (a == null || b == null) return null;
            Matrix m = new Matrix();
            m.TranslateMatrix(b.x - a.x, b.y - a.y, b.z - a.z);
            return m;
        }

        private static Matrix About(object basePoint, Action<Matrix> transform)
        {
            gPoint p = basePoint as gPoint;
            if (p == null) return null;
            Matrix m = new Matrix();
            m.TranslateMatrix(-p.x, -p.y, -p.z);
            transform(m);
            m.TranslateMatrix(p);
            return m;
        }

        /// <summary>Lines through the points; with none given, through the points the user picks until Enter, a right click or Esc.</summary>
        public bool CmdLine(object points)
        {
            gPoints pts = points as gPoints;
            if (points == null)
            {
                pts = new gPoints();
                mLoops++;
                try
                {
                    for (gPoint p = Ask(null, null); p != null; p = Ask(null, pts[pts.Count - 1]))
                    {
                        pts.Add(p);
                        if (pts.Count > 1) { Add(new vdLine { StartPoint = new gPoint(pts[pts.Count - 2]), EndPoint = new gPoint(p) }); mDocument.Redraw(false); }
                    }
                }
                finally { mLoops--; }
                return pts.Count > 1;
            }
            if (pts == null || pts.Count < 2) return false;
            for (int i = 0; i + 1 < pts.Count; i++) Add(new vdLine { StartPoint = new gPoint(pts[i]), EndPoint = new gPoint(pts[i + 1]) });
            return true;
        }

        public bool CmdPolyLine(object points)
        {
            gPoints pts = points as gPoints;
            if (pts == null || pts.Count < 2) return false;
            vdPolyline pl = new vdPolyline();
            foreach (gPoint p in pts) pl.VertexList.Add(new Vertex(p.x, p.y, p.z, 0.0));
            return Add(pl);
        }

        public bool CmdCircle(object center, object radius)
        {
            return center is gPoint && radius is double && Add(new vdCircle { Center = new gPoint((gPoint)center), Radius = (double)radius });
        }

        /// <summary>An arc; the angles are in degrees.</summary>
        public bool CmdArc(object center, object radius, object startAngle, object endAngle)
        {
            if (!(center is gPoint && radius is double && startAngle is double && endAngle is double)) return false;
            return Add(new vdArc { Center = new gPoint((gPoint)center), Radius = (double)radius, StartAngle = Globals.DegreesToRadians((double)startAngle), EndAngle = Globals.DegreesToRadians((double)endAngle) });
        }

        public bool CmdPoint(object point) { return point is gPoint && Add(new vdPoint { InsertionPoint = new gPoint((gPoint)point) }); }

        public bool CmdRect(object point1, object point2)
        {
            gPoint a = Ask(point1, null), b = a == null ? null : Ask(point2, a);
            if (a == null || b == null) return false;
            return Add(new vdRect { InsertionPoint = new gPoint(Math.Min(a.x, b.x), Math.Min(a.y, b.y), a.z), Width = Math.Abs(b.x - a.x), Height = Math.Abs(b.y - a.y) });
        }

        /// <summary>A text; the rotation is in degrees.</summary>
        public bool CmdText(object text, object insertionPoint, object rotation)
        {
            if (!(text is string && insertionPoint is gPoint)) return false;
            vdText t = new vdText { TextString = (string)text, InsertionPoint = new gPoint((gPoint)insertionPoint), Rotation = rotation is double ? Globals.DegreesToRadians((double)rotation) : 0.0 };
            Add(t);
            if (mDocument.ActiveTextStyle != null && mDocument.ActiveTextStyle.Height > 0.0) t.Height = mDocument.ActiveTextStyle.Height;
            return true;
        }

        public bool CmdErase(object selSet)
        {
            vdSelection set = Set(selSet);
            if (set == null) return false;
            foreach (vdFigure f in set) f.Deleted = true;
            return true;
        }

        public bool CmdMove(object selSet, object from, object to)
        {
            if (Set(selSet) == null) return false;
            gPoint a = Ask(from, null);
            return a != null && Transform(selSet, Move(a, Ask(to, a)));
        }

        public bool CmdCopy(object selSet, object from, object to)
        {
            vdSelection set = Set(selSet);
            Matrix m = Move(from, to);
            if (set == null || m == null) return false;
            foreach (vdFigure f in set)
            {
                vdFigure copy = (vdFigure)f.Clone(mDocument);
                mDocument.ActiveLayOut.Entities.AddItem(copy);
                copy.Transformby(m);
            }
            return true;
        }

        /// <summary>Turns the figures about basePoint; the rotation is in degrees.</summary>
        public bool CmdRotate(object selSet, object basePoint, object rotation)
        {
            return rotation is double && Transform(selSet, About(basePoint, m => m.RotateZMatrix(Globals.DegreesToRadians((double)rotation))));
        }

        public bool CmdScale(object selSet, object basePoint, object scale)
        {
            return scale is double && Transform(selSet, About(basePoint, m => m.ScaleMatrix((double)scale, (double)scale, (double)scale)));
        }

        public bool Cmd3dFace(object vertexes) { return false; }
        public bool Cmd3DMesh(object m, object n, object vertexes) { return false; }
        public bool CmdArrayPolar(object selSet, object center, object count, object fillAngle, object rotate) { return false; }
        public bool CmdArrayRectangular(object selSet, object rows, object columns, object rowDist, object columnDist) { return false; }
        public bool CmdBox3d(object origin, object length, object width, object height, object rotation) { return false; }
        /// <summary>The commands waiting for input (0 when none runs).</summary>
        public int OpenLoops { get { return mLoops > 0 ? mLoops : mDocument.ActiveAction != null ? 1 : 0; } }
        public bool CmdBreak(object entity, object first, object second) { return false; }
        public bool CmdClipCopy(object selSet) { return false; }
        public bool CmdClipCut(object selSet) { return false; }
        public bool CmdClipPaste(object insertionPoint) { return false; }
        public bool CmdCone(object center, object baseRadius, object topRadius, object height, object segments) { return false; }
        public bool CmdDim(object type, object defPoints, object position, double rotation) { return false; }
        public bool CmdDimStyleDialog() { return false; }
        public bool CmdEllipse(object center, object axis1, object axis2Length) { return false; }
        public bool CmdExplode(object selSet) { return false; }
        public bool CmdExtend(object bounds, object entity) { return false; }
        public bool CmdFillet(object entity1, object entity2) { return false; }
        public bool CmdImage(string fileName, object insertionPoint) { return false; }
        public bool CmdInsert(object blockName, object insertionPoint, object scaleX, object scaleY, object angle) { return false; }
        public bool CmdInsertBlockDialog() { return false; }
        public bool CmdMakeBlock(object blockName, object insertionPoint, object selSet) { return false; }
        public bool CmdMirror(object selSet, object point1, object point2, object keepSource) { return false; }
        public bool CmdOffset(object entity, object dist, object side) { return false; }
        public bool CmdPlineToMesh(object polyline, object thickness, object edgeVisibility) { return false; }
        public bool CmdPointStyleDlg() { return false; }
        public bool CmdPrintDialog(object windowPoints, object scale) { return false; }
        public bool CmdRotate3d(object axis, object selSet, object axisPoints, object angle) { return false; }
        public bool CmdSelect(object mode) { return false; }
        public bool CmdSphere(object center, object radius, object longitudinal, object latitudinal) { return false; }
        public bool CmdStretch(object selSet, object window1, object window2, object from, object to) { return false; }
        public bool CmdTextStyle(object name, object fontFile, object height, object width) { return false; }
        public bool CmdTrim(object bounds, object entity) { return false; }
        public bool CmdWriteBlock(object selSetOrBlockName, object origin, object fileName) { return false; }
        public bool CmdXref(string option, string name, gPoint insertionPoint, double[] scales, double rotation, short toBack) { return false; }
        public int DoDragDrop(object selSet, object dropEffect, object basePoint, int imageWidth, int imageHeight, int flag) { return 0; }
        public bool LookAt(object camera, object target) { return false; }
        public bool UCS(object origin, object xPoint, object yPoint) { return false; }
        public bool UCSWorld() { return false; }
        /// <summary>"begin" and "end" enclose changes undone as one step; anything else takes back the last step.</summary>
        public bool Undo(string option)
        {
            string o = (option ?? "").ToLowerInvariant();
            if (o == "begin" || o == "end") { mDocument.UndoHistory.StoreUndoGroup(o == "begin"); return true; }
            bool done = mDocument.UndoHistory.Undo();
            mDocument.Redraw(true);
            return done;
        }
        public bool View3D(object arguments) { return false; }
        public void AddAttribute() { }
        public void bHatch() { }
        /// <summary>Cancels the action waiting for input, as Esc does.</summary>
        public void Cancel() { if (mDocument.ActiveAction != null) mDocument.ActiveAction.Cancel(); }
        public void Cancel1() { }
        public void EditAttrib(object entity) { }
        public void InitUserGetString(object codePage, string locale, string accepted) { }
        public void LayerControl() { }
        /// <summary>Moves the view by the distance between two points the user picks.</summary>
        public void Pan()
        {
            gPoint a = Ask(null, null), b = a == null ? null : Ask(null, a);
            if (b == null) return;
            gPoint va = mDocument.ActiveLayOut.World2ViewMatrix.Transform(a), vb = mDocument.ActiveLayOut.World2ViewMatrix.Transform(b);
            mDocument.ActiveLayOut.Pan(vb.x - va.x, vb.y - va.y);
            mDocument.Redraw(true);
        }

        public void Redo() { mDocument.UndoHistory.Redo(); mDocument.Redraw(true); }

        /// <summary>Recomputes every figure of the active layout and paints again.</summary>
        public void RegenAll()
        {
            foreach (vdFigure f in mDocument.ActiveLayOut.Entities) f.Update();
            mDocument.Redraw(true);
        }

        /// <summary>
        /// Changes the view of the active layout: "E" the figures' extents, "A" those and the
        /// limits, "W" the window between two corners (picked by the user when not given as points),
        /// "S" DblInput (or a number given as the first corner) times bigger.
        /// </summary>
        public void Zoom(object StringInput, object corner1 = null, object corner2 = null, double DblInput = 1.0)
        {
            vdLayout layout = mDocument.ActiveLayOut;
            switch ((StringInput as string ?? "").ToUpperInvariant())
            {
                case "E": layout.ZoomExtents(); break;
                case "A":
                    Box box = layout.Entities.GetBoundingBox(true, true);
                    box.AddBox(mDocument.Limits);
                    box.TransformBy(layout.World2ViewMatrix);
                    layout.ZoomWindow(box.Min, box.Max);
                    break;
                case "W":
                    gPoint a = Ask(corner1, null), b = a == null ? null : Ask(corner2, a);
                    if (b == null) return;
                    layout.ZoomWindow(layout.World2ViewMatrix.Transform(a), layout.World2ViewMatrix.Transform(b));
                    break;
                case "S": layout.ZoomScale(corner1 is double ? (double)corner1 : DblInput, null); break;
                default: return;
            }
            mDocument.Redraw(true);
        }
    }
}
