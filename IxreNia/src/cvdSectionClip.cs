// The missing COM wrapper of one engine section clip, written from its caller cvdSectionCLips.
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("BC2C2D0E-6A7E-4954-B8E9-0971ECE3AEA1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdSectionClip))]
    public class cvdSectionClip : cvdObject, VDrawI5.vdSectionClip
    {
        internal cvdSectionClip(MiviTro.Professional.vdObjects.vdSectionClip wrapObj) { mObj = wrapObj; }

        internal new MiviTro.Professional.vdObjects.vdSectionClip Wrapper
        {
            get { return (MiviTro.Professional.vdObjects.vdSectionClip)mObj; }
        }
    }
}
