// Part of the engine stand-in (stubs/MiviTro): the render that draws figures with GDI+ into a Graphics (the drawing control, pictures).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Matrix = MiviTro.Geometry.Matrix;
using MiviTro.Geometry;

namespace MiviTro.Render
{
    /// <summary>Draws the primitives into <see cref="Graphics"/>, through World2Pixelmatrix.</summary>
    public class vdGdiRender : vdRender
    {
        public Graphics Graphics { get; set; }

        private PointF[] ToPixels(gPoints points)
        {
            Matrix m = World2Pixelmatrix;
            PointF[] pts = new PointF[points.Count];
            for (int i = 0; i < pts.Length; i++)
            {
                gPoint p = m.Transform(points[i]);
                pts[i] = new PointF((float)p.x, (float)p.y);
            }
            return pts;
        }

        private Pen NewPen() { return new Pen(SystemPenColor, (float)PenStyle.GetPixelWidth(this)); }

        public override void Clear(Color color, bool applyGradient)
        {
            if (Graphics != null) Graphics.Clear(color);
        }

        public override void DrawPLine(object sender, gPoints points)
        {
            if (Graphics == null || points.Count < 2) return;
            using (Pen pen = NewPen()) Graphics.DrawLines(pen, ToPixels(points));
        }

        public override void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype)
        {
            if (Graphics == null || points.Count < 3) return;
            using (Brush brush = new SolidBrush(SystemPenColor)) Graphics.FillPolygon(brush, ToPixels(points));
        }

        public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
            if (Graphics == null) return;
            using (Pen pen = NewPen()) Graphics.DrawLine(pen, (float)p1.x, (float)p1.y, (float)p2.x, (float)p2.y);
        }

        /// <summary>Draws the text in the style's text space (em height EmHeight, y up, top at 0).</summary>
        public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {
            double[] a = World2Pixelmatrix.As2dMatrix();
            if (Graphics == null || a == null || string.IsNullOrEmpty(str)) return;
            GraphicsState state = Graphics.Save();
            try
            {
                using (System.Drawing.Drawing2D.Matrix gm = new System.Drawing.Drawing2D.Matrix((float)a[0], (float)a[1], (float)a[2], (float)a[3], (float)a[4], (float)a[5]))
                using (Font font = new Font(style.FontFamily, style.EmHeight, extra != null && extra.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
                using (Brush brush = new SolidBrush(SystemPenColor))
                {
                    Graphics.MultiplyTransform(gm);
                    Graphics.DrawString(str, font, brush, 0f, 0f, StringFormat.GenericTypographic);
                }
            }
            catch (ArgumentException)
            {
            }
            finally
            {
                Graphics.Restore(state);
            }
        }

        /// <summary>Draws the image over the rectangle (0,0)-(cWidth,cHeight) of the current object space.</summary>
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
            if (Graphics == null || cImage == null || !cImage.IsValid()) return;
            gPoints corners = new gPoints();
            corners.Add(new gPoint(0, cHeight));
            corners.Add(new gPoint(cWidth, cHeight));
            corners.Add(new gPoint(0, 0));
            Graphics.DrawImage(cImage.Image, ToPixels(corners));
        }
    }
}
