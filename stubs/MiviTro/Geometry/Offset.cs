// Part of the engine stand-in (stubs/MiviTro): parallel copies of polylines.
using System;
using MiviTro.Generics;

namespace MiviTro.Geometry.Offset
{
    public static class OffsetStatic
    {
        /// <summary>The direction of the segment from <paramref name="a"/> (with its bulge) to <paramref name="b"/>, at its start or end.</summary>
        private static double Tangent(Vertex a, gPoint b, bool atEnd)
        {
            double sweep = 4 * Math.Atan(a.Bulge);
            return Math.Atan2(b.y - a.y, b.x - a.x) + (atEnd ? sweep / 2 : -sweep / 2);
        }

        /// <summary>
        /// The polyline moved <paramref name="dist"/> to its left (negative: right). Each vertex
        /// moves along the mitre of its two segments; arcs stay concentric, so they keep their
        /// bulge. The stand-in gives one piece.
        /// </summary>
        public static vdArray<Vertexes> Offset(Vertexes vs, double dist)
        {
            vdArray<Vertexes> ret = new vdArray<Vertexes>();
            int n = vs.Count;
            if (n < 2) return ret;
            Vertexes res = new Vertexes();
            for (int i = 0; i < n; i++)
            {
                double? tin = i > 0 && !vs[i - 1].AreEqual(vs[i]) ? Tangent(vs[i - 1], vs[i], true) : (double?)null;
                double? tout = i < n - 1 && !vs[i].AreEqual(vs[i + 1]) ? Tangent(vs[i], vs[i + 1], false) : (double?)null;
                double a = (tin ?? tout ?? 0.0) + Math.PI / 2, b = (tout ?? tin ?? 0.0) + Math.PI / 2;
                double bx = Math.Cos(a) + Math.Cos(b), by = Math.Sin(a) + Math.Sin(b), len = Math.Sqrt(bx * bx + by * by);
                double d = dist;
                if (len > 1e-9)
                {
                    bx /= len; by /= len;
                    d = dist / Math.Max(0.1, bx * Math.Cos(a) + by * Math.Sin(a));
                }
                else { bx = Math.Cos(a); by = Math.Sin(a); }
                res.Add(new Vertex(vs[i].x + bx * d, vs[i].y + by * d, vs[i].z, vs[i].Bulge));
            }
            ret.AddItem(res);
            return ret;
        }
    }
}
