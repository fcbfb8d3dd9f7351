/*
 * Presents the document's collection of named selections to COM clients. Add, FindName, the
 * indexer and the enumerator each wrap the underlying selection in a new cvdSelection.
 * CreateFilter turns COM variant arrays of type and layer names into a filter object, and
 * FilterSelect uses such a filter to fill a new named selection. Deleted items are not hidden
 * here, unlike the section clip collection.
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
    [Guid("D0969380-9971-45ee-BCD9-F629A551D640"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(VDrawI5.vdSelections)),
    ComVisible(true)]
    public class cvdSelections : cvdObject, VDrawI5.vdSelections
    {
        internal cvdSelections(MiviTro.Professional.vdCollections.vdSelections wrapObj)
        {
            mObj = wrapObj;
        }
        internal new MiviTro.Professional.vdCollections.vdSelections Wrapper
        {
            get
            {
                MiviTro.Professional.vdCollections.vdSelections i = (MiviTro.Professional.vdCollections.vdSelections)mObj;
                return i;
            }
        }

        #region Implementation of vdSelections

        /// <summary>
        /// Wraps whatever the underlying Add returns for the name in a new cvdSelection.
        /// </summary>
        public VDrawI5.vdSelection Add(string Name)
        {
            VDrawI5.vdSelection i = new cvdSelection(Wrapper.Add(Name));
            return i;
        }

        /// <summary>
        /// Always returns true; Object must be a cvdSelection, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public bool AddItem(VDrawI5.vdSelection Object)
        {
            Wrapper.AddItem(((cvdSelection)Object).Wrapper);
            bool i = true;
            return i;
        }

        /// <summary>
        /// Both arguments are COM variants turned into string arrays by
        /// Variants.Variant2StringsArray and appended to the new filter's Types and Layers lists.
        /// </summary>
        public VDrawI5.vdFilterObject CreateFilter(object Types, object Layers)
        {
            MiviTro.Professional.vdObjects.vdFilterObject i =new MiviTro.Professional.vdObjects.vdFilterObject();
            i.Types.AddRange( Variants.Variant2StringsArray(Types));
            i.Layers.AddRange(Variants.Variant2StringsArray(Layers));
            VDrawI5.vdFilterObject r = new cvdFilterObject(i); ;
            return r;
        }

        public VDrawI5.vdSelection FilterSelect(string Name, VDrawI5.vdFilterObject filter)
        {
            // The new selection is added through the owning document's Selections collection, not
            // directly through Wrapper. The filter must be a cvdFilterObject.
            MiviTro.Professional.vdCollections.vdSelection s = Wrapper.Document.Selections.Add(Name);
            s.FilterSelect(((cvdFilterObject)filter).Wrapper);
            VDrawI5.vdSelection i = new cvdSelection(s);
            return i;
        }

        public VDrawI5.vdSelection FindName(string Name)
        {
            MiviTro.Professional.vdCollections.vdSelection i = Wrapper.FindName(Name);
            VDrawI5.vdSelection r;
            if (i == null)
            {
                r = null;
            }
            else
            {
                r = new cvdSelection(i);
            }
            return r;
        }

        /// <summary>
        /// Empties each selection's contents first, then removes the selections themselves from the
        /// collection.
        /// </summary>
        public void FreeAll()
        {
            foreach (MiviTro.Professional.vdCollections.vdSelection c in Wrapper)
            {
                c.RemoveAll();
            }
            Wrapper.RemoveAll();
        }

        public IEnumerator GetEnumerator()
        {
            int i = 0;
            // Sized by the full underlying Count, because no items are skipped. The returned
            // enumerator walks this snapshot array.
            Array dd = Array.CreateInstance(typeof(object), Wrapper.Count);
            foreach (MiviTro.Professional.vdCollections.vdSelection c in Wrapper)
            {
                VDrawI5.vdSelection eVar = new cvdSelection(c);
                dd.SetValue(eVar, i);
                i++;
            }
            IEnumerator r = dd.GetEnumerator();
            return r;
        }

        public bool RemoveItem(VDrawI5.vdSelection Object)
        {
            bool i = Wrapper.RemoveItem(((cvdSelection)Object).Wrapper);
            return i;
        }

        public int Count
        {
            get
            {
                int i = Wrapper.Count;
                return i;
            }
        }

        /// <summary>
        /// A new wrapper is created on each read; an index out of range is handled by the
        /// underlying collection.
        /// </summary>
        public VDrawI5.vdSelection this[int Index]
        {
            get
            {
                VDrawI5.vdSelection i = new cvdSelection(Wrapper[Index]);
                return i;
            }
        }

        #endregion
    }
}
