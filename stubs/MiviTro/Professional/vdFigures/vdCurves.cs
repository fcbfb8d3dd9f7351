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
        /// <summary>
        /// Points along the curve. Arcs get <paramref name="resolution"/> segments per full
        /// turn; when <paramref name="deviation"/> is above 0 they get only as many as keep the
        /// chords within that distance of the arc.
        /// </summary>
        public virtual gPoints GetSamplePoints(int resolution, double deviation) { return new gPoints(); }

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
    }

    public class vdCircle : vdCurve, IvdHatchFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        public override gPoints GetSamplePoints(int resolution, double deviation)
        {
            gPoints pts = new gPoints();
            AddArc(pts, Center, Radius, Radius, 0.0, 0.0, 2 * Math.PI, resolution, deviation);
            return pts;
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
        public Vertexes VertexList { get; set; } = new Vertexes();
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }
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
                double dx = b.x - a.x, dy = b.y - a.y;
                double c = Math.Sqrt(dx * dx + dy * dy);
                if (c == 0.0) continue;
                double sweep = 4 * Math.Atan(a.Bulge);
                double h = c * (1 - a.Bulge * a.Bulge) / (4 * a.Bulge);
                gPoint center = new gPoint((a.x + b.x) / 2 - dy / c * h, (a.y + b.y) / 2 + dx / c * h, a.z);
                double r = Math.Sqrt((a.x - center.x) * (a.x - center.x) + (a.y - center.y) * (a.y - center.y));
                gPoints arc = new gPoints();
                AddArc(arc, center, r, r, 0.0, Math.Atan2(a.y - center.y, a.x - center.x), sweep, resolution, deviation);
                arc.RemoveAt(0);
                arc[arc.Count - 1] = new gPoint(b);
                pts.AddRange(arc);
            }
            return pts;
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
    }

    /// <summary>An image of ImageDefinition stretched over the rectangle.</summary>
    public class vdImage : vdRect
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
}
