// The missing COM wrapper of the engine's 3D face, written from its callers (cvdFigure.Create*, cvdEntities.Add3DFace).
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("93C95870-D129-4CAB-A562-A0ECF486AFD9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vd3DFace))]
    public class cvd3DFace : cvdFigure, VDrawI5.vd3DFace
    {
        internal cvd3DFace(MiviTro.Professional.vdFigures.vd3DFace wrapObj) { mObj = wrapObj; }

        internal new MiviTro.Professional.vdFigures.vd3DFace Wrapper
        {
            get { return (MiviTro.Professional.vdFigures.vd3DFace)mObj; }
        }
    }
}
