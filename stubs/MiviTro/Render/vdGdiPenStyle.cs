// Part of the engine stand-in (stubs/MiviTro): the pen a render draws with.
using System;
using System.Drawing;

namespace MiviTro.Render
{
    public class vdGdiPenStyle
    {
        public vdGdiPenStyle()
        {
            color = Color.Black;
            LineType = new grLineType();
            LineTypeScale = 1.0;
            AlphaBlending = 255;
        }

        public vdGdiPenStyle(vdGdiPenStyle other)
        {
            color = other.color;
            LineType = other.LineType;
            LineTypeScale = other.LineTypeScale;
            AlphaBlending = other.AlphaBlending;
            PenWidth = other.PenWidth;
            LineWeight = other.LineWeight;
        }

        public Color color { get; set; }
        public grLineType LineType { get; set; }
        /// <summary>Scale of the line type pattern, in drawing units per pattern unit.</summary>
        public double LineTypeScale { get; set; }
        public byte AlphaBlending { get; set; }
        /// <summary>Width in drawing units; 0 draws the thinnest line.</summary>
        public double PenWidth { get; set; }
        /// <summary>Width in hundredths of a millimetre, used when <see cref="PenWidth"/> is 0.</summary>
        public int LineWeight { get; set; }

        /// <summary>Makes the pen a standard one: no width in drawing units, <paramref name="lineWeight"/> hundredths of a millimetre.</summary>
        public void SetStdWidth(int lineWeight)
        {
            PenWidth = 0.0;
            LineWeight = lineWeight;
        }

        /// <summary>The width in pixels of <paramref name="render"/>, at least one pixel.</summary>
        public double GetPixelWidth(vdRender render)
        {
            double w = 0.0;
            if (PenWidth > 0.0)
                w = PenWidth * render.CurrentMatrix.Properties.Scales.x / render.PixelSize;
            else if (LineWeight > 0)
                w = LineWeight / 100.0 / 25.4 * render.DpiY;
            w *= render.VportScale;
            return Math.Max(w, 1.0);
        }

        /// <summary>Kinds of gradient fill.</summary>
        public enum GradientType
        {
            Invalid = -1, None = 0, NoGradient = None, none = None, Horizontal = 1, linear = Horizontal, Vertical = 2, invlinear = Vertical,
            Spherical = 3, spherical = Spherical, InvSpherical = 4, invspherical = InvSpherical, Hemispherical = 5, hemispherical = Hemispherical,
            InvHemispherical = 6, invhemispherical = InvHemispherical,
        }
    }
}
