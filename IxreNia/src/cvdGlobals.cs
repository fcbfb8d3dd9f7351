/*
 * Exposes the drawing engine's extended-property lists and primary objects to COM clients through
 * thin wrappers that keep the engine object in the inherited mObj field. cvdXproperties converts
 * each property's stored value to and from COM variant values with three static helpers:
 * getXpropType classifies a value, getXpropvariantValue reads it and setXpropValue writes it. Its
 * count, indexer, enumerator and cursor properties all read the static cvdDocument.mIgnoreDeleted
 * flag and, when it is set, skip entries marked Deleted. Start, Next, Previous and Last move the
 * wrapped list's ListPosition cursor, so the result of each call depends on the calls made before
 * it. cvdPrimary wraps a primary object and provides factory methods that pick the concrete
 * wrapper class from a type name.
 */
using System;
using System.Collections.Generic;
using MiviTro.Generics;
using VDrawI5;
using MiviTro.Actions;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using System.Runtime.InteropServices;
using MiviTro.Serialize;
using System.Drawing.Design;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Exceptions;
using vdPrimary = MiviTro.Professional.vdObjects.vdPrimary;
using vdXProperty = MiviTro.Professional.vdObjects.vdXProperty;
using vdXProperties = MiviTro.Professional.vdCollections.vdXProperties;
using VdConstXPropType = VDrawI5.VdConstXPropType;

namespace IxreNia
{
    /// <summary>
    /// COM-creatable wrapper over one vdXProperties list, also enumerable from .NET and COM.
    /// </summary>
    [ComVisible(true), GuidAttribute("B05627E2-B98F-457d-A5EC-868F917C42A3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdXProperties))]
    public class cvdXproperties : cvdObject, VDrawI5.vdXProperties, System.Collections.IEnumerable
    {
        #region constructor
        /// <summary>
        /// Stores the given list without copying it, so edits through this wrapper change the
        /// engine's list directly.
        /// </summary>
        internal cvdXproperties(vdXProperties wrapObj)
        {
            this.mObj = wrapObj;
        }
        #endregion
        #region internal
        internal vdXProperties Wrapper
        {
            get { return (vdXProperties)this.mObj; }
        }
        /// <summary>
        /// Tests the value's runtime type in order and returns the first match; a null PropValue
        /// fails every test and reaches the exception. Doubles and points are further split by
        /// TransformID, and any transform not listed falls back to the plain kind, so a double with
        /// tHeight gives DoubleVarModHeight while a double with tLocation gives plain DoubleVar.
        /// </summary>
        internal static VdConstXPropType getXpropType(vdXProperty prop)
        {

            if (prop.PropValue is string) return VdConstXPropType.VdXXP_TYPE_StrVar;
            else if (prop.PropValue is int || prop.PropValue is Int16) return VdConstXPropType.VdXXP_TYPE_LongVar;
            else if (prop.PropValue is Int64 || prop.PropValue is Int64) return VdConstXPropType.VdXXP_TYPE_LongLongVar;
            else if (prop.PropValue is vdHandle) return VdConstXPropType.VdXXP_TYPE_EntVar;
            else if (prop.PropValue is ByteArray) return VdConstXPropType.VdXXP_TYPE_BinaryVar;
            else if (prop.PropValue is double)
            {
                if (prop.TransformID == vdXProperty.TransformationType.tUnknown) return VdConstXPropType.VdXXP_TYPE_DoubleVar;
                else if (prop.TransformID == vdXProperty.TransformationType.tWidth) return VdConstXPropType.VdXXP_TYPE_DoubleVarModWidth;
                else if (prop.TransformID == vdXProperty.TransformationType.tHeight) return VdConstXPropType.VdXXP_TYPE_DoubleVarModHeight;
                return VdConstXPropType.VdXXP_TYPE_DoubleVar;
            }
            else if (prop.PropValue is gPoint)
            {
                if (prop.TransformID == vdXProperty.TransformationType.tUnknown) return VdConstXPropType.VdXXP_TYPE_3DPointVar;
                else if (prop.TransformID == vdXProperty.TransformationType.tLocation) return VdConstXPropType.VdXXP_TYPE_3DPointVarModPos;
                else if (prop.TransformID == vdXProperty.TransformationType.tSizeAbove) return VdConstXPropType.VdXXP_TYPE_3DPointVarModAbove;
                else if (prop.TransformID == vdXProperty.TransformationType.tSizeBelow) return VdConstXPropType.VdXXP_TYPE_3DPointVarModBelow;
                return VdConstXPropType.VdXXP_TYPE_3DPointVar;
            }
            else throw new vdGeneralException("Incorect property value in Xproperty object.");
        }
        /// <summary>
        /// getXpropType runs first, so unsupported values throw here as well. Doubles, strings and
        /// integers are returned unchanged, while points, byte arrays and handles are converted
        /// into forms a COM caller can hold; a handle is returned as its string form.
        /// </summary>
        internal static object getXpropvariantValue(vdXProperty prop)
        {
            VdConstXPropType Type = getXpropType(prop);
            if (Type == VdConstXPropType.VdXXP_TYPE_DoubleVar || Type == VdConstXPropType.VdXXP_TYPE_DoubleVarModHeight || Type == VdConstXPropType.VdXXP_TYPE_DoubleVarModWidth)
                return prop.PropValue;
            else if (Type == VdConstXPropType.VdXXP_TYPE_3DPointVar || Type == VdConstXPropType.VdXXP_TYPE_3DPointVarModAbove || Type == VdConstXPropType.VdXXP_TYPE_3DPointVarModBelow || Type == VdConstXPropType.VdXXP_TYPE_3DPointVarModPos)
                return Variants.GPoint2Variant(prop.PropValue as gPoint);
            else if (Type == VdConstXPropType.VdXXP_TYPE_StrVar)
                return prop.PropValue;
            else if (Type == VdConstXPropType.VdXXP_TYPE_LongVar || Type == VdConstXPropType.VdXXP_TYPE_LongLongVar)
                return prop.PropValue;
            else if (Type == VdConstXPropType.VdXXP_TYPE_BinaryVar)
                return Variants.BytesArray2Variant(prop.PropValue as ByteArray);
            else if (Type == VdConstXPropType.VdXXP_TYPE_EntVar)
                return ((vdHandle)prop.PropValue).ToStringValue();
            return null;
        }
        /// <summary>
        /// Values are stored as passed, with no conversion to the requested kind, and the stored
        /// runtime type decides what getXpropType reports later. For example, an int passed with
        /// DoubleVar is stored as an int and reads back as LongVar, and a null passed with
        /// LongLongVar stores the Int32 0, which also reads back as LongVar. Returns false, leaving
        /// prop untouched, when Type is not one of the handled kinds.
        /// </summary>
        internal static bool setXpropValue(vdXProperty prop, VdConstXPropType Type, object Value)
        {
            object vvalue = Value;
            if (Type == VdConstXPropType.VdXXP_TYPE_BinaryVar)
            {
                prop.PropValue = Variants.Variant2Bytes(vvalue);
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_EntVar)
            {
                // A string is parsed into a new handle, and a COM primary contributes its engine
                // object's handle. If its wrapped object is not a vdPrimary, PropValue is left as
                // it was and the method still returns true. Any other value, null included, stores
                // a new vdHandle().
                if (vvalue is string)
                {
                    vdHandle handle = new vdHandle(vvalue as String);
                    prop.PropValue = handle;
                }
                else if (vvalue is VDrawI5.vdPrimary)
                {
                    var p = ((VDrawI5.vdPrimary)vvalue).WrapperObject as vdPrimary;
                    if (p != null)
                        prop.PropValue = p.Handle;
                }
                else
                {
                    prop.PropValue = new vdHandle();
                }
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_3DPointVar)
            {
                // A null point is replaced by the variant of a default gPoint so that
                // Variant2GPoint always receives a point variant. The plain point kind leaves
                // TransformID as it was, whereas the three Mod kinds below set it.
                if (vvalue == null)
                    vvalue = Variants.GPoint2Variant(new gPoint());
                prop.PropValue = Variants.Variant2GPoint(vvalue);
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_3DPointVarModBelow)
            {
                if (vvalue == null)
                    vvalue = Variants.GPoint2Variant(new gPoint());
                prop.PropValue = Variants.Variant2GPoint(vvalue);
                prop.TransformID = vdXProperty.TransformationType.tSizeBelow;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_3DPointVarModAbove)
            {
                if (vvalue == null)
                    vvalue = Variants.GPoint2Variant(new gPoint());
                prop.PropValue = Variants.Variant2GPoint(vvalue);
                prop.TransformID = vdXProperty.TransformationType.tSizeAbove;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_3DPointVarModPos)
            {
                if (vvalue == null)
                    vvalue = Variants.GPoint2Variant(new gPoint());
                prop.PropValue = Variants.Variant2GPoint(vvalue);
                prop.TransformID = vdXProperty.TransformationType.tLocation;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_StrVar)
            {
                // Null strings become empty strings, and each numeric branch below likewise
                // replaces null with a zero of that branch's type.
                if (vvalue == null)
                    vvalue = "";
                prop.PropValue = vvalue;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_DoubleVar)
            {
                if (vvalue == null)
                    vvalue = 0.0;
                prop.PropValue = vvalue;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_DoubleVarModHeight)
            {
                if (vvalue == null)
                    vvalue = 0.0;
                prop.PropValue = vvalue;
                prop.TransformID = vdXProperty.TransformationType.tHeight;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_DoubleVarModWidth)
            {
                if (vvalue == null)
                    vvalue = 0.0;
                prop.PropValue = vvalue;
                prop.TransformID = vdXProperty.TransformationType.tWidth;
            }
            else if (Type == VdConstXPropType.VdXXP_TYPE_LongVar || Type == VdConstXPropType.VdXXP_TYPE_LongLongVar)
            {
                if (vvalue == null)
                    vvalue = 0;
                prop.PropValue = vvalue;
            }
            else
                return false;
            return true;
        }
        #endregion
        #region vdXProperties Members

        /// <summary>
        /// The cast requires an object created by this library, so any other vdXProperty
        /// implementation throws InvalidCastException. The result is always true.
        /// </summary>
        public bool AddItem(VDrawI5.vdXProperty Object)
        {
            Wrapper.AddItem(((cvdXproperty)Object).Wrapper);
            return true;
        }

        /// <summary>
        /// The name is set before the value. If setXpropValue rejects the type, null is returned
        /// and nothing is added to the list.
        /// </summary>
        public VDrawI5.vdXProperty AddXProperty(string Name, VdConstXPropType Type, object Value)
        {
            vdXProperty prop = new vdXProperty();
            prop.Name = Name;
            if (!setXpropValue(prop, Type, Value))
                return null;
            Wrapper.AddItem(prop);
            return new cvdXproperty(prop);
        }

        public void EraseAll()
        {
            Wrapper.RemoveAll();
        }

        /// <summary>
        /// Each successful lookup builds a new wrapper, so two lookups of the same name return
        /// distinct COM objects over the same property.
        /// </summary>
        public VDrawI5.vdXProperty FindName(string Name)
        {
            vdXProperty prop = Wrapper.FindName(Name);
            if (prop == null)
                return null;
            return new cvdXproperty(prop);
        }

        /// <summary>
        /// Builds a snapshot array sized by Count, which applies the same deleted filter as the
        /// loop, and fills it with new wrappers. Changes made to the list during iteration are not
        /// seen by the returned enumerator.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int i = 0;
            Array array = Array.CreateInstance(typeof(object), this.Count);
            foreach (var item in Wrapper)
            {
                if (IgnoreDeleted && item.Deleted)
                    continue;
                object o = new cvdXproperty(item);
                array.SetValue(o, i);
                i++;
            }
            return array.GetEnumerator();
        }

        /// <summary>
        /// An empty list is substituted for a null result, so callers always receive a collection.
        /// </summary>
        public VDrawI5.vdXProperties GetFilterData(String Name)
        {
            vdXProperties wrap = Wrapper.GetFilterData(Name);
            if (wrap == null)
                wrap = new vdXProperties();
            return new cvdXproperties(wrap);
        }

        public bool RemoveItem(VDrawI5.vdXProperty Object)
        {
            return Wrapper.RemoveItem(((cvdXproperty)Object).Wrapper);
        }

        public bool SetPosition(VDrawI5.vdXProperty entity)
        {
            return Wrapper.ListPosition.SetPosition(((cvdXproperty)entity).Wrapper);
        }

        /// <summary>
        /// With the flag off this is the raw count, deleted entries included. With it on, every
        /// entry is walked, so five entries with two marked Deleted give 3.
        /// </summary>
        public Int32 Count
        {
            get
            {
                if (!IgnoreDeleted)
                    return Wrapper.Count;
                int i = 0;
                foreach (var item in Wrapper)
                {
                    if (!item.Deleted)
                        i++;
                }
                return i;
            }
        }
        /// <summary>
        /// The flag is static and shared, so changing it alters counting and indexing for every
        /// list wrapper at once.
        /// </summary>
        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }
        /// <summary>
        /// With the flag on, Index counts only live entries: for [A, B(deleted), C], index 1
        /// returns C. When the loop finds no live entry at that position, the raw Wrapper[Index]
        /// lookup below runs instead.
        /// </summary>
        public VDrawI5.vdXProperty this[int Index]
        {
            get
            {
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (var item in Wrapper)
                    {
                        if(item.Deleted)
                            continue;
                        if (i == Index)
                            return new cvdXproperty(item); 
                        i++;
                    }
                }
                return new cvdXproperty(Wrapper[Index]);
            }
        }
        /// <summary>
        /// Moves the cursor to the end and, when filtering, steps it backward past deleted entries.
        /// The cursor is left on the returned entry, and the result is null for an empty list or
        /// one with only deleted entries.
        /// </summary>
        public VDrawI5.vdXProperty Last
        {
            get
            {
                var ptr = Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    var o = ptr;
                    while (o != null && o.Deleted)
                        o = Wrapper.ListPosition.Previous();
                    ptr = o;
                }
                if (ptr == null)
                    return null;
                return new cvdXproperty(ptr);
            }
        }
        /// <summary>
        /// Advances the shared cursor, skipping forward past deleted entries when filtering. It
        /// returns null once the cursor runs off the end.
        /// </summary>
        public VDrawI5.vdXProperty Next
        {
            get
            {
                var ptr = Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    var o = ptr;
                    while (o != null && o.Deleted)
                        o = Wrapper.ListPosition.Next();
                    ptr = o;
                }
                if (ptr == null)
                    return null;
                return new cvdXproperty(ptr);
            }
        }
        /// <summary>
        /// Steps the shared cursor backward, passing over deleted entries in the same direction.
        /// </summary>
        public VDrawI5.vdXProperty Previous
        {
            get
            {
                var ptr = Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    var o = ptr;
                    while (o != null && o.Deleted)
                        o = Wrapper.ListPosition.Previous();
                    ptr = o;
                }
                if (ptr == null)
                    return null;
                return new cvdXproperty(ptr);
            }
        }
        /// <summary>
        /// Resets the cursor to the first entry, then moves forward to the first live one when
        /// filtering, so Next continues from the returned entry.
        /// </summary>
        public VDrawI5.vdXProperty Start
        {
            get
            {
                var ptr = Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    var o = ptr;
                    while (o != null && o.Deleted)
                        o = Wrapper.ListPosition.Next();
                    ptr = o;
                }
                if (ptr == null)
                    return null;
                return new cvdXproperty(ptr);
            }
        }
        #endregion
    }
    #region cvdPrimary class
    /// <summary>
    /// Abstract COM base shared by the wrappers of blocks, dimension styles, layers, layouts, text
    /// styles and figures.
    /// </summary>
    [ComVisible(true), GuidAttribute("3CDA66C1-9977-45d8-90BF-604063F902B1")]    
    [ComDefaultInterface(typeof(VDrawI5.vdPrimary))]
    [ClassInterface(ClassInterfaceType.None)]    
    public abstract class cvdPrimary : cvdObject, VDrawI5.vdPrimary
    {
        #region constructor
        internal cvdPrimary()
        {
        }
        internal cvdPrimary(vdPrimary wrapObj)
        {
            this.mObj = wrapObj;
        }
        #endregion
        internal vdPrimary Wrapper
        {
            get { return (vdPrimary)this.mObj; }
        }
        #region vdPrimary Members

        /// <summary>
        /// Clones the engine object into the same document and wraps it through Create(vdPrimary),
        /// so a clone whose type Create does not recognise yields null.
        /// </summary>
        public VDrawI5.vdPrimary Copy()
        {
            VDrawI5.vdPrimary entity = cvdPrimary.Create(Wrapper.Clone(Wrapper.Document) as vdPrimary);
            return entity;
        }

        /// <summary>
        /// Matching ignores case through ToLower, so "VdLayer" yields a cvdLayer over a newly
        /// constructed layer. Unknown names return null, and a null name throws at ToLower.
        /// </summary>
        public static cvdPrimary Create(String primarytype)
        {
            switch (primarytype.ToLower())
            {
                case "vdblock": return new cvdBlock(new MiviTro.Professional.vdPrimaries.vdBlock());
                case "vddimstyle": return new cvdDimstyle(new MiviTro.Professional.vdPrimaries.vdDimstyle());
                case "vdlayer": return new cvdLayer(new MiviTro.Professional.vdPrimaries.vdLayer());
                case "vdlayout": return new cvdLayout(new MiviTro.Professional.vdPrimaries.vdLayout());
                case "vdtextstyle": return new cvdTextstyle(new MiviTro.Professional.vdPrimaries.vdTextstyle());
                default: break;
            }
            return null;
        }

        /// <summary>
        /// Figures are tested first with "is", so every vdFigure subclass goes to cvdFigure.Create.
        /// Other objects are matched on their exact runtime class name, so a subclass with a
        /// different name returns null, as does a null argument.
        /// </summary>
        public static VDrawI5.vdPrimary Create(vdPrimary wrapObj)
        {
            if (wrapObj != null)
            {
                if (wrapObj is MiviTro.Professional.vdPrimaries.vdFigure)
                    return cvdFigure.Create(wrapObj as MiviTro.Professional.vdPrimaries.vdFigure);
                switch (wrapObj.GetType().Name)
                {
                    case "vdBlock": return new cvdBlock((MiviTro.Professional.vdPrimaries.vdBlock)wrapObj);
                    case "vdDimstyle": return new cvdDimstyle((MiviTro.Professional.vdPrimaries.vdDimstyle)wrapObj);
                    case "vdLayer": return new cvdLayer((MiviTro.Professional.vdPrimaries.vdLayer)wrapObj);
                    case "vdLayout": return new cvdLayout((MiviTro.Professional.vdPrimaries.vdLayout)wrapObj);
                    case "vdTextstyle": return new cvdTextstyle((MiviTro.Professional.vdPrimaries.vdTextstyle)wrapObj);
                    default:break;
                }
            }
            return null;
        }
        /// <summary>
        /// Only sets the Deleted mark. The object stays in its collection and is hidden only where
        /// the IgnoreDeleted filtering applies.
        /// </summary>
        public void Erase()
        {
            Wrapper.Deleted = true;
        }


        /// <summary>
        /// Returns a new wrapper built by Create rather than this instance.
        /// </summary>
        public virtual Object GetDefaultInterface()
        {
            object ptr = cvdPrimary.Create(Wrapper);
            return ptr;
        }

        public void Update()
        {
            Wrapper.Update();
        }

        public bool Deleted
        {
            get
            {
                return Wrapper.Deleted;
            }
            set
            {
                Wrapper.Deleted = value;
            }
        }

        /// <summary>
        /// The existing handle object is overwritten from the string first, and that same handle is
        /// then passed with the owning document to ModifyHandle, so the two steps must stay in this
        /// order.
        /// </summary>
        public String Handle
        {
            get
            {
                return Wrapper.Handle.ToStringValue();
            }
            set
            {
                Wrapper.Handle.SetValueFromString(value);
                Wrapper.ModifyHandle(Wrapper.Handle, Wrapper.Document);
            }
        }
        /// <summary>
        /// Returns the objectptr value held by the cvdObject base.
        /// </summary>
        public int ID
        {
            get
            {
                return this.objectptr;
            }
        }
        public String Label
        {
            get
            {
                return Wrapper.Label;                
            }
            set
            {
                Wrapper.Label = value;
            }
        }

        /// <summary>
        /// Proxy figures report their class name with its original case, and all other objects
        /// report it in upper case, so vdLayer gives "VDLAYER".
        /// </summary>
        public String Type
        {
            get 
            {
                if (Wrapper is MiviTro.Serialize.IvdProxyFigure)
                    return Wrapper.GetType().Name;
                return Wrapper.GetType().Name.ToUpper(); 
            }
        }

        /// <summary>
        /// Each read builds a new list wrapper over the primary's XProperties.
        /// </summary>
        public VDrawI5.vdXProperties XProperties
        {
            get
            {
                VDrawI5.vdXProperties entity = new cvdXproperties(Wrapper.XProperties);
                return entity;
            }
        }       
        #endregion
    }
    #endregion
}
