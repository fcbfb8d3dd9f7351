/*
 * Exposes a filter object to COM, holding the wrapped filter in the mObj field declared in this
 * class. Most properties are lists of names. Getters turn the wrapped string collection into a
 * variant array, and setters empty the collection and refill it from the variant, so an assignment
 * replaces the whole list rather than merging. NestedObjects and Visible forward scalar values.
 * objectptr, ObjectType and WrapperObject report on the wrapped object itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("98CCC316-FD57-40e9-ABAB-B601EF877DB9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdFilterObject))]
    public class cvdFilterObject : VDrawI5.vdObject, VDrawI5.vdFilterObject
    {
        #region MiviTro COM implementation

        /// <summary>
        /// Most properties dereference the stored filter through Wrapper, so a null argument makes
        /// them throw later.
        /// </summary>
        internal cvdFilterObject(MiviTro.Professional.vdObjects.vdFilterObject wrapObj)
            : base()
        {
            mObj = wrapObj;
        }
        public object Blocks
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.Blocks);
                return outobj;
            }
            set
            {
                // RemoveAll runs before the variant is converted, so if the conversion throws the
                // list is left empty. Assigning {"A","B"} over {"C"} leaves exactly A and B.
                Wrapper.Blocks.RemoveAll();
                Wrapper.Blocks.AddRange(Variants.Variant2StringsArray(value));
            }
        }        
        public object DimStyles
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.DimStyles);
                return outobj;
            }
            set
            {
                Wrapper.DimStyles.RemoveAll();
                Wrapper.DimStyles.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public object Labels
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.Labels);
                return outobj;
            }
            set
            {
                Wrapper.Labels.RemoveAll();
                Wrapper.Labels.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public object Layers
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.Layers);
                return outobj;
            }
            set
            {
                Wrapper.Layers.RemoveAll();
                Wrapper.Layers.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public object LayOuts
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.LayOuts);
                return outobj;
            }
            set
            {
                Wrapper.LayOuts.RemoveAll();
                Wrapper.LayOuts.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public bool NestedObjects
        {
            get
            {
                bool outobj = Wrapper.NestedObjects;
                return outobj;
            }
            set
            {
                Wrapper.NestedObjects = value;
            }
        }
        public int objectptr
        {
            get
            {
                // Pointer value of the IUnknown interface obtained for the wrapped filter,
                // returned as a 32-bit integer.
                int outobj = Marshal.GetIUnknownForObject(Wrapper).ToInt32();
                return outobj;
            }
        }
        public string ObjectType
        {
            get
            {
                // Uses the runtime type, so a subclass reports its own name. The base type gives
                // VDFILTEROBJECT.
                string outobj = Wrapper.GetType().Name.ToUpper();
                return outobj;
            }
        }
        public object PenColors
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.PenColors);
                return outobj;
            }
            set
            {
                Wrapper.PenColors.RemoveAll();
                Wrapper.PenColors.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public object PenStyles
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.PenStyles);
                return outobj;
            }
            set
            {
                Wrapper.PenStyles.RemoveAll();
                Wrapper.PenStyles.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public object TextStyles
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.TextStyles);
                return outobj;
            }
            set
            {
                Wrapper.TextStyles.RemoveAll();
                Wrapper.TextStyles.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public object Types
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.Types);
                return outobj;
            }
            set
            {
                Wrapper.Types.RemoveAll();
                Wrapper.Types.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        public short Visible
        {
            get
            {
                // The short value is passed through in both directions without conversion.
                short outobj = Wrapper.Visible;
                return outobj;
            }
            set
            {
                Wrapper.Visible = value;
            }
        }
        internal MiviTro.Professional.vdObjects.vdFilterObject Wrapper
        {
            get
            {
                // Returns the field without a cast, since mObj is already declared with the filter
                // type.
                MiviTro.Professional.vdObjects.vdFilterObject obj = mObj;
                return obj;
            }
        }

        /// <summary>
        /// Returns the wrapped filter itself with no conversion, unlike the list properties.
        /// </summary>
        public object WrapperObject
        {
            get
            {
                object obj = Wrapper;
                return obj;
            }
        }

        /// <summary>
        /// Backing field for Wrapper, assigned by the constructor. Being protected, derived classes
        /// can also set it.
        /// </summary>
        protected MiviTro.Professional.vdObjects.vdFilterObject mObj;
        public object XProperties
        {
            get
            {
                object outobj = Variants.StringsArray2Variant(Wrapper.XProperties);
                return outobj;
            }
            set
            {
                Wrapper.XProperties.RemoveAll();
                Wrapper.XProperties.AddRange(Variants.Variant2StringsArray(value));
            }
        }
        #endregion
    }
}
