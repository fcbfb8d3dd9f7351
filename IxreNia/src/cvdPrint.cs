// The missing COM wrapper of the engine's printer object, written from its callers (cvdDocument, cvdLayout) and PrinterPreviewObjectList.
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("EF2D5C9A-8BA6-423C-8487-B278BA02AB58")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdPrint))]
    public class cvdPrint : cvdObject, VDrawI5.vdPrint
    {
        internal cvdPrint(MiviTro.Professional.vdObjects.vdPrint wrapObj) { mObj = wrapObj; }

        /// <summary>
        /// Paints the print preview of this printer into the client's window; false when the
        /// window cannot be hooked.
        /// </summary>
        public bool AttachPreview(int WindowHandle)
        {
            return PrinterPreviewObjectList.AttachPreview(WindowHandle, Wrapper);
        }

        /// <summary>
        /// Gives the window its own window procedure back.
        /// </summary>
        public void DetachPreview(int WindowHandle)
        {
            PrinterPreviewObjectList.DetachPreview(WindowHandle, true);
        }

        internal new MiviTro.Professional.vdObjects.vdPrint Wrapper
        {
            get { return (MiviTro.Professional.vdObjects.vdPrint)mObj; }
        }
    }
}
