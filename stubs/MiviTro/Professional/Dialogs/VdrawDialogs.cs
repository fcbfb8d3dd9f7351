// Part of the engine stand-in (stubs/MiviTro): the engine's pick dialogs. The stand-in shows none: each ends as if closed with the value it was given.
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.Dialogs
{
    public class VdrawDialogs
    {
        public VdrawDialogs(vdDocument document, object owner) { }

        public vdColor GetColorDlg(vdColor color) { return color; }
        public vdColor GetColorDlg(vdColor color, bool extraButtons) { return color; }
        public vdHatchPattern GetHatchPatternDlg(vdHatchPattern pattern) { return pattern; }
        public vdLineType GetLineTypeDlg(vdLineType lineType, bool layerLineTypes) { return lineType; }
        public VdConstLineWeight GetLineWeightDlg(VdConstLineWeight lineWeight) { return lineWeight; }
        public void GetOsnapDialog() { }
        public void LayerControl() { }
    }
}
