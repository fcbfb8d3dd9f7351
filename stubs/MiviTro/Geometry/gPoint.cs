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
    }

    /// <summary>A direction; a point whose coordinates are read as a vector.</summary>
    public class Vector : gPoint
    {
        public Vector() { }
        public Vector(double x, double y, double z) : base(x, y, z) { }
        public Vector(gPoint p) : base(p) { }
        /// <summary>The vector from <paramref name="from"/> to <paramref name="to"/>.</summary>
        public Vector(gPoint from, gPoint to) : base(to.x - from.x, to.y - from.y, to.z - from.z) { }

        public void Normalize()
        {
            double len = Math.Sqrt(x * x + y * y + z * z);
            if (len == 0.0) return;
            x /= len; y /= len; z /= len;
        }
    }

    /// <summary>A polyline vertex: a point with the bulge of the segment that starts at it.</summary>
    public class Vertex : gPoint
    {
        public double Bulge;
        public Vertex() { }
        public Vertex(double x, double y, double z, double bulge) : base(x, y, z) { Bulge = bulge; }
    }
}
