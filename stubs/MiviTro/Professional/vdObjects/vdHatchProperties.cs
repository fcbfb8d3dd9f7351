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
        public vdColor FillColor { get; private set; }
        public vdColor FillBkColor { get; private set; }
        public vdBlock HatchBlock { get; set; }
        public vdImageDef HatchImage { get; set; }
        public vdHatchPattern HatchPattern { get; private set; }
        public double HatchScale { get; set; } = 1.0;
        public double HatchAngle { get; set; }
        /// <summary>Opacity of a solid fill, 255 for opaque.</summary>
        public byte Solid2dTransparency { get; set; } = 255;

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            FillColor.SetUnRegisterDocument(document);
            FillBkColor.SetUnRegisterDocument(document);
        }
    }
}
