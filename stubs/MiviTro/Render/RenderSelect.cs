// Part of the engine stand-in (stubs/MiviTro): the render that picks the figures drawn into a small pixel window, and the ways figures are picked.
using System;
using System.Collections;
using System.Collections.Generic;
using MiviTro.Geometry;

namespace MiviTro.Render
{
    /// <summary>A figure with the transform from its own space to the space it is seen in.</summary>
    public class FigureStackItem
    {
        public MiviTro.Professional.vdObjects.vdPrimary mFigure;
        public Matrix mMatrix;
        public FigureStackItem(object figure, Matrix matrix) { mFigure = figure as MiviTro.Professional.vdObjects.vdPrimary; mMatrix = matrix; }
    }

    /// <summary>A figure that a RenderSelect picked: its transform to view space and the figures that hold it, innermost first.</summary>
    public class RenterSelectObject
    {
        public object obj;
        public Matrix mat;
        public FigureStackItem[] mFigStackItem;
    }

    /// <summary>
    /// Figures draw into it as into any render; whatever they draw inside its paper (Width by
    /// Height pixels around ViewCenter) sets IsClipping and adds the drawing figure, of
    /// SelectedObjectType, to SelectedObjects.
    /// </summary>
    public class RenderSelect : vdRender
    {
        public enum SelectingMode { Window = 0, Crossing = 1, WindowPoly = 2, CrossingPoly = 3, FencePoly = 4, Everything = 5, LastEntity = 6,
            InBox, CloseBox, WindowContent, WindowInclusive, WindowScan, WindowPolygon, CrossingWindowPolygon, Polygon, Poligonal, winSelect, WindowSelection }

        private readonly List<FigureStackItem> mStack = new List<FigureStackItem>();
        private readonly List<gPoint[]> mSections = new List<gPoint[]>();
        public bool IsClipping { get; set; }
        public Type SelectedObjectType { get; set; }
        public ArrayList SelectedObjects { get; } = new ArrayList();

        public RenderSelect(vdRender basis)
        {
            if (basis == null) return;
            World2ViewMatrix = new Matrix(basis.World2ViewMatrix);
            Palette = basis.Palette;
            ViewCenter = basis.ViewCenter;
            ViewSize = basis.ViewSize;
        }

        public void ClearSectionClipMatrixes() { mSections.Clear(); }
        /// <summary>Hides what lies behind the plane through <paramref name="origin"/> facing <paramref name="direction"/> (world).</summary>
        public void AddSectionClipMatrix(gPoint origin, Vector direction) { mSections.Add(new gPoint[] { origin, new gPoint(direction.x, direction.y, direction.z) }); }

        internal override void FigureDraw(object figure, bool begin)
        {
            if (begin) mStack.Add(new FigureStackItem(figure, new Matrix(CurrentMatrix)));
            else if (mStack.Count > 0) mStack.RemoveAt(mStack.Count - 1);
        }

        public override void DrawPLine(object sender, gPoints points)
        {
            for (int i = 0; i < points.Count; i++)
                if (Hits(points[i], points[Math.Min(i + 1, points.Count - 1)])) return;
        }

        public override void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype)
        {
            gPoints closed = new gPoints();
            foreach (gPoint p in points) closed.Add(p);
            if (points.Count > 0) closed.Add(points[0]);
            if (!Covers(closed)) DrawPLine(sender, closed);
        }

        public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox) { DrawBox(sender, textBox ?? (style == null ? null : style.GetBaseTextBox(str, extra))); }
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight) { DrawBox(sender, new Box(new gPoint(), new gPoint(cWidth, cHeight))); }

        private void DrawBox(object sender, Box box)
        {
            if (box == null || box.IsEmpty) return;
            gPoints pts = new gPoints();
            pts.Add(new gPoint(box.Left, box.Bottom)); pts.Add(new gPoint(box.Right, box.Bottom));
            pts.Add(new gPoint(box.Right, box.Top)); pts.Add(new gPoint(box.Left, box.Top));
            DrawSolidPolygon(sender, pts, PolygonType.Simple);
        }

        /// <summary>True, and the figure picked, when the paper's centre lies in the polygon (object space).</summary>
        private bool Covers(gPoints polygon)
        {
            Matrix toPixel = World2Pixelmatrix;
            double cx = UpperLeft.X + Width / 2.0, cy = UpperLeft.Y + Height / 2.0;
            bool inside = false;
            for (int i = 0; i + 1 < polygon.Count; i++)
            {
                gPoint a = toPixel.Transform(polygon[i]), b = toPixel.Transform(polygon[i + 1]);
                if ((a.y > cy) != (b.y > cy) && cx < a.x + (cy - a.y) * (b.x - a.x) / (b.y - a.y)) inside = !inside;
            }
            if (inside) Picked(polygon[0]);
            return inside;
        }

        /// <summary>True, and the figure picked, when the segment (object space) passes through the paper.</summary>
        private bool Hits(gPoint p1, gPoint p2)
        {
            Matrix toPixel = World2Pixelmatrix;
            gPoint a = toPixel.Transform(p1), b = toPixel.Transform(p2);
            double t0 = 0, t1 = 1, dx = b.x - a.x, dy = b.y - a.y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.x - UpperLeft.X, UpperLeft.X + Width - a.x, a.y - UpperLeft.Y, UpperLeft.Y + Height - a.y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0) { if (q[i] < 0) return false; continue; }
                double r = q[i] / p[i];
                if (p[i] < 0) t0 = Math.Max(t0, r); else t1 = Math.Min(t1, r);
                if (t0 > t1) return false;
            }
            Picked(new gPoint(p1.x + (p2.x - p1.x) * t0, p1.y + (p2.y - p1.y) * t0, p1.z + (p2.z - p1.z) * t0));
            return true;
        }

        private void Picked(gPoint objectPoint)
        {
            if (mSections.Count > 0)
            {
                gPoint w = (CurrentMatrix * World2ViewMatrix.GetInvertion()).Transform(objectPoint);
                foreach (gPoint[] s in mSections)
                    if ((w.x - s[0].x) * s[1].x + (w.y - s[0].y) * s[1].y + (w.z - s[0].z) * s[1].z < 0) return;
            }
            IsClipping = true;
            for (int i = mStack.Count - 1; i >= 0; i--)
            {
                object fig = mStack[i].mFigure;
                if (SelectedObjectType != null && (fig == null || !SelectedObjectType.IsInstanceOfType(fig))) continue;
                foreach (RenterSelectObject o in SelectedObjects) if (o.obj == fig) return;
                FigureStackItem[] holders = new FigureStackItem[i];
                for (int k = 0; k < i; k++) holders[k] = mStack[i - 1 - k];
                SelectedObjects.Add(new RenterSelectObject { obj = fig, mat = mStack[i].mMatrix, mFigStackItem = holders });
                return;
            }
        }
    }
}
