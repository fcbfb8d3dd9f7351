/*
 * Wraps a list of 3D points for COM clients, either as a new empty list or around an existing
 * gPoints passed in. Points are added, replaced and read through cvdxyz wrappers. Setting Count
 * grows the list with default points or trims it from the end. Value converts the whole list to
 * and from a COM variant. The enumerator and the vdvariantobject members read the same wrapped
 * list.
 */
using System;
using System.Collections.Generic;
using VDrawI5;
using System.Runtime.InteropServices;
using MiviTro.Geometry;
using System.Collections;
namespace IxreNia
{
    [Guid("26AE8BA0-8197-403d-87D3-860AE5C9B838"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(vdxyzlist)),
    ComVisible(true)]
    public class cvdxyzlist : vdObject, vdxyzlist
    {
        /// <summary>
        /// This class keeps its own typed field because it derives from vdObject, not from the base
        /// that other wrappers use for mObj.
        /// </summary>
        protected MiviTro.Geometry.gPoints mObj;
        
        public cvdxyzlist()
        {
            mObj = new gPoints();
        }
        public cvdxyzlist(MiviTro.Geometry.gPoints wrapObj)
        {
            mObj = wrapObj;
        }

        #region Implementation of vdxyzlist

        public vdxyz Add(double x, double y, double z)
        {
            // The point is added to the list first and then wrapped for the caller.
            gPoint o = new gPoint(x, y, z);
            Wrapper.Add(o);
            vdxyz i = new cvdxyz(o);
            return i;
        }

        public bool AddItem(vdxyz Object)
        {
            // Object must be a cvdxyz, or the cast throws InvalidCastException; the method always
            // returns true.
            Wrapper.Add(((cvdxyz)Object).Wrapper);
            bool i = true;
            return i;
        }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            Array dd = Array.CreateInstance(typeof(object), Wrapper.Count);
            foreach (MiviTro.Geometry.gPoint c in Wrapper)
            {
                vdxyz eVar = new cvdxyz(c);
                dd.SetValue(eVar, i);
                i++;
            }
            IEnumerator r = dd.GetEnumerator();
            return r;
        }
        public void RemoveAll()
        {
            Wrapper.RemoveAll();
        }

        /// <summary>
        /// Passes the whole point list to the wrapped matrix's Transform; mat must be a cvdmatrix.
        /// </summary>
        public void Transformby(vdmatrix mat)
        {
            ((cvdmatrix)mat).Wrapper.Transform(Wrapper);
        }
        public int Count
        {
            get
            {
                int i = Wrapper.Count;
                return i;
            }
            set
            {
                int x = Wrapper.Count;
                // Negative values and the current count are ignored. Example: with 3 points,
                // setting 5 appends two default gPoint values, and setting 1 removes the last two
                // points.
                if (value != x && value >= 0)
                {
                    if (value > x)
                    {
                        int size = value - x; 
                        for (int i = 0; i < size;i++)
                            Wrapper.Add(new gPoint());
                    }
                    else
                    {
                        int size = x - value;
                        for (int i = 0; i < size; i++)
                            Wrapper.RemoveLast();
                    }
                }
            }
        }

        public vdxyz this[int Index]
        {
            get
            {
                vdxyz i = new cvdxyz(Wrapper[Index]);
                return i;
            }
            set
            {
                // The value must be a cvdxyz; its wrapped point is stored at Index.
                Wrapper[Index] =((cvdxyz) value).Wrapper;
            }
        }

        #endregion


        #region Implementation of vdvariantobject

        public int objectptr
        {
            get
            {
                // Marshal.GetIUnknownForObject returns an IUnknown pointer with an added reference
                // for the wrapped list, and that pointer is returned as a 32-bit integer.
                int i = Marshal.GetIUnknownForObject(Wrapper).ToInt32();
                return i;
            }
        }

        public string ObjectType
        {
            get
            {
                // Reports the wrapped list's runtime type name in upper case.
                string i = Wrapper.GetType().Name.ToUpper();
                return i;
            }
        }

        public object Value
        {
            get
            {
                object i = Variants.GPoints2Variant(Wrapper);
                return i;
            }
            set
            {
                // The list is cleared before the variant is converted, so a conversion that throws
                // leaves the list empty.
                Wrapper.RemoveAll();
                Wrapper.AddRange(Variants.Variant2GPoints(value));
            }
        }

        internal MiviTro.Geometry.gPoints Wrapper
        {
            get
            {
                MiviTro.Geometry.gPoints i = mObj;
                return i;
            }
        }

        /// <summary>
        /// Hands out the underlying gPoints itself, so changes made through it change this
        /// wrapper's points.
        /// </summary>
        public object WrapperObject
        {
            get
            {
                object i = this.Wrapper;
                return i;
            }
        }

        #endregion
    }
}
