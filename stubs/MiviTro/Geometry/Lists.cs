// Part of the engine stand-in (stubs/MiviTro): point lists and typed arrays.
using System;
using System.Collections.Generic;

namespace MiviTro.Geometry
{
    public class gPoints : List<gPoint>
    {
        public gPoints() { }

        public void RemoveLast() { if (Count > 0) RemoveAt(Count - 1); }

        public gPoint Last() { return Count == 0 ? null : this[Count - 1]; }

        /// <summary>Removes the first point equal to <paramref name="point"/>.</summary>
        public bool RemoveItem(gPoint point)
        {
            int i = FindIndex(p => p == point || (point != null && p.AreEqual(point, Globals.DefaultPointEquality)));
            if (i >= 0) RemoveAt(i);
            return i >= 0;
        }

        /// <summary>The centre of the points' extents.</summary>
        public gPoint MidPoint { get { return GetBox().MidPoint; } }

        public bool IsClosed() { return Count > 2 && this[0].AreEqual(this[Count - 1], Globals.DefaultPointEquality); }

        /// <summary>Repeats the first point at the end unless the list is already closed.</summary>
        public void makeClosed()
        {
            if (Count > 1 && !IsClosed()) Add(new gPoint(this[0]));
        }

        public void RemoveAll() { Clear(); }

        /// <summary>The vertex each point came from, for points sampled along arcs.</summary>
        public Int32Array SegmentPoints { get; set; }

        /// <summary>The length of the line through the points.</summary>
        public double Length()
        {
            double len = 0.0;
            for (int i = 1; i < Count; i++) len += this[i - 1].Distance3D(this[i]);
            return len;
        }

        public void RemoveEqualPoints()
        {
            for (int i = Count - 1; i > 0; i--)
                if (this[i].AreEqual(this[i - 1], Globals.DefaultPointEquality)) RemoveAt(i);
        }

        public Box GetBox()
        {
            Box box = new Box();
            box.AddPoints(this);
            return box;
        }

        /// <summary>Signed area in the XY plane, positive for counter-clockwise points.</summary>
        public double Area()
        {
            double a = 0.0;
            for (int i = 0; i < Count; i++)
            {
                gPoint p = this[i], q = this[(i + 1) % Count];
                a += p.x * q.y - q.x * p.y;
            }
            return a / 2.0;
        }
    }

    public class Vertexes : List<Vertex>
    {
        public Vertexes() { }
        public Vertexes(int capacity) : base(capacity) { }

        /// <summary>Repeats the first vertex at the end unless the last one is already there.</summary>
        public void makeClosed()
        {
            if (Count > 1 && !this[0].AreEqual(this[Count - 1], Globals.DefaultPointEquality)) Add(new Vertex(this[0].x, this[0].y, this[0].z, 0.0));
        }
        /// <summary>Vertices at the points of <paramref name="other"/>, with the bulges of those that are vertices.</summary>
        public Vertexes(IEnumerable<gPoint> other) { foreach (gPoint p in other) Add(new Vertex(p)); }

        /// <summary>Adds <paramref name="p"/> itself when it is a vertex, else a vertex at it.</summary>
        public void Add(gPoint p) { base.Add(p as Vertex ?? new Vertex(p)); }
        public void AddRange(IEnumerable<gPoint> points) { foreach (gPoint p in points) Add(p); }
        public Vertex Last() { return Count == 0 ? null : this[Count - 1]; }
        public void RemoveAll() { Clear(); }
        /// <summary>A list of copies of the vertices.</summary>
        public object Clone() { return new Vertexes(this); }
        public bool IsClosed() { return Count > 2 && this[0].AreEqual(this[Count - 1], Globals.DefaultPointEquality); }

        /// <summary>The area enclosed by the vertices in the XY plane, bulged segments included (closed back to the first).</summary>
        public double Area()
        {
            double a = 0.0;
            for (int i = 0; i < Count; i++)
            {
                Vertex p = this[i], q = this[(i + 1) % Count];
                a += (p.x * q.y - q.x * p.y) / 2.0;
                double c = p.Distance2D(q), t = 4 * Math.Atan(p.Bulge);
                if (i + 1 < Count && p.Bulge != 0.0 && c > 0.0) { double r = c / (2 * Math.Sin(Math.Abs(t) / 2)); a += Math.Sign(t) * r * r / 2 * (Math.Abs(t) - Math.Sin(Math.Abs(t))); }
            }
            return Math.Abs(a);
        }

        /// <summary>The index of the first vertex at <paramref name="p"/>, or -1.</summary>
        public int FindVertexPoint(gPoint p) { return FindIndex(v => v.AreEqual(p, Globals.DefaultPointEquality)); }
    }

    public class DoubleArray : List<double>
    {
        public DoubleArray() { }
        /// <summary>An array of <paramref name="count"/> zeros.</summary>
        public DoubleArray(int count) : base(new double[count]) { }
    }

    public class Int32Array : List<int>
    {
        public void AddItem(int item) { Add(item); }
        public void RemoveAll() { Clear(); }
    }

    /// <summary>The interface the native converters read byte arrays through.</summary>
    public interface IByteArray
    {
    }

    public class ByteArray : List<byte>, IByteArray
    {
        public ByteArray() { }
        public ByteArray(IEnumerable<byte> bytes) : base(bytes) { }
        public byte[] ToByteArray() { return ToArray(); }
        public void AddItem(byte b) { Add(b); }

        /// <summary>Adds the bytes written as pairs of hexadecimal digits.</summary>
        public void AddHexString(string hex)
        {
            for (int i = 0; i + 1 < hex.Length; i += 2) Add(Convert.ToByte(hex.Substring(i, 2), 16));
        }

        public string ToHexString() { return ToHexString(0, Count); }

        /// <summary>Up to <paramref name="count"/> bytes from <paramref name="start"/> as upper-case hexadecimal digits.</summary>
        public string ToHexString(int start, int count)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = start; i < Math.Min(Count, start + count); i++) sb.Append(this[i].ToString("X2"));
            return sb.ToString();
        }
        /// <summary>The little-endian unsigned 32-bit value at <paramref name="offset"/>.</summary>
        public uint ReadInt32(int offset)
        {
            return (uint)(this[offset] | (this[offset + 1] << 8) | (this[offset + 2] << 16) | (this[offset + 3] << 24));
        }
    }
}
