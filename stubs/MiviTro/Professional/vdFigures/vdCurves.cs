// Part of the engine stand-in (stubs/MiviTro): curve figures (lines, arcs, circles, ellipses, polylines, rectangles).
using System;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Professional.vdFigures
{
    /// <summary>A figure drawn as a line through sample points.</summary>
    public class vdCurve : vdFigure
    {
        #region Measures and edits (automation calls)
        /// <summary>The length along the sample points.</summary>
        public double Length()
        {
            gPoints p = GetSamplePoints(256, 0.0);
            double len = 0.0;
            for (int i = 0; i + 1 < p.Count; i++) len += p[i].Distance3D(p[i + 1]);
            return len;
        }

        /// <summary>The area enclosed by the sample points in the XY plane (0 for open curves).</summary>
        public virtual double Area() { gPoints p = GetSamplePoints(256, 0.0); return p.IsClosed() ? Math.Abs(p.Area()) : 0.0; }

        /// <summary>The point of the curve nearest <paramref name="p"/>.</summary>
        public gPoint getClosestPointTo(gPoint p)
        {
            gPoints pts = GetSamplePoints(256, 0.0);
            gPoint best = null;
            double bestd = double.MaxValue;
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                gPoint a = pts[i], b = pts[i + 1];
                double l2 = (b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z);
                double t = l2 == 0.0 ? 0.0 : Math.Max(0.0, Math.Min(1.0, ((p.x - a.x) * (b.x - a.x) + (p.y - a.y) * (b.y - a.y) + (p.z - a.z) * (b.z - a.z)) / l2));
                gPoint q = new gPoint(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z));
                double d = p.Distance3D(q);
                if (d < bestd) { bestd = d; best = q; }
            }
            return best ?? (pts.Count > 0 ? new gPoint(pts[0]) : null);
        }

        /// <summary>The points every <paramref name="step"/> along the curve, from its start.</summary>
        public gPoints geomMeasure(double step)
        {
            gPoints res = new gPoints(), pts = GetSamplePoints(256, 0.0);
            if (step <= 0.0 || pts.Count == 0) return res;
            double next = step, run = 0.0;
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                double d = pts[i].Distance3D(pts[i + 1]);
                while (d > 0.0 && run + d >= next)
                {
                    double t = (next - run) / d;
                    res.Add(new gPoint(pts[i].x + t * (pts[i + 1].x - pts[i].x), pts[i].y + t * (pts[i + 1].y - pts[i].y), pts[i].z + t * (pts[i + 1].z - pts[i].z)));
                    next += step;
                }
                run += d;
            }
            return res;
        }

        /// <summary>The points that cut the curve into <paramref name="segments"/> parts of equal length.</summary>
        public gPoints Divide(int segments)
        {
            gPoints res = segments > 0 ? geomMeasure(Length() / segments) : new gPoints();
            if (res.Count >= segments && segments > 0) res.RemoveAt(res.Count - 1);
            return res;
        }

        /// <summary>Splitting curves and meshing them are not in the stand-in: these report that nothing was made.</summary>
        public bool Break(gPoint first, gPoint second, out vdFigure secondPart) { secondPart = null; return false; }
        public vdPolyface ToMesh(int segments) { return null; }
        #endregion

        /// <summary>
        /// Points along the curve. Arcs get <paramref name="resolution"/> segments per full
        /// turn; when <paramref name="deviation"/> is above 0 they get only as many as keep the
        /// chords within that distance of the arc.
        /// </summary>
        public virtual gPoints GetSamplePoints(int resolution, double deviation) { return new gPoints(); }

        public gPoints GetSamplePoints(int resolution) { return GetSamplePoints(resolution, 0.0); }

        public gPoint getStartPoint()
        {
            gPoints pts = GetSamplePoints(64, 0.0);
            return pts.Count > 0 ? pts[0] : null;
        }

        public gPoint getEndPoint()
        {
            gPoints pts = GetSamplePoints(64, 0.0);
            return pts.Count > 0 ? pts[pts.Count - 1] : null;
        }

        public override Box BoundingBox { get { return GetSamplePoints(64, 0.0).GetBox(); } }

        protected override void DrawShape(vdRender render)
        {
            gPoints pts = GetSamplePoints(render.CurveResolution, PixelDeviation(render));
            IvdHatchFigure hatched = this as IvdHatchFigure;
            if (hatched != null && pts.IsClosed()) DrawOutline(render, pts, hatched.HatchProperties);
            else render.DrawPLine(this, pts);
        }

        /// <summary>Adds the points of an arc from <paramref name="start"/> turning by <paramref name="sweep"/> (radians, counter-clockwise when positive).</summary>
        internal static void AddArc(gPoints pts, gPoint center, double rx, double ry, double rotation, double start, double sweep, int resolution, double deviation)
        {
            int cap = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / (2 * Math.PI) * Math.Max(4, resolution)));
            int n = cap;
            double r = Math.Max(rx, ry);
            if (deviation > 0.0 && r > 0.0)
            {
                double step = 2 * Math.Acos(Math.Max(-1.0, 1.0 - deviation / r));
                int need = step > 0.0 ? (int)Math.Ceiling(Math.Abs(sweep) / step) : cap;
                int least = Math.Max(2, (int)Math.Ceiling(Math.Abs(sweep) / (2 * Math.PI) * 8));
                n = Math.Min(cap, Math.Max(need, least));
            }
            double cr = Math.Cos(rotation), sr = Math.Sin(rotation);
            for (int i = 0; i <= n; i++)
            {
                double a = start + sweep * i / n;
                double x = rx * Math.Cos(a), y = ry * Math.Sin(a);
                pts.Add(new gPoint(center.x + x * cr - y * sr, center.y + x * sr + y * cr, center.z));
            }
        }

        /// <summary>The counter-clockwise turn from <paramref name="start"/> to <paramref name="end"/>, in (0, 2π].</summary>
        internal static double Sweep(double start, double end)
        {
            double s = (end - start) % (2 * Math.PI);
            if (s <= 0.0) s += 2 * Math.PI;
            return s;
        }
    }

    public class vdLine : vdCurve
    {
        public vdLine() { }
        public vdLine(gPoint startPoint, gPoint endPoint) { StartPoint = startPoint; EndPoint = endPoint; }

        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            pts.Add(new gPoint(StartPoint));
            pts.Add(new gPoint(EndPoint));
            return pts;
        }

        protected override void DrawShape(vdRender render) { render.DrawLine(this, StartPoint, EndPoint); }

        public override void Transformby(Matrix mat)
        {
            StartPoint = mat.Transform(StartPoint);
            EndPoint = mat.Transform(EndPoint);
            base.Transformby(mat);
        }
    }

    public class vdCircle : vdCurve, IvdHatchFigure
    {
        public override double Area() { return Math.PI * Radius * Radius; }
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            AddArc(pts, Center, Radius, Radius, 0.0, 0.0, 2 * Math.PI, resolution, deviation);
            return pts;
        }

        public override void Transformby(Matrix mat)
        {
            double scale;
            FigureTransform.Angle(mat, Center, 0.0, out scale);
            Center = mat.Transform(Center);
            Radius *= scale;
            base.Transformby(mat);
        }
    }

    /// <summary>An arc from StartAngle to EndAngle (radians), counter-clockwise.</summary>
    public class vdArc : vdCurve, IvdHatchFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            AddArc(pts, Center, Radius, Radius, 0.0, StartAngle, Sweep(StartAngle, EndAngle), resolution, deviation);
            return pts;
        }

        public override void Transformby(Matrix mat)
        {
            double scale, turn = FigureTransform.Angle(mat, Center, 0.0, out scale);
            Center = mat.Transform(Center);
            Radius *= scale;
            StartAngle += turn;
            EndAngle += turn;
            base.Transformby(mat);
        }
    }

    /// <summary>An ellipse with semi-axes MajorLength (at MajorAngle) and MinorLength, from StartAngle to EndAngle (equal angles: the whole ellipse).</summary>
    public class vdEllipse : vdCurve, IvdHatchFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double MajorAngle { get; set; }
        public double MajorLength { get; set; }
        public double MinorLength { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        /// <summary>Makes MajorLength the longer axis, turning the ellipse's axes by 90° when the minor one is longer.</summary>
        public void fixMajorMinorLength()
        {
            if (MinorLength <= MajorLength) return;
            double t = MajorLength;
            MajorLength = MinorLength;
            MinorLength = t;
            MajorAngle = Globals.FixAngle(MajorAngle + Math.PI / 2);
            if (!Globals.AreEqual(StartAngle, EndAngle))
            {
                StartAngle = Globals.FixAngle(StartAngle - Math.PI / 2);
                EndAngle = Globals.FixAngle(EndAngle - Math.PI / 2);
            }
        }

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            double sweep = Globals.AreEqual(StartAngle, EndAngle) ? 2 * Math.PI : Sweep(StartAngle, EndAngle);
            AddArc(pts, Center, MajorLength, MinorLength, MajorAngle, StartAngle, sweep, resolution, deviation);
            return pts;
        }
    }

    /// <summary>A polyline through VertexList; each vertex's bulge bends the segment that starts at it into an arc.</summary>
    public class vdPolyline : vdCurve, IvdHatchFigure
    {
        #region Edits (automation calls)
        public bool AppendVertex(Vertex v) { if (v == null) return false; VertexList.Add(v); return true; }
        public void InsertVertex(int indexAfter, Vertex v) { VertexList.Insert(Math.Max(0, Math.Min(indexAfter + 1, VertexList.Count)), v); }

        /// <summary>Reverses the direction: the vertices in reverse order, each bulge moved to the segment's new start and negated.</summary>
        public void Reverse()
        {
            int n = VertexList.Count;
            Vertexes r = new Vertexes();
            for (int i = n - 1; i >= 0; i--)
            {
                Vertex v = VertexList[i];
                double bulge = i > 0 ? -VertexList[i - 1].Bulge : ((Flag & VdConstPlineFlag.PlFlagCLOSE) != 0 ? -VertexList[n - 1].Bulge : 0.0);
                r.Add(new Vertex(v.x, v.y, v.z, bulge));
            }
            VertexList = r;
        }

        public bool IsClockwise() { return GetSamplePoints(64, 0.0).Area() < 0.0; }

        /// <summary>The index of the segment that passes within <paramref name="equality"/> of <paramref name="p"/>, or -1.</summary>
        public int SegmentIndexFromPoint(gPoint p, double equality)
        {
            for (int i = 0; i + 1 < VertexList.Count; i++)
            {
                vdLine seg = new vdLine { StartPoint = VertexList[i], EndPoint = VertexList[i + 1] };
                gPoint q = seg.getClosestPointTo(p);
                if (q != null && Math.Abs(q.x - p.x) <= equality && Math.Abs(q.y - p.y) <= equality) return i;
            }
            return -1;
        }

        /// <summary>1 when <paramref name="p"/> is left of the first segment, -1 otherwise (the sign getOffsetCurve takes).</summary>
        public double TestOffsetSide(gPoint p)
        {
            if (VertexList.Count < 2) return 1.0;
            Vertex a = VertexList[0], b = VertexList[1];
            return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x) >= 0.0 ? 1.0 : -1.0;
        }

        /// <summary>The polyline of straight segments moved <paramref name="dist"/> to the left (right when negative), corners meeting.</summary>
        public vdCollections.vdCurves getOffsetCurve(double dist)
        {
            vdCollections.vdCurves res = new vdCollections.vdCurves();
            int n = VertexList.Count;
            if (n < 2) return res;
            vdPolyline pl = new vdPolyline();
            for (int i = 0; i < n; i++)
            {
                gPoint o1 = Offset(i - 1, i, dist), o2 = Offset(i, i + 1, dist);
                gPoint p = o1 == null ? o2 : o2 == null ? o1 : null;
                if (p == null)
                {
                    p = new gPoint();
                    if (Globals.IntersectionLL3D(o1, Offset2(i - 1, i, dist), o2, Offset2(i, i + 1, dist), p) == 0) p = o2;
                }
                pl.VertexList.Add(new Vertex(p.x, p.y, VertexList[i].z, 0.0));
            }
            res.AddItem(pl);
            return res;
        }

        private gPoint Offset(int a, int b, double d) { return a < 0 || b >= VertexList.Count ? null : Shift(VertexList[a], VertexList[a], VertexList[b], d); }
        private gPoint Offset2(int a, int b, double d) { return Shift(VertexList[b], VertexList[a], VertexList[b], d); }

        private static gPoint Shift(gPoint p, gPoint a, gPoint b, double d)
        {
            double dx = b.x - a.x, dy = b.y - a.y, l = Math.Sqrt(dx * dx + dy * dy);
            return l == 0.0 ? new gPoint(p) : new gPoint(p.x - dy / l * d, p.y + dx / l * d, p.z);
        }

        /// <summary>Joins the lines, arcs and polylines of <paramref name="set"/> whose ends meet within <paramref name="equality"/> into this polyline; returns the figures joined.</summary>
        public vdCollections.vdEntities JoinEntities(vdCollections.vdSelection set, double equality)
        {
            vdCollections.vdEntities joined = new vdCollections.vdEntities();
            System.Collections.Generic.List<gPoints> parts = new System.Collections.Generic.List<gPoints>();
            foreach (vdFigure f in set) { vdCurve c = f as vdCurve; if (c != null && !c.Deleted) { parts.Add(c.GetSamplePoints(64, 0.0)); joined.AddItem(f); } }
            if (parts.Count == 0) return joined;
            gPoints chain = parts[0];
            parts.RemoveAt(0);
            for (bool grew = true; grew && parts.Count > 0; )
            {
                grew = false;
                for (int i = 0; i < parts.Count && !grew; i++)
                {
                    gPoints p = parts[i];
                    if (chain.Last().AreEqual(p[p.Count - 1], equality)) p.Reverse();
                    if (chain.Last().AreEqual(p[0], equality)) { for (int k = 1; k < p.Count; k++) chain.Add(p[k]); parts.RemoveAt(i); grew = true; }
                }
            }
            VertexList = new Vertexes();
            foreach (gPoint p in chain) VertexList.Add(new Vertex(p.x, p.y, p.z, 0.0));
            return joined;
        }

        /// <summary>Rounding corners, boolean union and boundary detection are not in the stand-in: they change nothing.</summary>
        public void FilletRadius(double radius) { }
        public void FilletRadiusAtIndex(double radius, int index) { }
        public bool Union(vdFigure other) { return false; }
        public bool GetBoundaryPolyFromPoint(gPoint origin, double equality) { return false; }
        #endregion

        private Vertexes vertexList = new Vertexes();
        /// <summary>The polyline keeps a copy of the list it is given, so changing its vertices leaves the giver's list as it was.</summary>
        public Vertexes VertexList { get { return vertexList; } set { vertexList = value == null ? new Vertexes() : new Vertexes(value); } }
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }
        public DoubleArray Knots { get; set; } = new DoubleArray();
        public DoubleArray Weights { get; set; } = new DoubleArray();
        public Vector StartTangent { get; set; }
        public Vector EndTangent { get; set; }

        public bool HasBulges() { return VertexList.Exists(v => !Globals.AreEqual(v.Bulge, 0.0)); }

        /// <summary>Clamped uniform knots of a cubic spline over the vertices.</summary>
        public DoubleArray CalculateKnots()
        {
            DoubleArray knots = new DoubleArray();
            int n = VertexList.Count;
            if (n < 4) return knots;
            for (int i = 0; i < n + 4; i++) knots.Add(Math.Min(Math.Max(i - 3, 0), n - 3));
            return knots;
        }

        /// <summary>The spline's control points (the vertices), knots, weights and end tangents.</summary>
        public void getSplineData(out gPoints controlPoints, out DoubleArray knots, out DoubleArray weights, out Vector startTangent, out Vector endTangent)
        {
            controlPoints = new gPoints();
            foreach (Vertex v in VertexList) controlPoints.Add(new gPoint(v));
            knots = Knots.Count == VertexList.Count + 4 ? Knots : CalculateKnots();
            weights = Weights.Count == VertexList.Count ? Weights : new DoubleArray();
            startTangent = StartTangent;
            endTangent = EndTangent;
        }
        public vdHatchProperties HatchProperties { get; set; }

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            int n = VertexList.Count;
            if (n == 0) return pts;
            bool closed = (Flag & VdConstPlineFlag.PlFlagCLOSE) != 0;
            int segments = closed ? n : n - 1;
            pts.Add(new gPoint(VertexList[0]));
            for (int i = 0; i < segments; i++)
            {
                Vertex a = VertexList[i];
                Vertex b = VertexList[(i + 1) % n];
                if (Globals.AreEqual(a.Bulge, 0.0))
                {
                    pts.Add(new gPoint(b));
                    continue;
                }
                gPoint center;
                double r, startAngle, endAngle;
                if (!Globals.Bulge2Arc(a, b, out center, out r, out startAngle, out endAngle)) continue;
                gPoints arc = new gPoints();
                AddArc(arc, center, r, r, 0.0, Math.Atan2(a.y - center.y, a.x - center.x), 4 * Math.Atan(a.Bulge), resolution, deviation);
                arc.RemoveAt(0);
                arc[arc.Count - 1] = new gPoint(b);
                pts.AddRange(arc);
            }
            return pts;
        }

        public override void Transformby(Matrix mat)
        {
            mat.Transform(VertexList);
            base.Transformby(mat);
        }
    }

    /// <summary>A rectangle of Width by Height from InsertionPoint, turned by Rotation (radians).</summary>
    public class vdRect : vdCurve, IvdHatchFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Rotation { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            gPoint p = InsertionPoint;
            gPoints pts = new gPoints();
            pts.Add(new gPoint(p));
            pts.Add(new gPoint(p.x + Width * c, p.y + Width * s, p.z));
            pts.Add(new gPoint(p.x + Width * c - Height * s, p.y + Width * s + Height * c, p.z));
            pts.Add(new gPoint(p.x - Height * s, p.y + Height * c, p.z));
            pts.makeClosed();
            return pts;
        }

        public override void Transformby(Matrix mat)
        {
            double scale;
            Rotation = FigureTransform.Angle(mat, InsertionPoint, Rotation, out scale);
            InsertionPoint = mat.Transform(InsertionPoint);
            Width *= scale;
            Height *= scale;
            base.Transformby(mat);
        }
    }

    /// <summary>The interface the native converters read images through.</summary>
    public interface IvdImage
    {
    }

    /// <summary>An image of ImageDefinition stretched over the rectangle.</summary>
    public class vdImage : vdRect, IvdImage
    {
        public vdImageDef ImageDefinition { get; set; }
        public VdConstImg Display { get; set; }
        public double ImageScale { get; set; } = 1.0;
        /// <summary>The clipping outline in image pixels; empty when the whole image shows.</summary>
        public gPoints ClipBoundary { get; set; } = new gPoints();

        protected override void DrawShape(vdRender render)
        {
            if (ImageDefinition == null || !ImageDefinition.Image.IsValid())
            {
                base.DrawShape(render);
                return;
            }
            Matrix m = new Matrix();
            m.RotateZMatrix(Rotation);
            m.TranslateMatrix(InsertionPoint);
            render.PushMatrix(m);
            render.DrawImage(this, ImageDefinition.Image, Width, Height);
            render.PopMatrix();
        }
    }

    /// <summary>A curve that can be joined to another by an arc of a given radius.</summary>
    public interface IvdFillet
    {
        /// <summary>Trims this curve and <paramref name="other"/> near p1 and p2 and makes the arc of <paramref name="radius"/> between them; false when they cannot be filleted.</summary>
        bool Fillet(double radius, ref vdCurve other, gPoint p1, gPoint p2, out vdArc arc);
    }
}
