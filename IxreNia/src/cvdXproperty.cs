/*
 * Exposes one extended property to COM clients. Renaming is checked against sibling properties
 * when the owner is a vdXProperties collection. Reading and writing the type and value is
 * delegated to static helpers on cvdXproperties, which convert between the stored property and COM
 * variants.
 */
using System;
using VDrawI5;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
namespace IxreNia
{
    [Guid("E741C071-2E44-4a72-A3AA-BB42AFCEC152"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(VDrawI5.vdXProperty)),
    ComVisible(true)]
    public class cvdXproperty : cvdObject, VDrawI5.vdXProperty
    {
        internal cvdXproperty(MiviTro.Professional.vdObjects.vdXProperty wrapObj)
        {
            mObj = wrapObj;
        }
        internal new MiviTro.Professional.vdObjects.vdXProperty Wrapper
        {
            get
            {
                MiviTro.Professional.vdObjects.vdXProperty i = (MiviTro.Professional.vdObjects.vdXProperty)mObj;
                return i;
            }
        }


        #region Implementation of vdXProperty

        public string Name
        {
            get
            {
                string i = Wrapper.Name;
                return i;
            }
            set
            {
                // The comparison ignores case, so changing only letter case does nothing, and a
                // rename to the current name skips the duplicate check.
                if (string.Compare(value, Wrapper.Name, true) != 0)
                {
                    // A property whose owner is not a vdXProperties collection is renamed with no
                    // duplicate check.
                    if (Wrapper.Owner is MiviTro.Professional.vdCollections.vdXProperties)
                        if (((MiviTro.Professional.vdCollections.vdXProperties)Wrapper.Owner).FindName(value) != null)
                            throw new System.Exception("Name already exists.");

                    Wrapper.Name = value;
                }
                
            }
        }

        public VdConstXPropType Type
        {
            get
            {
                VdConstXPropType i = cvdXproperties.getXpropType(Wrapper);
                return i;
            }
            set
            {

                // Changing the type calls the helper with the new type and null as the value.
                cvdXproperties.setXpropValue(this.Wrapper, value, null);
                
            }
        }

        public object Value
        {
            get
            {
                object i = cvdXproperties.getXpropvariantValue(this.Wrapper); ;
                return i;
            }
            set
            {

                // A new value keeps the property's current type, which is read back before the
                // helper is called.
                cvdXproperties.setXpropValue(this.Wrapper, cvdXproperties.getXpropType(this.Wrapper), value);
                
            }
        }

        #endregion
    }
}
