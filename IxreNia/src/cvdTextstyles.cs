/*
 * Presents the drawing's text style table to COM clients as VDrawI5.vdTextstyles, wrapping each
 * engine text style in a new cvdTextstyle on every access. When the shared
 * cvdDocument.mIgnoreDeleted flag is on, Count, the indexer, enumeration and the cursor members
 * Start, Next, Previous and Last skip styles marked Deleted, so client positions count live styles
 * only. Add, AddItem, FindName, RemoveItem and SetPosition pass straight through without that
 * filter. The cursor members move the wrapped collection's shared ListPosition, so the order of
 * their calls matters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;
using MiviTro.Professional.vdCollections;
using VDrawI5;
using MiviTro.Professional.vdPrimaries;

namespace IxreNia
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdTextstyles))]
    [GuidAttribute("E9A64E7C-DF7B-4202-99A5-A7CFF3E4F687")]
    public class cvdTextstyles : cvdObject, VDrawI5.vdTextstyles, IEnumerable
    {
        internal cvdTextstyles(MiviTro.Professional.vdCollections.vdTextstyles wrapObj)
        {
            mObj = wrapObj;
        }

        internal MiviTro.Professional.vdCollections.vdTextstyles Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdCollections.vdTextstyles)mObj;
            }
        }

        #region vdTextstyles Members

        public int Count
        {
            get
            {
                // With the flag off, the engine's count is returned directly; with it on, every
                // style is walked, so five styles with one deleted give 4.
                if(IgnoreDeleted==false)
                    return Wrapper.Count;
                int count=0;
                foreach (MiviTro.Professional.vdPrimaries.vdTextstyle v in Wrapper)
                    if (v.Deleted == false)
                        count++;

                return count;
            }
        }

        private bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }
        /// <summary>
        /// When deleted styles are hidden, Index counts live styles only. If no live style has that
        /// index, the search falls through to the raw index, which counts deleted styles too.
        /// </summary>
        public VDrawI5.vdTextstyle this[int Index]
        {
            get
            {
                if (IgnoreDeleted)
                {
                    int count = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdTextstyle v in Wrapper)
                        if (v.Deleted == false)
                        {
                            if (count == Index)
                                return new cvdTextstyle(v);
                            count++;
                        }
                }
                return new cvdTextstyle(Wrapper[Index]);
            }
        }

        public VDrawI5.vdTextstyle Add(string Name)
        {
            return new cvdTextstyle(Wrapper.Add(Name));
        }

        /// <summary>
        /// Returns true in every case that reaches the return; the cast throws InvalidCastException
        /// when Object is not a cvdTextstyle.
        /// </summary>
        public bool AddItem(VDrawI5.vdTextstyle Object)
        {
            Wrapper.AddItem(((cvdTextstyle)Object).Wrapper);
            return true;
        }

        public VDrawI5.vdTextstyle FindName(string Name)
        {
            MiviTro.Professional.vdPrimaries.vdTextstyle st= Wrapper.FindName(Name);
            if (st == null)
                return null;
            return new cvdTextstyle(st);
        }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // The array is sized by Count, which applies the same deleted filter as the loop, so
            // both agree on the length. The wrappers are made up front, so later changes to the
            // table do not reach an enumeration already under way.
            Array ar = Array.CreateInstance(typeof(object), Count);
            foreach (MiviTro.Professional.vdPrimaries.vdTextstyle pm in Wrapper)
            {
                if (IgnoreDeleted && pm.Deleted)
                    continue;
                object o = new cvdTextstyle(pm);
                ar.SetValue(o, i);
                i++;
            }
            return ar.GetEnumerator();
        }

        public bool RemoveItem(VDrawI5.vdTextstyle Object)
        {
            return Wrapper.RemoveItem(((cvdTextstyle)Object).Wrapper);
        }

        public VDrawI5.vdTextstyle Last
        {
            get
            {
                MiviTro.Professional.vdPrimaries.vdTextstyle st = Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    // Last and Previous step backwards past deleted styles, while Start and Next
                    // step forwards; a null from the cursor ends the search and gives the client
                    // null.
                    while (st != null && st.Deleted)
                        st = Wrapper.ListPosition.Previous();
                }
                if (st == null)
                    return null;
                return new cvdTextstyle(st);
            }
        }

        public VDrawI5.vdTextstyle Next
        {
            get
            {
                MiviTro.Professional.vdPrimaries.vdTextstyle st = Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    while (st != null && st.Deleted)
                        st = Wrapper.ListPosition.Next();
                }
                if (st == null)
                    return null;
                return new cvdTextstyle(st);
            }
        }

        public VDrawI5.vdTextstyle Previous
        {
            get
            {
                MiviTro.Professional.vdPrimaries.vdTextstyle st = Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    while (st != null && st.Deleted)
                        st = Wrapper.ListPosition.Previous();
                }
                if (st == null)
                    return null;
                return new cvdTextstyle(st);
            }
        }

        public VDrawI5.vdTextstyle Start
        {
            get
            {
                MiviTro.Professional.vdPrimaries.vdTextstyle st = Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    while (st != null && st.Deleted)
                        st = Wrapper.ListPosition.Next();
                }
                if (st == null)
                    return null;
                return new cvdTextstyle(st);
            }
        }

        public bool SetPosition(VDrawI5.vdTextstyle entity)
        {
            return Wrapper.ListPosition.SetPosition(((cvdTextstyle)entity).Wrapper);
        }

        #endregion
    }
}
