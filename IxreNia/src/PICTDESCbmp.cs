// The missing PICTDESC record that STDOLE.Utilities hands to OleCreatePictureIndirect, written from its two callers.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace IxreNia
{
    namespace STDOLE
    {
        /// <summary>
        /// Native PICTDESC layout: size, picture type, then the bitmap and palette handles; an icon
        /// keeps its handle in the bitmap slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class PICTDESCbmp
        {
            internal int cbSizeofstruct = Marshal.SizeOf(typeof(PICTDESCbmp));
            internal int picType;
            internal IntPtr hbitmap;
            internal IntPtr hpal = IntPtr.Zero;

            internal PICTDESCbmp(Bitmap bitmap)
            {
                picType = (int)PICTYPE.PICTYPE_BITMAP;
                hbitmap = bitmap.GetHbitmap();
            }

            internal PICTDESCbmp(IntPtr iconhandle)
            {
                picType = (int)PICTYPE.PICTYPE_ICON;
                hbitmap = iconhandle;
            }
        }
    }
}
