// Part of the engine stand-in (stubs/MiviTro): point lists and typed arrays.
using System;
using System.Collections.Generic;

namespace MiviTro.Geometry
{
    public class gPoints : List<gPoint>
    {
        public gPoints() { }

        public gPoint Last() { return Count == 0 ? null : this[Count - 1]; }

        public bool IsClosed() { return Count > 2 && this[0].AreEqual(this[Count - 1], Globals.DefaultPointEquality); }

        /// <summary>Repeats the first point at the end unless the list is already closed.</summary>
        public void makeClosed()
        {
            if (Count > 1 && !IsClosed()) Add(new gPoint(this[0]));
        }

        public void RemoveAll() { Clear(); }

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
    }

    public class DoubleArray : List<double>
    {
        public DoubleArray() { }
        /// <summary>An array of <paramref name="count"/> zeros.</summary>
        public DoubleArray(int count) : base(new double[count]) { }
    }

    public class Int32Array : List<int>
    {
    }

    public class ByteArray : List<byte>
    {
        public ByteArray() { }
        public ByteArray(IEnumerable<byte> bytes) : base(bytes) { }
        public void AddItem(byte b) { Add(b); }
        /// <summary>The little-endian unsigned 32-bit value at <paramref name="offset"/>.</summary>
        public uint ReadInt32(int offset)
        {
            return (uint)(this[offset] | (this[offset + 1] << 8) | (this[offset + 2] << 16) | (this[offset + 3] << 24));
        }
    }
}
