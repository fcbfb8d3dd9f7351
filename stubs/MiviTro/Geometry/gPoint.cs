// Part of the engine stand-in (stubs/MiviTro): points and vectors.
using System;

namespace MiviTro.Geometry
{
    /// <summary>A 3D point; figures keep references to their points, so it is a class.</summary>
    public class gPoint
    {
        public double x;
        public double y;
        public double z;

        public gPoint() { }
        public gPoint(double x, double y) { this.x = x; this.y = y; }
        public gPoint(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public gPoint(gPoint p) { CopyFrom(p); }

        public void CopyFrom(gPoint p) { x = p.x; y = p.y; z = p.z; }

        public bool AreEqual(gPoint p, double equality)
        {
            return Math.Abs(x - p.x) <= equality && Math.Abs(y - p.y) <= equality && Math.Abs(z - p.z) <= equality;
        }

        /// <summary>The point at <paramref name="distance"/> from <paramref name="origin"/> in the XY plane at <paramref name="angle"/>.</summary>
        public static gPoint Polar(gPoint origin, double angle, double distance)
        {
            return new gPoint(origin.x + distance * Math.Cos(angle), origin.y + distance * Math.Sin(angle), origin.z);
        }

        public static double Distance2D(gPoint p1, gPoint p2)
        {
            return Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y));
        }

        public static gPoint operator -(gPoint a, gPoint b) { return new gPoint(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>Points compare by their coordinates.</summary>
        public static bool operator ==(gPoint a, gPoint b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.x == b.x && a.y == b.y && a.z == b.z); }
        public static bool operator !=(gPoint a, gPoint b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj as gPoint; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 31) ^ (z.GetHashCode() * 17); }

        public bool AreEqual(gPoint p) { return AreEqual(p, Globals.DefaultPointEquality); }
        public double Distance2D(gPoint p) { return Distance2D(this, p); }
        public static double Distance3D(gPoint a, gPoint b) { return a.Distance3D(b); }
        public double Distance3D(gPoint p) { return Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y) + (p.z - z) * (p.z - z)); }
        public gPoint Polar(double angle, double distance) { return Polar(this, angle, distance); }
        public static gPoint operator +(gPoint a, gPoint b) { return new gPoint(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static gPoint operator /(gPoint a, double d) { return new gPoint(a.x / d, a.y / d, a.z / d); }
        /// <summary>A copy of the same kind (point, vector or vertex).</summary>
        public object Clone() { return MemberwiseClone(); }
        /// <summary>A plain point at the same place.</summary>
        public gPoint AsgPoint() { return new gPoint(this); }
        /// <summary>The direction to <paramref name="p"/> in the XY plane, in [0, 2π).</summary>
        public double GetAngle(gPoint p) { return Globals.GetAngle(this, p); }
        /// <summary>The distance from the infinite line through <paramref name="l1"/> and <paramref name="l2"/>.</summary>
        public double DistanceFromLine(gPoint l1, gPoint l2) { return Globals.distPointFromLine(this, l1, l2); }
        public static gPoint MidPoint(gPoint a, gPoint b) { return new gPoint((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2); }
    }

    /// <summary>A direction; a point whose coordinates are read as a vector.</summary>
    public class Vector : gPoint
    {
        public Vector() { }
        public Vector(double x, double y, double z) : base(x, y, z) { }
        public Vector(gPoint p) : base(p) { }
        /// <summary>The vector from <paramref name="from"/> to <paramref name="to"/>.</summary>
        public Vector(gPoint from, gPoint to) : base(to.x - from.x, to.y - from.y, to.z - from.z) { }

        /// <summary>True for the vector (0, 0, 1).</summary>
        public bool Is001() { return Globals.AreEqual(x, 0.0) && Globals.AreEqual(y, 0.0) && Globals.AreEqual(z, 1.0); }

        /// <summary>The unit normal of the plane through three points into <paramref name="normal"/>; false when they are on one line.</summary>
        public static bool CalculateNormal3P(gPoint p1, gPoint p2, gPoint p3, out Vector normal)
        {
            double ax = p2.x - p1.x, ay = p2.y - p1.y, az = p2.z - p1.z, bx = p3.x - p1.x, by = p3.y - p1.y, bz = p3.z - p1.z;
            normal = new Vector(ay * bz - az * by, az * bx - ax * bz, ax * by - ay * bx);
            if (Math.Sqrt(normal.x * normal.x + normal.y * normal.y + normal.z * normal.z) < 1e-12) return false;
            normal.Normalize();
            return true;
        }

        public void Normalize()
        {
            double len = Math.Sqrt(x * x + y * y + z * z);
            if (len == 0.0) return;
            x /= len; y /= len; z /= len;
        }

        /// <summary>The direction of the vector in the XY plane, in [0, 2π).</summary>
        public double Angle2DDirection() { return Globals.FixAngle(Math.Atan2(y, x)); }
    }

    /// <summary>A polyline vertex: a point with the bulge of the segment that starts at it.</summary>
    public class Vertex : gPoint
    {
        public double Bulge;
        public Vertex() { }
        public Vertex(double x, double y, double z, double bulge) : base(x, y, z) { Bulge = bulge; }
        public Vertex(double x, double y, double z) : base(x, y, z) { }
        /// <summary>A vertex at <paramref name="p"/>, with its bulge when it is a vertex.</summary>
        public Vertex(gPoint p) : base(p) { Vertex v = p as Vertex; if (v != null) Bulge = v.Bulge; }
        public gPoint VertexPoint { get { return new gPoint(this); } }
    }
}
