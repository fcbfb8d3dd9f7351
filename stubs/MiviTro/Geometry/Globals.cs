// Part of the engine stand-in (stubs/MiviTro): numeric helpers and unit settings.
using System;

namespace MiviTro.Geometry
{
    public static class Globals
    {
        public const double DefaultPointEquality = 1e-10;
        public const double DefaultAreaEquality = 1e-10;
        public const double DefaultEquality = 1e-10;

        public static bool AreEqual(double a, double b) { return AreEqual(a, b, DefaultEquality); }
        public static bool AreEqual(double a, double b, double equality) { return Math.Abs(a - b) <= equality; }

        public static double DegreesToRadians(double degrees) { return degrees * Math.PI / 180.0; }

        /// <summary>Where the lines through p1-p2 and p3-p4 meet in the XY plane (z on the first line) into <paramref name="ret"/>; 0 when they are parallel.</summary>
        public static int IntersectionLL3D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint ret)
        {
            double d = (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
            if (Math.Abs(d) < 1e-12) return 0;
            double t = ((p3.x - p1.x) * (p4.y - p3.y) - (p3.y - p1.y) * (p4.x - p3.x)) / d;
            ret.x = p1.x + t * (p2.x - p1.x); ret.y = p1.y + t * (p2.y - p1.y); ret.z = p1.z + t * (p2.z - p1.z);
            return 1;
        }

        /// <summary>True when <paramref name="p"/> lies on the segment p1-p2.</summary>
        public static bool PointOnLine3d(gPoint p1, gPoint p2, gPoint p)
        {
            double len = p1.Distance3D(p2), a = p1.Distance3D(p), b = p.Distance3D(p2);
            return Math.Abs(a + b - len) <= 1e-9 * Math.Max(1.0, len);
        }

        /// <summary>The center of the circle through three points in the XY plane, or null when they are on one line.</summary>
        public static gPoint getCircleCenFrom3Pts(gPoint a, gPoint b, gPoint c)
        {
            double d = 2 * (a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y));
            if (Math.Abs(d) < 1e-12) return null;
            double a2 = a.x * a.x + a.y * a.y, b2 = b.x * b.x + b.y * b.y, c2 = c.x * c.x + c.y * c.y;
            return new gPoint((a2 * (b.y - c.y) + b2 * (c.y - a.y) + c2 * (a.y - b.y)) / d, (a2 * (c.x - b.x) + b2 * (a.x - c.x) + c2 * (b.x - a.x)) / d, a.z);
        }

        public static double RadiansToDegrees(double radians) { return radians * 180.0 / Math.PI; }

        /// <summary>The angle in [0, 2π).</summary>
        public static double FixAngle(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0.0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>True when the two angles (degrees) are the same direction within <paramref name="equality"/>.</summary>
        public static bool AreEqualAngle(double a, double b, double equality)
        {
            double d = Math.Abs((a - b) % 360.0);
            return d <= equality || 360.0 - d <= equality;
        }

        /// <summary>The direction from <paramref name="from"/> to <paramref name="to"/> in the XY plane, in [0, 2π).</summary>
        public static double GetAngle(gPoint from, gPoint to) { return FixAngle(Math.Atan2(to.y - from.y, to.x - from.x)); }

        /// <summary>Sets <paramref name="result"/> to where the lines p1-p2 and p3-p4 cross in the XY plane; 0 when they are parallel, else 1.</summary>
        public static int IntersectionLL2D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint result)
        {
            double d = (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
            if (AreEqual(d, 0.0)) return 0;
            double t = ((p3.x - p1.x) * (p4.y - p3.y) - (p3.y - p1.y) * (p4.x - p3.x)) / d;
            result.CopyFrom(new gPoint(p1.x + t * (p2.x - p1.x), p1.y + t * (p2.y - p1.y), p1.z));
            return 1;
        }

        /// <summary>
        /// The arc of the segment from <paramref name="start"/> (whose Bulge it is) to
        /// <paramref name="end"/>: counter-clockwise from startAngle to endAngle, so for a negative
        /// bulge it runs from the end back to the start. False for a straight segment.
        /// </summary>
        public static bool Bulge2Arc(Vertex start, gPoint end, out gPoint center, out double radius, out double startAngle, out double endAngle)
        {
            center = null; radius = startAngle = endAngle = 0.0;
            double b = start.Bulge, dx = end.x - start.x, dy = end.y - start.y, c = Math.Sqrt(dx * dx + dy * dy);
            if (AreEqual(b, 0.0) || c == 0.0) return false;
            double h = c * (1 - b * b) / (4 * b);
            center = new gPoint((start.x + end.x) / 2 - dy / c * h, (start.y + end.y) / 2 + dx / c * h, start.z);
            radius = start.Distance2D(center);
            double a1 = GetAngle(center, start), a2 = GetAngle(center, end);
            startAngle = b > 0 ? a1 : a2;
            endAngle = b > 0 ? a2 : a1;
            return true;
        }

        /// <summary>The bulge of the counter-clockwise arc from <paramref name="startAngle"/> to <paramref name="endAngle"/> (radians).</summary>
        public static double Arc2Bulge(gPoint center, double radius, double startAngle, double endAngle)
        {
            double sweep = FixAngle(endAngle - startAngle);
            return Math.Tan((sweep == 0.0 ? 2 * Math.PI : sweep) / 4.0);
        }

        /// <summary>The distance of <paramref name="p"/> from the infinite line through <paramref name="l1"/> and <paramref name="l2"/>.</summary>
        public static double distPointFromLine(gPoint p, gPoint l1, gPoint l2)
        {
            double dx = l2.x - l1.x, dy = l2.y - l1.y, dz = l2.z - l1.z, len = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (len == 0.0) return p.Distance3D(l1);
            double ux = p.x - l1.x, uy = p.y - l1.y, uz = p.z - l1.z;
            double cx = uy * dz - uz * dy, cy = uz * dx - ux * dz, cz = ux * dy - uy * dx;
            return Math.Sqrt(cx * cx + cy * cy + cz * cz) / len;
        }

        /// <summary>
        /// How many chords draw an arc of <paramref name="sweep"/> radians: few enough that each
        /// strays under half a pixel, at most <paramref name="curveResolution"/> per full turn.
        /// </summary>
        public static int getArcNumSegments(int curveResolution, double pixelSize, double radius, double sweep)
        {
            sweep = sweep < 0.0 ? sweep + 2 * Math.PI : sweep;
            int cap = Math.Max(2, (int)Math.Ceiling(sweep / (2 * Math.PI) * Math.Max(4, curveResolution)));
            if (pixelSize <= 0.0 || radius <= pixelSize) return cap;
            double step = 2 * Math.Acos(1 - pixelSize / 2 / radius);
            return Math.Max(2, Math.Min(cap, (int)Math.Ceiling(sweep / step)));
        }

        /// <summary>The start of each of <paramref name="segments"/> chords of the arc about the origin (the end point is left out).</summary>
        public static gPoints GetArcSamplePoints(int segments, double radius, double startAngle, double endAngle)
        {
            double sweep = endAngle - startAngle;
            if (sweep <= 0.0) sweep += 2 * Math.PI;
            gPoints pts = new gPoints();
            for (int k = 0; k < Math.Max(1, segments); k++) pts.Add(gPoint.Polar(new gPoint(), startAngle + sweep * k / Math.Max(1, segments), radius));
            return pts;
        }

        /// <summary>
        /// Sweeps the section <paramref name="profile"/> (its XY taken about
        /// <paramref name="basePoint"/>, times <paramref name="scale"/>, 0 for 1) along
        /// <paramref name="path"/> (object points of <paramref name="pathEcs"/>): at each path point the
        /// section's X runs to the left of the path and its Y upward. The faces join each section
        /// to the next, and the last section point to the first when <paramref name="closed"/>.
        /// The stand-in takes the end directions from the path itself.
        /// </summary>
        public static GpcWrapper.ClippingPolyFace Lathe(gPoints profile, gPoint basePoint, gPoints path, Matrix pathEcs, double scale, bool closed, Vector startNormal = null, Vector endNormal = null)
        {
            GpcWrapper.ClippingPolyFace res = new GpcWrapper.ClippingPolyFace();
            gPoints p = pathEcs != null ? pathEcs.Transform(path, false) : path;
            int n = p.Count, m = profile.Count;
            if (scale <= 0.0) scale = 1.0;
            Vector t = new Vector(1, 0, 0);
            for (int i = 0; i < n; i++)
            {
                Vector d = new Vector(p[Math.Max(0, i - 1)], p[Math.Min(n - 1, i + 1)]);
                if (d.x * d.x + d.y * d.y + d.z * d.z > 0.0) { d.Normalize(); t = d; }
                Vector n1 = Math.Abs(t.z) < 0.999 ? new Vector(-t.y, t.x, 0) : new Vector(1, 0, 0);
                n1.Normalize();
                Vector n2 = new Vector(t.y * n1.z - t.z * n1.y, t.z * n1.x - t.x * n1.z, t.x * n1.y - t.y * n1.x);
                foreach (gPoint q in profile)
                {
                    double u = (q.x - basePoint.x) * scale, v = (q.y - basePoint.y) * scale;
                    res.vertices.Add(new Vertex(p[i].x + u * n1.x + v * n2.x, p[i].y + u * n1.y + v * n2.y, p[i].z + u * n1.z + v * n2.z));
                }
            }
            int last = closed && !profile.IsClosed() ? m : m - 1;
            for (int i = 0; i + 1 < n; i++)
                for (int j = 0; j < last; j++)
                    res.facelist.AddRange(new[] { i * m + j + 1, (i + 1) * m + j + 1, (i + 1) * m + (j + 1) % m + 1, i * m + (j + 1) % m + 1, -1 });
            return res;
        }
    }

    /// <summary>Polygon clipping operations.</summary>
    public static class GpcWrapper
    {
        public enum ClippingOperation
        {
            GPC_INT = 1,
            AND = GPC_INT,
            vdCoIncludeIfSet = 2,
            Union = 3,
            Difference = 4,
        }

        /// <summary>A mesh: its vertices and, five numbers a face, four 1-based vertex numbers and a colour (-1).</summary>
        public class ClippingPolyFace
        {
            public Vertexes vertices = new Vertexes();
            public Int32Array facelist = new Int32Array();
        }
    }

    /// <summary>The kinds of points the cursor snaps to.</summary>
    [Flags]
    public enum OsnapMode
    {
        NONE = 0, END = 1, MID = 2, CEN = 4, NODE = 8, QUA = 16, INS = 32, PER = 64, TANG = 128, NEA = 256, ISECT = 512, APPARENTINT = 1024,
        DISABLE = 0x8000,
    }

    /// <summary>Snap points found on figures.</summary>
    public class OsnapPoints : gPoints
    {
        /// <summary>Orders the points by their distance from <paramref name="point"/> in the XY plane, nearest first.</summary>
        public void Short2D100(gPoint point, MiviTro.Professional.Control.ErrorMessageCatcher.BreakMessageMethod breakMethod, int flag)
        {
            Sort((a, b) => gPoint.Distance2D(point, a).CompareTo(gPoint.Distance2D(point, b)));
        }
    }

    /// <summary>Angular units of a drawing.</summary>
    public class AUnits
    {
        public enum AUnitType { Decimal = 0 }
        public enum AZeroSuppression { DoNotSupress = 0 }
        public AUnitType UType { get; set; }
        public short Precision { get; set; }

        public AUnits() { }
        public AUnits(AUnitType type, short precision, AZeroSuppression zeros) { UType = type; Precision = precision; }

        /// <summary>An angle in radians written in degrees with Precision decimals.</summary>
        public string FormatAngle(double radians) { return Globals.RadiansToDegrees(radians).ToString("F" + Math.Max((short)0, Precision), System.Globalization.CultureInfo.InvariantCulture); }
        /// <summary>An angle read in degrees, in radians (0 for text that is no number).</summary>
        public double AngleFromString(string text) { double d; return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? Globals.DegreesToRadians(d) : 0.0; }
    }

    /// <summary>Linear units of a drawing.</summary>
    public class LUnits
    {
        public enum LUnitType { Decimal = 2 }
        public enum LZeroSuppression { Feet_and_inches = 1, SuppressLeadingZeros = 4 }
        public LUnitType UType { get; set; } = LUnitType.Decimal;
        public short Precision { get; set; } = 4;

        public LUnits() { }
        public LUnits(LUnitType type, short precision, LZeroSuppression zeros) { UType = type; Precision = precision; }

        public string FormatLength(double value) { return value.ToString("F" + Math.Max((short)0, Precision), System.Globalization.CultureInfo.InvariantCulture); }
        public double LengthFromString(string text) { double d; return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0.0; }
    }
}
