/*
 * Wraps the drawing's line type collection for COM clients as vdLineTypes and hands out a new
 * cvdLineType around each native entry it returns. Add and FindName forward to the native
 * collection kept in mObj, and FindName yields null when no name matches. Count and the indexer
 * honour the shared cvdDocument.mIgnoreDeleted flag, and when it is set they count and index over
 * non-deleted line types only.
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
    [Guid("F7D458AB-75A1-4dfb-8223-6FED78062C1B")][ComVisible(true)]
    [ComDefaultInterface(typeof(vdLineTypes))]
    public class cvdLineTypes : cvdObject, vdLineTypes
    {
        internal cvdLineTypes(MiviTro.Professional.vdCollections.vdLineTypes wrapObj)
        {
            mObj = wrapObj;
        }
        public vdLineType Add(string LineTypeName)
        {
            vdLineType lt = new cvdLineType(Wrapper.Add( LineTypeName));
            return lt;
        }
        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }
        public vdLineType FindName(string LineTypeName)
        {
            MiviTro.Professional.vdPrimaries.vdLineType lt = Wrapper.FindName(LineTypeName);
            if (lt == null)
                return null;
            else
                return new cvdLineType(lt);
        }
        public vdLineType this[int Index]
        {
            get
            {
                // With the flag set, Index selects the n-th line type whose Deleted is false: for
                // [X, Y deleted, Z], Index 1 returns Z.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdLineType cLineType in Wrapper)
                    {
                        if (!cLineType.Deleted)
                        {
                            if (i == Index)
                                return new cvdLineType(cLineType);
                            i++;
                        }
                    }
                }
                // Used when the flag is off or Index lies beyond the live entries, so Index then
                // acts as a raw native position.
                return new cvdLineType(Wrapper[Index]);
            }
        }
        public int Count
        {
            get
            {
                // Each read rescans the whole collection, so a loop that uses Count and the
                // indexer scans again on every step.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdLineType cLineType in Wrapper)
                    {
                        if (!cLineType.Deleted) i++;
                    }
                    return i;
                }
                return Wrapper.Count;
            }
        }
        internal MiviTro.Professional.vdCollections.vdLineTypes Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdLineTypes)mObj; }
        }
    }
}
