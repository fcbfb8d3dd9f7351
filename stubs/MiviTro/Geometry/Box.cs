// Part of the engine stand-in (stubs/MiviTro): an axis-aligned bounding box.
using System;
using System.Collections.Generic;

namespace MiviTro.Geometry
{
    public class Box
    {
        private gPoint mMin = new gPoint();
        private gPoint mMax = new gPoint();
        private bool mEmpty = true;

        public Box() { }
        public Box(Box other) { AddBox(other); }
        public Box(gPoint p1, gPoint p2) { AddPoint(p1); AddPoint(p2); }

        public bool IsEmpty { get { return mEmpty; } }
        public double ZMin { get { return mMin.z; } }
        public double ZMax { get { return mMax.z; } }
        public Box ToBox() { return new Box(this); }
        public gPoint Min { get { return mMin; } }
        public gPoint Max { get { return mMax; } }
        public double Left { get { return mMin.x; } }
        public double Right { get { return mMax.x; } }
        public double Bottom { get { return mMin.y; } }
        public double Top { get { return mMax.y; } }
        public double Width { get { return mEmpty ? 0.0 : mMax.x - mMin.x; } }
        public double Height { get { return mEmpty ? 0.0 : mMax.y - mMin.y; } }
        public gPoint MidPoint { get { return gPoint.MidPoint(mMin, mMax); } }

        public void Empty()
        {
            mEmpty = true;
            mMin = new gPoint();
            mMax = new gPoint();
        }

        public void AddPoint(gPoint p)
        {
            if (mEmpty)
            {
                mMin = new gPoint(p);
                mMax = new gPoint(p);
                mEmpty = false;
                return;
            }
            mMin.x = Math.Min(mMin.x, p.x); mMin.y = Math.Min(mMin.y, p.y); mMin.z = Math.Min(mMin.z, p.z);
            mMax.x = Math.Max(mMax.x, p.x); mMax.y = Math.Max(mMax.y, p.y); mMax.z = Math.Max(mMax.z, p.z);
        }

        public void AddPoints(IEnumerable<gPoint> points)
        {
            foreach (gPoint p in points) AddPoint(p);
        }

        public void AddBox(Box box)
        {
            if (box == null || box.IsEmpty) return;
            AddPoint(box.Min);
            AddPoint(box.Max);
        }

        /// <summary>Makes the box the extents of its transformed corners.</summary>
        public void TransformBy(Matrix mat)
        {
            if (mEmpty || mat == null) return;
            gPoint a = mMin, b = mMax;
            Empty();
            for (int i = 0; i < 8; i++)
                AddPoint(mat.Transform(new gPoint((i & 1) == 0 ? a.x : b.x, (i & 2) == 0 ? a.y : b.y, (i & 4) == 0 ? a.z : b.z)));
        }

        /// <summary>Grows the box by <paramref name="d"/> on each side.</summary>
        public void ExpandBy(double d)
        {
            if (mEmpty) return;
            mMin = new gPoint(mMin.x - d, mMin.y - d, mMin.z - d);
            mMax = new gPoint(mMax.x + d, mMax.y + d, mMax.z + d);
        }

        /// <summary>Grows the box by <paramref name="width"/> on each side in X and Y.</summary>
        public void AddWidth(double width)
        {
            if (mEmpty) return;
            mMin = new gPoint(mMin.x - width, mMin.y - width, mMin.z);
            mMax = new gPoint(mMax.x + width, mMax.y + width, mMax.z);
        }

        /// <summary>True when <paramref name="p"/> lies within the box in the XY plane.</summary>
        public bool PointInBox(gPoint p) { return !mEmpty && p != null && p.x >= mMin.x && p.x <= mMax.x && p.y >= mMin.y && p.y <= mMax.y; }
        /// <summary>True when this box lies within <paramref name="other"/> in the XY plane.</summary>
        public bool BoxInBox(Box other) { return !mEmpty && other != null && other.PointInBox(mMin) && other.PointInBox(mMax); }

        public gPoint LowerRight { get { return new gPoint(mMax.x, mMin.y, mMin.z); } }
        public gPoint UpperLeft { get { return new gPoint(mMin.x, mMax.y, mMax.z); } }
    }
}
