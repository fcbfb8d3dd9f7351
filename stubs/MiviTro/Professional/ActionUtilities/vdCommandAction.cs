// Part of the engine stand-in (stubs/MiviTro): the document's drawing commands. Given all their values the drawing and editing
// commands work on the active layout. A missing point of the line, rectangle, move, copy, pan and zoom window commands is asked
// from the user (clicks on the control, typed text; Esc cancels); View3D turns the view; other missing values, dialogs and 3D commands end with false.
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
            Matrix back = m.GetInvertion();
            mDocument.UndoHistory.Record(() => set.Transformby(back), () => set.Transformby(m));
            return true;
        }

        /// <summary>The given set, or one the user picks (a figure given is a set of one); null on cancel.</summary>
        private vdSelection AskSet(object selSet)
        {
            if (selSet == null || "USER".Equals(selSet)) return mDocument.ActionUtility.getUserSelection();
            return Set(selSet);
        }

        /// <summary>Adds copies of the figures, each changed by <paramref name="m"/>.</summary>
        private void AddCopies(vdSelection set, Matrix m)
        {
            foreach (vdFigure f in set)
            {
                vdFigure copy = (vdFigure)f.Clone(mDocument);
                mDocument.ActiveLayOut.Entities.AddItem(copy);
                copy.Transformby(m);
            }
        }

        private static vdFigure[] sClipboard = new vdFigure[0];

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

        /// <summary>Copies the figures by the distance between two points; those not given are picked by the user.</summary>
        public bool CmdCopy(object selSet, object from, object to)
        {
            vdSelection set = Set(selSet);
            gPoint a = set == null ? null : Ask(from, null);
            Matrix m = a == null ? null : Move(a, Ask(to, a));
            if (m == null) return false;
            AddCopies(set, m);
            return true;
        }

        /// <summary>Turns the figures about basePoint; the rotation is in degrees. Those not given are asked: the angle as a point from the base point or a typed number of degrees.</summary>
        public bool CmdRotate(object selSet, object basePoint, object rotation)
        {
            vdSelection set = AskSet(selSet);
            gPoint b = set == null ? null : Ask(basePoint, null);
            if (b == null) return false;
            if (!(rotation is double))
            {
                object r = mDocument.ActionUtility.getUserRefPointLine(mDocument.World2UserMatrix.Transform(b));
                double deg;
                if (r is gPoint) rotation = Globals.RadiansToDegrees(Globals.GetAngle(b, mDocument.User2WorldMatrix.Transform((gPoint)r)));
                else if (r is string && double.TryParse((string)r, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out deg)) rotation = deg;
                else return false;
            }
            return Transform(set, About(b, m => m.RotateZMatrix(Globals.DegreesToRadians((double)rotation))));
        }

        public bool CmdScale(object selSet, object basePoint, object scale)
        {
            return scale is double && Transform(selSet, About(basePoint, m => m.ScaleMatrix((double)scale, (double)scale, (double)scale)));
        }

        public bool Cmd3dFace(object vertexes) { return false; }
        public bool Cmd3DMesh(object m, object n, object vertexes) { return false; }
        public bool CmdArrayPolar(object selSet, object center, object count, object fillAngle, object rotate) { return false; }
        /// <summary>Copies the figures in rows (rowDist apart along y) and columns (columnDist apart along x).</summary>
        public bool CmdArrayRectangular(object selSet, object rows, object columns, object rowDist, object columnDist)
        {
            vdSelection set = AskSet(selSet);
            if (set == null || rows == null || columns == null) return false;
            int nr = Convert.ToInt32(rows), nc = Convert.ToInt32(columns);
            double dr = Convert.ToDouble(rowDist ?? 0.0), dc = Convert.ToDouble(columnDist ?? 0.0);
            for (int r = 0; r < nr; r++)
                for (int c = 0; c < nc; c++)
                {
                    if (r == 0 && c == 0) continue;
                    Matrix m = new Matrix();
                    m.TranslateMatrix(c * dc, r * dr, 0.0);
                    AddCopies(set, m);
                }
            return nr > 0 && nc > 0;
        }
        public bool CmdBox3d(object origin, object length, object width, object height, object rotation) { return false; }
        /// <summary>The commands waiting for input (0 when none runs).</summary>
        public int OpenLoops { get { return mLoops > 0 ? mLoops : mDocument.ActiveAction != null ? 1 : 0; } }
        public bool CmdBreak(object entity, object first, object second) { return false; }
        /// <summary>Keeps copies of the figures (picked by the user when none are given) for CmdClipPaste, in any document.</summary>
        public bool CmdClipCopy(object selSet)
        {
            vdSelection set = AskSet(selSet);
            if (set == null || set.Count == 0) return false;
            System.Collections.Generic.List<vdFigure> clip = new System.Collections.Generic.List<vdFigure>();
            foreach (vdFigure f in set) clip.Add((vdFigure)f.Clone(mDocument));
            sClipboard = clip.ToArray();
            return true;
        }
        public bool CmdClipCut(object selSet) { return false; }
        /// <summary>Adds copies of the kept figures, moved by the insertion point (picked when not given); their layers are made where missing.</summary>
        public bool CmdClipPaste(object insertionPoint)
        {
            gPoint p = sClipboard.Length == 0 ? null : Ask(insertionPoint, null);
            if (p == null) return false;
            foreach (vdFigure f in sClipboard)
            {
                bool newLayer = f.Layer != null && mDocument.Layers.FindName(f.Layer.Name) == null;
                vdFigure copy = (vdFigure)f.Clone(mDocument);
                if (newLayer && copy.Layer != null) copy.Layer.PenColor = f.Layer.PenColor;
                mDocument.ActiveLayOut.Entities.AddItem(copy);
                Matrix m = new Matrix();
                m.TranslateMatrix(p);
                copy.Transformby(m);
            }
            return true;
        }
        public bool CmdCone(object center, object baseRadius, object topRadius, object height, object segments) { return false; }
        public bool CmdDim(object type, object defPoints, object position, double rotation) { return false; }
        public bool CmdDimStyleDialog() { return false; }
        public bool CmdEllipse(object center, object axis1, object axis2Length) { return false; }
        /// <summary>Replaces each figure that can be broken up (an insert, a shape...) by its parts; true when any was.</summary>
        public bool CmdExplode(object selSet)
        {
            vdSelection set = AskSet(selSet);
            bool done = false;
            if (set == null) return false;
            foreach (vdFigure f in set)
            {
                vdCollections.vdEntities parts = f.Explode();
                if (parts == null || parts.Count == 0) continue;
                foreach (vdFigure part in parts) mDocument.ActiveLayOut.Entities.AddItem(part);
                f.Deleted = true;
                done = true;
            }
            return done;
        }
        public bool CmdExtend(object bounds, object entity) { return false; }
        public bool CmdFillet(object entity1, object entity2) { return false; }
        /// <summary>An image of the file, one drawing unit a pixel, its lower left corner at the insertion point.</summary>
        public bool CmdImage(string fileName, object insertionPoint)
        {
            gPoint p = Ask(insertionPoint, null);
            string path = (fileName ?? "").Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (p == null || !System.IO.File.Exists(path)) return false;
            vdImageDef def = mDocument.Images.Add(System.IO.Path.GetFileName(path));
            def.FileName = fileName;
            def.InternalSetBytes(new MiviTro.Geometry.ByteArray(System.IO.File.ReadAllBytes(path)));
            if (!def.Image.IsValid()) return false;
            return Add(new vdImage { ImageDefinition = def, InsertionPoint = new gPoint(p), Width = def.Width, Height = def.Height });
        }

        /// <summary>An insert of the named block; the angle is in degrees, the point picked when not given.</summary>
        public bool CmdInsert(object blockName, object insertionPoint, object scaleX, object scaleY, object angle)
        {
            vdBlock block = blockName as vdBlock ?? mDocument.Blocks.FindName(blockName as string ?? "");
            gPoint p = block == null ? null : Ask(insertionPoint, null);
            if (p == null) return false;
            vdInsert ins = new vdInsert { Block = block, InsertionPoint = new gPoint(p) };
            if (scaleX != null) ins.Xscale = Convert.ToDouble(scaleX);
            ins.Yscale = scaleY != null ? Convert.ToDouble(scaleY) : ins.Xscale;
            if (angle != null) ins.Rotation = Globals.DegreesToRadians(Convert.ToDouble(angle));
            if (!Add(ins)) return false;
            ins.CreateDefaultAttributes();
            return true;
        }
        public bool CmdInsertBlockDialog() { return false; }
        public bool CmdMakeBlock(object blockName, object insertionPoint, object selSet) { return false; }
        /// <summary>Mirrors the figures about the line through two points (picked when not given); a true or "yes" keepSource mirrors copies and keeps the figures.</summary>
        public bool CmdMirror(object selSet, object point1, object point2, object keepSource)
        {
            vdSelection set = AskSet(selSet);
            gPoint a = set == null || set.Count == 0 ? null : Ask(point1, null), b = a == null ? null : Ask(point2, a);
            if (b == null || a.AreEqual(b, Globals.DefaultPointEquality)) return false;
            double angle = Globals.GetAngle(a, b);
            Matrix m = About(a, t => { t.RotateZMatrix(-angle); t.ScaleMatrix(1.0, -1.0, 1.0); t.RotateZMatrix(angle); });
            string keep = (keepSource ?? "").ToString().ToLowerInvariant();
            if (keep == "true" || keep == "yes" || keep == "y") { AddCopies(set, m); return true; }
            return Transform(set, m);
        }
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
            return mDocument.UndoHistory.Undo();
        }
        /// <summary>
        /// Turns the view of the active layout: "VROT" to look from the south-west and above (an
        /// isometric view, z up on the screen), "TOP" back to the plan; the figures' extents are shown.
        /// </summary>
        public bool View3D(object arguments)
        {
            vdLayout layout = mDocument.ActiveLayOut;
            Matrix view = new Matrix();
            switch ((arguments as string ?? "").ToUpperInvariant())
            {
                case "TOP": break;
                case "VROT": view.RotateZMatrix(Math.PI / 4.0); view.RotateXMatrix(-Math.Atan(Math.Sqrt(2.0))); break;
                default: return false;
            }
            layout.World2ViewMatrix = view;
            layout.ZoomExtents();
            mDocument.Redraw(true);
            return true;
        }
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

        public void Redo() { mDocument.UndoHistory.Redo(); }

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
