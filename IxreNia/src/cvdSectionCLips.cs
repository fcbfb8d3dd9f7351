/*
 * Presents a viewport's section clip collection to COM clients and can hide clips marked Deleted.
 * The static flag cvdDocument.mIgnoreDeleted is read again on every access, and it decides how
 * Count, the indexer and GetEnumerator treat deleted items, so all three agree only while the flag
 * does not change. Each lookup wraps the clip it returns in a new cvdSectionClip. The enumerator
 * is an array snapshot, so later changes to the collection do not show up in it.
 */
using System;
using System.Collections.Generic;
using VDrawI5;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using System.Collections;
namespace IxreNia
{
    [Guid("080F9623-B92F-4284-B1BB-D9B169F570DF"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(VDrawI5.vdSectionClips)),
    ComVisible(true)]
    public class cvdSectionCLips : cvdObject, VDrawI5.vdSectionClips
    {
        internal cvdSectionCLips(MiviTro.Professional.vdCollections.vdSectionClips wrapObj)
        {
            mObj = wrapObj;
        }
        internal new MiviTro.Professional.vdCollections.vdSectionClips Wrapper
        {
            get
            {
                MiviTro.Professional.vdCollections.vdSectionClips i = (MiviTro.Professional.vdCollections.vdSectionClips)mObj;
                return i;
            }
        }

        #region Implementation of vdSectionClips

        /// <summary>
        /// Creates a clip with the given name, sets its origin and direction from the caller's
        /// points, inserts it with AddItem and returns a new wrapper. Both points must be cvdxyz
        /// instances, or the casts throw InvalidCastException.
        /// </summary>
        public VDrawI5.vdSectionClip Add(string Name, vdxyz OriginPoint, vdxyz Direction, short CaluculateNormal)
        {
            MiviTro.Professional.vdObjects.vdSectionClip i = Wrapper.Add(Name);
            i.OriginPoint = ((cvdxyz)OriginPoint).Wrapper;
            // The direction is stored as a Vector built from the point's wrapped value.
            i.Direction = new MiviTro.Geometry.Vector(((cvdxyz)Direction).Wrapper);
            Wrapper.AddItem(i);
            VDrawI5.vdSectionClip r = new cvdSectionClip(i);
            return r;
        }

        /// <summary>
        /// Reports true whatever the underlying AddItem does; Object must be a cvdSectionClip, or
        /// the cast throws.
        /// </summary>
        public bool AddItem(VDrawI5.vdSectionClip Object)
        {
            Wrapper.AddItem(((cvdSectionClip)Object).Wrapper);
            bool i = true;
            return i;
        }

        public VDrawI5.vdSectionClip FindName(string Name)
        {
            MiviTro.Professional.vdObjects.vdSectionClip i = Wrapper.FindName(Name);
            VDrawI5.vdSectionClip r;
            if (i == null)
            {
                r = null;
            }
            else
            {
                r = new cvdSectionClip(i);
            }
            return r;
        }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // The array is sized by Count, which leaves out deleted clips when the flag is set, so
            // index i stays within bounds as long as the flag does not change during the loop.
            Array dd = Array.CreateInstance(typeof(object), Count);
            foreach (MiviTro.Professional.vdObjects.vdSectionClip c in Wrapper)
            {
                if (!(IgnoreDeleted && c.Deleted))
                {
                    VDrawI5.vdSectionClip eVar = new cvdSectionClip(c);
                    dd.SetValue(eVar, i);
                    i++;
                }
            }
            IEnumerator r = dd.GetEnumerator();
            return r;
        }

        public void RemoveAll()
        {
            Wrapper.RemoveAll();
        }

        public bool RemoveItem(VDrawI5.vdSectionClip Object)
        {
            bool i = Wrapper.RemoveItem(((cvdSectionClip)Object).Wrapper);
            return i;
        }

        public int Count
        {
            get
            {
                int count;
                // With the flag off, Count is the collection's own count. With it on, every clip
                // is visited and only undeleted ones are counted, so the cost grows with the size
                // of the collection.
                if (!IgnoreDeleted)
                    count = Wrapper.Count;
                else
                {
                    count = 0;
                    foreach (MiviTro.Professional.vdObjects.vdSectionClip obj in Wrapper)
                    {
                        if (!obj.Deleted)
                            count++;
                    }
                }

                return count;
            }
        }
        /// <summary>
        /// A static flag shared by every wrapper, so changing it affects all open collections at
        /// once.
        /// </summary>
        bool IgnoreDeleted
        { 
            get
            {
                bool i = IxreNia.cvdDocument.mIgnoreDeleted;
                return i;
            }
        }

        public VDrawI5.vdSectionClip this[int Index]
        {
            get
            {
                // Finds the Index-th clip that is not deleted. Example: for [A, B (deleted), C],
                // Index 0 returns A and Index 1 returns C.
                if (IgnoreDeleted)
                {
                    int count = 0;
                    foreach (MiviTro.Professional.vdObjects.vdSectionClip obj in Wrapper)
                    {
                        if (!obj.Deleted)
                        {
                            if (count == Index)
                                return new cvdSectionClip(obj);
                            count++;
                        }
                    }
                }
                // Reached when the flag is off, or when the scan found fewer undeleted clips than
                // Index. The index is then applied to the full collection, deleted clips included.
                VDrawI5.vdSectionClip i = new cvdSectionClip(Wrapper[Index]);
                return i;
            }
        }

        #endregion
    }
}
