/*
 * Presents the drawing's lights to COM as vdLights and as a .NET enumerable, and wraps each
 * returned native vdLight in a new cvdLight. Adds, removes, reorders and lookups go through
 * Wrapper to the native collection kept in mObj. Count, the indexer and GetEnumerator read the
 * shared cvdDocument.mIgnoreDeleted flag, and when it is set they skip deleted lights, so their
 * positions agree.
 */
using System;
using System.Collections.Generic;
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
	[ComDefaultInterface(typeof(vdLights))]
    [Guid("D2B47BB5-DF3D-42f1-9BDF-71373DCA396A")]
    [ComVisible(true)]
    public class cvdLights : cvdObject,vdLights, System.Collections.IEnumerable
    {
        internal cvdLights( MiviTro.Professional.vdCollections.vdLights wrapObj)
        {
            mObj = wrapObj;
        }
        public vdLight Add(string Name)
        {
            vdLight l = new cvdLight(Wrapper.Add(Name));
            return l;
        }
        /// <summary>
        /// Casts the interface back to cvdLight to reach the native light, and returns true once
        /// the native AddItem call completes without using any result it gives.
        /// </summary>
        public bool AddItem(vdLight Object)
        {
            Wrapper.AddItem(((cvdLight)Object).Wrapper);
            return true;
        }

        /// <summary>
        /// Only a ToBack of 1 passes true; 0, -1 or any other value passes false.
        /// </summary>
        public void ChangeOrder(vdLight Object, short ToBack)
        {
            Wrapper.ChangeOrder(((cvdLight)Object).Wrapper, ToBack==1);
        }
        public vdLight FindName(string Name)
        {
            MiviTro.Professional.vdFigures.vdLight l = Wrapper.FindName(Name);
            if (l == null) return null;
            return new cvdLight(l);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            int i = 0;
            // The array is sized from Count, which applies the same deleted filter as the loop
            // below, so every slot gets filled; the enumerator walks this snapshot rather than the
            // live collection.
            Array aux = Array.CreateInstance(typeof(object), Count);
            foreach (MiviTro.Professional.vdFigures.vdLight l in Wrapper)
            {
                if (IgnoreDeleted && l.Deleted) continue;
                object obj = new cvdLight(l);
                aux.SetValue(obj, i);
                i++;
            }
            System.Collections.IEnumerator CurVal = aux.GetEnumerator();
            return CurVal;
        }

        public bool RemoveItem(object Item)
        {
            // An argument that is not a vdLight, including null, returns false without touching
            // the native collection, because && stops at the type test.
            return Item is vdLight && Wrapper.RemoveItem(((cvdLight)Item).Wrapper);
        }

        public int Count
        {
            get
            {
                if (IgnoreDeleted == false)
                    return Wrapper.Count;
                int i = 0;
                foreach (MiviTro.Professional.vdFigures.vdLight l in Wrapper)
                {
                    if (l.Deleted == false)
                        i++;
                }
                return i;
            }
        }

        public vdLight Default
        {
            get
            {
                return new cvdLight(Wrapper.Default);
            }
        }
        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }
        public vdLight this[int Index]
        {
            get
            {
                // As in Count, Index counts only live lights; if none matches, control falls
                // through to the raw native position.
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdFigures.vdLight l in Wrapper)
                    {
                        if (l.Deleted == false)
                        {
                            if (i == Index)
                                return new cvdLight(l);
                            i++;
                        }
                    }
                }
                return new cvdLight(Wrapper[Index]);
            }
        }

        internal MiviTro.Professional.vdCollections.vdLights Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdLights)mObj; }
        }
    }
}
