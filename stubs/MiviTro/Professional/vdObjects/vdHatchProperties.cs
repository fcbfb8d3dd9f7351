// Part of the engine stand-in (stubs/MiviTro): the fill of closed figures.
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>A figure that can be filled.</summary>
    public interface IvdHatchFigure
    {
        vdHatchProperties HatchProperties { get; set; }
    }

    public class vdHatchProperties : vdBaseObject
    {
        public vdHatchProperties()
        {
            FillColor = new vdColor();
            FillBkColor = new vdColor();
            HatchPattern = new vdHatchPattern();
        }

        public VdConstFill FillMode { get; set; } = VdConstFill.vdFillModeNone;
        public bool DrawBoundary { get; set; } = true;
        public vdColor FillColor { get; set; }
        public vdColor FillBkColor { get; private set; }
        public vdBlock HatchBlock { get; set; }
        public vdImageDef HatchImage { get; set; }
        public vdHatchPattern HatchPattern { get; set; }
        public double HatchScale { get; set; } = 1.0;
        public double HatchAngle { get; set; }
        /// <summary>Opacity of a solid fill, 255 for opaque.</summary>
        public byte Solid2dTransparency { get; set; } = 255;

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            FillColor.SetUnRegisterDocument(document);
            FillBkColor.SetUnRegisterDocument(document);
            gradientColor2.SetUnRegisterDocument(document);
        }

        public vdHatchProperties(VdConstFill fillMode) : this() { FillMode = fillMode; }

        public Render.vdGdiPenStyle.GradientType gradientTypeProp { get; set; }
        /// <summary>The direction of a gradient fill, in radians.</summary>
        public double gradientAngle { get; set; }
        /// <summary>The second colour of a gradient fill.</summary>
        public vdColor gradientColor2 { get; private set; } = new vdColor();
    }
}
