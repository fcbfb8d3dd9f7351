// Part of the engine stand-in (stubs/MiviTro): 4x4 transforms.
using System;

namespace MiviTro.Geometry
{
    /// <summary>
    /// A 4x4 transform applied to column vectors (p' = M p). Each operation (TranslateMatrix,
    /// RotateZMatrix, ScaleMatrix, Multiply) is applied after the transforms already held, so
    /// <c>m.TranslateMatrix(t); m.Multiply(b);</c> first moves by t and then applies b.
    /// </summary>
    public class Matrix
    {
        private double[,] m = new double[4, 4];

        public Matrix() { IdentityMatrix(); }
        public Matrix(Matrix other) { Array.Copy(other.m, m, 16); }

        public void IdentityMatrix()
        {
            Array.Clear(m, 0, 16);
            m[0, 0] = m[1, 1] = m[2, 2] = m[3, 3] = 1.0;
        }

        public bool IsUnitMatrix()
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    if (!Globals.AreEqual(m[r, c], r == c ? 1.0 : 0.0, 1e-12)) return false;
            return true;
        }

        /// <summary>this = b * this: the transform of <paramref name="b"/> follows this one.</summary>
        public void Multiply(Matrix b)
        {
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0.0;
                    for (int k = 0; k < 4; k++) s += b.m[i, k] * m[k, j];
                    r[i, j] = s;
                }
            m = r;
        }

        private void Apply(double[,] op)
        {
            Matrix b = new Matrix();
            b.m = op;
            Multiply(b);
        }

        public void TranslateMatrix(double dx, double dy, double dz)
        {
            Apply(new double[,] { { 1, 0, 0, dx }, { 0, 1, 0, dy }, { 0, 0, 1, dz }, { 0, 0, 0, 1 } });
        }
        public void TranslateMatrix(double dx, double dy) { TranslateMatrix(dx, dy, 0.0); }
        public void TranslateMatrix(gPoint offset) { TranslateMatrix(offset.x, offset.y, offset.z); }

        public void ScaleMatrix(double sx, double sy, double sz)
        {
            Apply(new double[,] { { sx, 0, 0, 0 }, { 0, sy, 0, 0 }, { 0, 0, sz, 0 }, { 0, 0, 0, 1 } });
        }

        public void RotateXMatrix(double rad)
        {
            double c = Math.Cos(rad), s = Math.Sin(rad);
            Apply(new double[,] { { 1, 0, 0, 0 }, { 0, c, -s, 0 }, { 0, s, c, 0 }, { 0, 0, 0, 1 } });
        }
        public void RotateYMatrix(double rad)
        {
            double c = Math.Cos(rad), s = Math.Sin(rad);
            Apply(new double[,] { { c, 0, s, 0 }, { 0, 1, 0, 0 }, { -s, 0, c, 0 }, { 0, 0, 0, 1 } });
        }
        public void RotateZMatrix(double rad)
        {
            double c = Math.Cos(rad), s = Math.Sin(rad);
            Apply(new double[,] { { c, -s, 0, 0 }, { s, c, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } });
        }

        public gPoint Transform(gPoint p)
        {
            double x = m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3];
            double y = m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3];
            double z = m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3];
            return new gPoint(x, y, z);
        }

        /// <summary>A transformed copy of the vertex, with its bulge.</summary>
        public Vertex Transform(Vertex v)
        {
            gPoint p = Transform((gPoint)v);
            return new Vertex(p.x, p.y, p.z, v.Bulge);
        }

        /// <summary>Transforms the vertices in place.</summary>
        public void Transform(Vertexes vertices)
        {
            for (int i = 0; i < vertices.Count; i++) vertices[i] = Transform(vertices[i]);
        }

        /// <summary>Turns the direction <paramref name="v"/> in place; the translation does not apply.</summary>
        public void TransformVector(Vector v)
        {
            double x = m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z;
            double y = m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z;
            double z = m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z;
            v.x = x; v.y = y; v.z = z;
        }

        /// <summary>
        /// Follows with the turn from the object coordinate system of <paramref name="normal"/>
        /// (its X axis by the arbitrary axis rule, Z along the normal) to world coordinates.
        /// </summary>
        public void ApplyECS2WCS(Vector normal)
        {
            Vector ax, ay, az;
            EcsAxes(normal, out ax, out ay, out az);
            Apply(new double[,] { { ax.x, ay.x, az.x, 0 }, { ax.y, ay.y, az.y, 0 }, { ax.z, ay.z, az.z, 0 }, { 0, 0, 0, 1 } });
        }

        /// <summary>Follows with the turn from world coordinates to the object coordinate system of <paramref name="normal"/>.</summary>
        public void ApplyWCS2ECS(Vector normal)
        {
            Vector ax, ay, az;
            EcsAxes(normal, out ax, out ay, out az);
            Apply(new double[,] { { ax.x, ax.y, ax.z, 0 }, { ay.x, ay.y, ay.z, 0 }, { az.x, az.y, az.z, 0 }, { 0, 0, 0, 1 } });
        }

        private static void EcsAxes(Vector normal, out Vector ax, out Vector ay, out Vector az)
        {
            az = new Vector(normal);
            az.Normalize();
            if (az.x == 0.0 && az.y == 0.0 && az.z == 0.0) az = new Vector(0, 0, 1);
            ax = Math.Abs(az.x) < 1.0 / 64 && Math.Abs(az.y) < 1.0 / 64 ? new Vector(az.z, 0, -az.x) : new Vector(-az.y, az.x, 0);
            ax.Normalize();
            ay = new Vector(az.y * ax.z - az.z * ax.y, az.z * ax.x - az.x * ax.z, az.x * ax.y - az.y * ax.x);
        }

        public void Invert() { m = GetInvertion().m; }

        public void CopyFrom(Matrix other) { Array.Copy(other.m, m, 16); }
        /// <summary>The element of the last row and column (rows and columns counted from 0).</summary>
        public double A33 { get { return m[3, 3]; } set { m[3, 3] = value; } }
        public object Clone() { return new Matrix(this); }
        /// <summary>The transform of <paramref name="a"/> followed by that of <paramref name="b"/>.</summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            Matrix r = new Matrix(a);
            r.Multiply(b);
            return r;
        }

        /// <summary>Transforms the points in place.</summary>
        public void Transform(gPoints points)
        {
            for (int i = 0; i < points.Count; i++) points[i] = Transform(points[i]);
        }

        /// <summary>Returns transformed copies of the points, closed when <paramref name="close"/> is set.</summary>
        public gPoints Transform(gPoints points, bool close)
        {
            gPoints ret = new gPoints();
            foreach (gPoint p in points) ret.Add(Transform(p));
            if (close) ret.makeClosed();
            return ret;
        }

        /// <summary>The translation part: where the origin goes.</summary>
        public gPoint Offset { get { return new gPoint(m[0, 3], m[1, 3], m[2, 3]); } set { m[0, 3] = value.x; m[1, 3] = value.y; m[2, 3] = value.z; } }
        /// <summary>The direction the Z axis is turned to.</summary>
        public Vector Zdir { get { return Properties.Zdir; } }

        /// <summary>The transformed point rounded to a pixel.</summary>
        public System.Drawing.Point Transform2GDIPoint(gPoint p) { gPoint t = Transform(p); return new System.Drawing.Point((int)Math.Round(t.x), (int)Math.Round(t.y)); }

        public MatrixProperties Properties { get { return new MatrixProperties(this); } }

        /// <summary>
        /// The XY part as the six numbers a b c d e f of a 2D matrix for a space whose y axis
        /// points down (GDI+, SVG): x' = a x + c y + e, y' = b x + d y + f, where y is measured
        /// downwards, so the y column is reversed. Null when the XY part is singular.
        /// </summary>
        public double[] As2dMatrix()
        {
            double det = m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0];
            if (Globals.AreEqual(det, 0.0, 1e-20)) return null;
            return new double[] { m[0, 0], m[1, 0], -m[0, 1], -m[1, 1], m[0, 3], m[1, 3] };
        }

        public Matrix GetInvertion()
        {
            double[,] a = (double[,])m.Clone();
            Matrix inv = new Matrix();
            double[,] r = inv.m;
            for (int c = 0; c < 4; c++)
            {
                int piv = c;
                for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i, c]) > Math.Abs(a[piv, c])) piv = i;
                if (Math.Abs(a[piv, c]) < 1e-300) return new Matrix();
                for (int j = 0; j < 4; j++)
                {
                    double t = a[c, j]; a[c, j] = a[piv, j]; a[piv, j] = t;
                    t = r[c, j]; r[c, j] = r[piv, j]; r[piv, j] = t;
                }
                double d = a[c, c];
                for (int j = 0; j < 4; j++) { a[c, j] /= d; r[c, j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i, c];
                    if (f == 0.0) continue;
                    for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r[i, j] -= f * r[c, j]; }
                }
            }
            return inv;
        }

        internal double this[int row, int col] { get { return m[row, col]; } }
    }

    /// <summary>Derived values of a matrix.</summary>
    public class MatrixProperties
    {
        private readonly Matrix mMatrix;
        internal MatrixProperties(Matrix matrix) { mMatrix = matrix; }

        /// <summary>The larger of the X and Y scales.</summary>
        public double GetScaleXY() { gPoint s = Scales; return Math.Max(s.x, s.y); }

        /// <summary>The turn of the X axis about Z, in radians.</summary>
        public double Zangle { get { return Globals.FixAngle(Math.Atan2(mMatrix[1, 0], mMatrix[0, 0])); } }
        public gPoint Offset { get { return mMatrix.Offset; } }
        /// <summary>True when the transform mirrors (its 3x3 part has a negative determinant).</summary>
        public bool isMirrorAngles()
        {
            double d = mMatrix[0, 0] * (mMatrix[1, 1] * mMatrix[2, 2] - mMatrix[1, 2] * mMatrix[2, 1]) - mMatrix[0, 1] * (mMatrix[1, 0] * mMatrix[2, 2] - mMatrix[1, 2] * mMatrix[2, 0]) + mMatrix[0, 2] * (mMatrix[1, 0] * mMatrix[2, 1] - mMatrix[1, 1] * mMatrix[2, 0]);
            return d < 0.0;
        }
        /// <summary>The direction the Z axis is turned to.</summary>
        public Vector Zdir { get { Vector v = new Vector(mMatrix[0, 2], mMatrix[1, 2], mMatrix[2, 2]); v.Normalize(); return v; } }

        /// <summary>The lengths of the transformed unit axes.</summary>
        public gPoint Scales
        {
            get
            {
                Func<int, double> col = c => Math.Sqrt(mMatrix[0, c] * mMatrix[0, c] + mMatrix[1, c] * mMatrix[1, c] + mMatrix[2, c] * mMatrix[2, c]);
                return new gPoint(col(0), col(1), col(2));
            }
        }

        /// <summary>
        /// Splits the rotation of <paramref name="mat"/> into angles in degrees about X, Y and Z,
        /// applied in that order (mat = Rz * Ry * Rx, translation aside).
        /// </summary>
        public static void getRotations(Matrix mat, out double rx, out double ry, out double rz)
        {
            gPoint s = mat.Properties.Scales;
            double r00 = mat[0, 0] / s.x, r10 = mat[1, 0] / s.x, r20 = mat[2, 0] / s.x;
            double r21 = mat[2, 1] / s.y, r22 = mat[2, 2] / s.z;
            double b = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -r20)));
            double a = Math.Atan2(r21, r22);
            double c = Math.Atan2(r10, r00);
            rx = Globals.RadiansToDegrees(a);
            ry = Globals.RadiansToDegrees(b);
            rz = Globals.RadiansToDegrees(c);
        }
    }
}
