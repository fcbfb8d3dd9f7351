/*
 * Exposes the drawing's image definitions to COM clients as vdImages and wraps each returned
 * native vdImageDef in a new cvdImageDef. Count and the indexer read the shared
 * cvdDocument.mIgnoreDeleted flag, and when it is set they hide deleted definitions.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography;

using VDrawI5;
using MiviTro;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using winHlp = System.Windows.Forms;

namespace IxreNia
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("16A85C82-EFD1-4634-A314-749DEFECCFC3")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(vdImages))]
    public class cvdImages : cvdObject, vdImages
    {
        /// <summary>
        /// Stores the native collection in the inherited mObj field, and every other member reaches
        /// it only through Wrapper.
        /// </summary>
        internal cvdImages(MiviTro.Professional.vdCollections.vdImages wrapObj)
        {
            mObj = wrapObj;
        }
		public vdImageDef Add(string ImageFileName)
         {
             vdImageDef l = new cvdImageDef(Wrapper.Add(ImageFileName));
             return l;        
        }
        /// <summary>
        /// Looks up by full path name through FindFullPathName and returns null, not an empty
        /// wrapper, when nothing matches.
        /// </summary>
        public vdImageDef FindName(string ImageFileName)
        {
            MiviTro.Professional.vdPrimaries.vdImageDef l = Wrapper.FindFullPathName(ImageFileName);
            if (l == null)
                return null;
            else
                return new cvdImageDef(l);        
        }
        public int Purge()
        {
            return Wrapper.Purge();
        }
        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }
        public vdImageDef this[int Index]
        {
            get
            {
                // Maps Index onto non-deleted entries only: with [A deleted, B, C] and Index 1 the
                // loop skips A, counts B as 0 and returns C.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdImageDef cImageDef in Wrapper)
                    {
                        if (!cImageDef.Deleted)
                        {
                            if (i == Index)
                                return new cvdImageDef(cImageDef);
                            i++;
                        }
                    }
                }
                // Reached when the flag is off or when no live entry matches Index, so Index then
                // acts as a raw native position.
                return new cvdImageDef(Wrapper[Index]);
            }
        }
        public int Count
        {
            get
            {
                // Counts by scanning every entry on each read.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdImageDef cImageDef in Wrapper)
                    {
                        if (!cImageDef.Deleted) i++;
                    }
                    return i;
                }
                return Wrapper.Count;
            }
        }
        internal MiviTro.Professional.vdCollections.vdImages Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdImages)mObj; }
        }
    }
}
