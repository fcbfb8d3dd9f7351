/*
 * Exposes the wrapped layout, layer and hatch-pattern collections to COM clients, wrapping each
 * returned item in a fresh cvdLayout, cvdLayer or cvdHatchPattern object. All three read the
 * static cvdDocument.mIgnoreDeleted flag. While it is set, Count, the indexer, enumeration and the
 * cursor properties skip items whose Deleted flag is true; while it is clear, they pass straight
 * through to the wrapped collection. The cursor properties Start, Next, Previous and Last move the
 * wrapped collection's ListPosition cursor. That cursor is shared, so calls made through different
 * wrappers of the same collection affect one another. Items passed in must be this assembly's
 * concrete wrapper classes, because the code casts them to reach the wrapped objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using VDrawI5;
using MiviTro.Actions;
using MiviTro.Geometry;
using vdCollections = MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using vdPrimaries = MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdUnRedo;

namespace IxreNia
{
    /// <summary>
    /// COM-visible wrapper over the library's layout collection, with ordering, lookup and cursor
    /// navigation.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8840F1F2-E16D-49ac-B095-2D1CD08BCD06"), ComVisible(true), ComDefaultInterface(typeof(vdLayouts))]
    public class cvdLayouts : cvdObject, vdLayouts, System.Collections.IEnumerable
    {
        #region Constructors & Private Data


        internal cvdLayouts(vdCollections.vdLayouts wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// Reads the document-wide static flag, so changing it affects every collection wrapper at
        /// once.
        /// </summary>
        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }

        #endregion  // Constructors & Private Data
        #region IEnumerable Members

        /// <summary>
        /// Builds a snapshot array sized by Count, which already honours the flag. For example,
        /// with three layouts, one of them deleted, and the flag set, the array holds the two live
        /// ones. Later changes to the collection do not reach an enumeration that has already
        /// started.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int i = 0;
            Array arr = Array.CreateInstance(typeof(object), this.Count);
            foreach (vdPrimaries.vdLayout fig in this.Wrapper)
            {
                if (!IgnoreDeleted || !fig.Deleted)
                {
                    object p = new cvdLayout(fig);
                    arr.SetValue(p, i);
                    i++;
                }
            }
            return arr.GetEnumerator();
        }

        #endregion


        #region vdLayouts Members

        public vdLayout Add(string Name)
        {
            // Each call wraps the newly added layout in a new cvdLayout.
            vdLayout layout = new cvdLayout(this.Wrapper.Add(Name));
            return layout;
        }
        /// <summary>
        /// Returns true whatever the wrapped AddItem does.
        /// </summary>
        public bool AddItem(VDrawI5.vdLayout Object)
        {
            this.Wrapper.AddItem(((cvdLayout)Object).Wrapper);
            return true;
        }
        public void ChangeOrder(vdLayout Object, short ToBack)
        {
            cvdLayout entity = (cvdLayout)Object;
            // Only the value 1 means to the back; any other value, including -1, is passed as
            // false.
            this.Wrapper.ChangeOrder(entity.Wrapper, ToBack == 1);
        }
        public vdLayout FindName(string Name)
        {
            vdPrimaries.vdLayout layout = this.Wrapper.FindName(Name);
            // A missing name gives null rather than an empty wrapper.
            if (layout == null)
                return null;
            return new cvdLayout(layout);
        }

        public int Count
        {
            get
            {
                // With the flag clear, this is the wrapped count. With the flag set, the whole
                // collection is walked to count the items that are not deleted.
                if (IgnoreDeleted == false)
                    return Wrapper.Count;
                
                int iCnt = 0;
                foreach (vdPrimaries.vdLayout proj in Wrapper)
                {
                    if (!proj.Deleted)
                        iCnt++;
                }
                return iCnt;
            }
        }
        /// <summary>
        /// Finds the raw position by reference identity with the wrapped object, counting deleted
        /// items too, so the result lines up with RemoveAt and InsertAt. Returns -1 when the item
        /// is not present.
        /// </summary>
        private int GetItemIndex(vdLayout item)
        {
            cvdLayout v = (cvdLayout)item;
            int index = 0;
            foreach (vdPrimaries.vdLayout dim in Wrapper)
            {
                if (object.ReferenceEquals(dim, v.Wrapper))
                    return index;
                index++;
            }
            return -1;
        }
        public bool MoveAfter(vdLayout sourceObj, vdLayout destObj)
        {
            cvdLayout sourceObject = (cvdLayout)sourceObj;
            cvdLayout destObject = (cvdLayout)destObj;

            // The source is removed before the destination is looked up, so destIndex is measured
            // in the shortened list. For example, moving A after C in [A,B,C,D] removes A to give
            // [B,C,D], finds C at 1, and inserts at 2, giving [B,C,A,D].
            int sourceIndex = GetItemIndex(sourceObj);
            this.Wrapper.RemoveAt(sourceIndex);

            int destIndex = GetItemIndex(destObj);
            this.Wrapper.InsertAt(destIndex + 1, sourceObject.Wrapper);
            return true;
        }
        public bool MoveBefore(vdLayout sourceObj, vdLayout destObj)
        {
            cvdLayout sourceObject = (cvdLayout)sourceObj;
            cvdLayout destObject = (cvdLayout)destObj;

            // This follows the same remove-then-find order as MoveAfter, but inserts at the
            // destination's own index. For example, moving D before B in [A,B,C,D] gives [A,B,C],
            // finds B at 1, and inserts there, giving [A,D,B,C].
            int sourceIndex = GetItemIndex(sourceObj);
            this.Wrapper.RemoveAt(sourceIndex);

            int destIndex = GetItemIndex(destObj);
            this.Wrapper.InsertAt(destIndex, sourceObject.Wrapper);
            return true;
        }
        public bool RemoveItem(VDrawI5.vdLayout Object)
        {
            bool val = this.Wrapper.RemoveItem(((cvdLayout)Object).Wrapper);
            return val;
        }
        public bool SetPosition(VDrawI5.vdLayout entity)
        {
            // Moves the shared cursor onto the given layout, so that Next and Previous continue
            // from it.
            return Wrapper.ListPosition.SetPosition(((cvdLayout)entity).Wrapper);
        }
        public vdLayout this[int Index]
        {
            get
            {
                // With the flag set, Index counts only the live items. For example, in [L0, L1
                // deleted, L2], index 1 returns L2. If no live item has that position, the code
                // falls back to the raw position Wrapper[Index].
                if (IgnoreDeleted == false)
                    return new cvdLayout(Wrapper[Index]);
                int itmid = 0;
                foreach (vdPrimaries.vdLayout proj in Wrapper)
                {
                    if (proj.Deleted == false)
                    {
                        if (itmid == Index)
                            return new cvdLayout(proj);

                        itmid++;
                    }
                }
                return new cvdLayout(Wrapper[Index]);
            }
        }
        public vdLayout Last
        {
            get
            {
                // Starts at the last item and steps backwards past deleted ones. The cursor is
                // left on the returned item, and null comes back when nothing live remains.
                object obj = this.Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayout layout = obj as vdPrimaries.vdLayout;
                    while ((layout != null) && layout.Deleted)
                    {
                        layout = this.Wrapper.ListPosition.Previous();
                    }
                    obj = layout;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayout(obj as vdPrimaries.vdLayout);
            }
        }
        public VDrawI5.vdLayout Next
        {
            get
            {
                // Advances the cursor, and with the flag set keeps advancing past deleted items. A
                // null from the cursor ends the walk and returns null.
                object obj = this.Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayout layout = obj as vdPrimaries.vdLayout;
                    while ((layout != null) && layout.Deleted)
                    {
                        layout = this.Wrapper.ListPosition.Next();
                    }
                    obj = layout;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayout(obj as vdPrimaries.vdLayout);
            }
        }
        public VDrawI5.vdLayout Previous
        {
            get
            {
                // Steps backwards, and with the flag set also skips deleted items in that
                // direction.
                object obj = this.Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayout layout = obj as vdPrimaries.vdLayout;
                    while ((layout != null) && layout.Deleted)
                    {
                        layout = this.Wrapper.ListPosition.Previous();
                    }
                    obj = layout;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayout(obj as vdPrimaries.vdLayout);
            }
        }
        public VDrawI5.vdLayout Start
        {
            get
            {
                // Rewinds to the first item, then moves forward past deleted ones, so a later Next
                // continues after the returned item.
                object obj = this.Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayout layout = obj as vdPrimaries.vdLayout;
                    while ((layout != null) && layout.Deleted)
                    {
                        layout = this.Wrapper.ListPosition.Next();
                    }
                    obj = layout;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayout(obj as vdPrimaries.vdLayout);
            }
        }
        #endregion
        /// <summary>
        /// Typed access to mObj; every member goes through this cast.
        /// </summary>
        internal MiviTro.Professional.vdCollections.vdLayouts Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdLayouts)this.mObj; }
        }
    }

    /// <summary>
    /// The layer-collection counterpart of cvdLayouts, with the same flag handling, ordering and
    /// cursor rules, applied to layers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None),ComVisible(true), ComDefaultInterface(typeof(vdLayers))]
    [Guid("958E8BA9-9913-4104-AC34-B58C794FA75F")]
    public class cvdLayers : cvdObject,vdLayers, System.Collections.IEnumerable
    {
        #region Constructors & Private Data


        internal cvdLayers(MiviTro.Professional.vdCollections.vdLayers wrapObj)
        {
            mObj = wrapObj;
        }

        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }

        #endregion  // Constructors & Private Data
        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            int i = 0;
            // The snapshot size comes from Count, so with the flag set the array has exactly one
            // slot per live layer.
            Array arr = Array.CreateInstance(typeof(object), this.Count);
            foreach (vdPrimaries.vdLayer fig in this.Wrapper)
            {
                if (!IgnoreDeleted || !fig.Deleted)
                {
                    object p = new cvdLayer(fig);
                    arr.SetValue(p, i);
                    i++;
                }
            }
            return arr.GetEnumerator();
        }

        #endregion

        #region vdLayers Members
        public vdLayer Add(string Name)
        {
            vdLayer layer = new cvdLayer(this.Wrapper.Add(Name));
            return layer;
        }

        public bool AddItem(VDrawI5.vdLayer Object)
        {
            this.Wrapper.AddItem(((cvdLayer)Object).Wrapper);
            return true;
        }

        public void ChangeOrder(VDrawI5.vdLayer Object, short ToBack)
        {
            cvdLayer entity = (cvdLayer)Object;
            // Any ToBack value other than 1 sends the layer to the front.
            this.Wrapper.ChangeOrder(entity.Wrapper, ToBack == 1);
        }

        public VDrawI5.vdLayer FindName(string Name)
        {

            vdPrimaries.vdLayer layer = this.Wrapper.FindName(Name);
            if (layer == null)
                return null;
            return new cvdLayer(layer);
        }


        public int Count
        {
            get
            {
                // With the flag set, this is found by a full walk of the collection rather than
                // taken from the wrapped count.
                if (IgnoreDeleted == false)
                    return Wrapper.Count;

                int iCnt = 0;
                foreach (vdPrimaries.vdLayer proj in Wrapper)
                {
                    if (!proj.Deleted)
                        iCnt++;
                }
                return iCnt;
            }
        }
        /// <summary>
        /// The returned index counts deleted layers as well, matching the raw positions that
        /// RemoveAt and InsertAt use.
        /// </summary>
        private int GetItemIndex(vdLayer item)
        {
            cvdLayer v = (cvdLayer)item;
            int index = 0;
            foreach (vdPrimaries.vdLayer dim in Wrapper)
            {
                if (object.ReferenceEquals(dim, v.Wrapper))
                    return index;
                index++;
            }
            return -1;
        }
        public bool MoveAfter(vdLayer sourceObj, vdLayer destObj)
        {
            cvdLayer sourceObject = (cvdLayer)sourceObj;
            cvdLayer destObject = (cvdLayer)destObj;

            // Removing before the destination lookup keeps destIndex+1 correct whether the source
            // lies before or after the destination.
            int sourceIndex = GetItemIndex(sourceObj);
            this.Wrapper.RemoveAt(sourceIndex);

            int destIndex = GetItemIndex(destObj);
            this.Wrapper.InsertAt(destIndex+1, sourceObject.Wrapper);
            return true;
        }
        public bool MoveBefore(vdLayer sourceObj, vdLayer destObj)
        {
            cvdLayer sourceObject = (cvdLayer)sourceObj;
            cvdLayer destObject = (cvdLayer)destObj;

            // Same order as MoveAfter; inserting at destIndex puts the source immediately ahead of
            // the destination.
            int sourceIndex = GetItemIndex(sourceObj);
            this.Wrapper.RemoveAt(sourceIndex);

            int destIndex = GetItemIndex(destObj);
            this.Wrapper.InsertAt(destIndex, sourceObject.Wrapper);
            return true;
        }

        public bool RemoveItem(VDrawI5.vdLayer Object)
        {
            cvdLayer entity = (cvdLayer)Object;
            bool val = this.Wrapper.RemoveItem(entity.Wrapper);
            return val;
        }
        public bool SetPosition(VDrawI5.vdLayer entity)
        {
            // Returns the result of the wrapped cursor's SetPosition for this layer.
            return Wrapper.ListPosition.SetPosition(((cvdLayer)entity).Wrapper);
        }

        public VDrawI5.vdLayer this[int Index]
        {
            get
            {
                // With the flag set, Index is counted over live layers only; the raw
                // Wrapper[Index] is used when no live layer has that position.
                if (IgnoreDeleted == false)
                    return new cvdLayer(Wrapper[Index]);
                int itmid = 0;
                foreach (vdPrimaries.vdLayer proj in Wrapper)
                {
                    if (proj.Deleted == false)
                    {
                        if (itmid == Index)
                            return new cvdLayer(proj);

                        itmid++;
                    }
                }
                return new cvdLayer(Wrapper[Index]);
            }
        }
        public VDrawI5.vdLayer Last
        {
            get
            {
                // Walks backwards from the end until a live layer is found or the cursor returns
                // null.
                object obj = this.Wrapper.ListPosition.Last();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayer layer = obj as vdPrimaries.vdLayer;
                    while ((layer != null) && layer.Deleted)
                    {
                        layer = this.Wrapper.ListPosition.Previous();
                    }
                    obj = layer;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayer(obj as vdPrimaries.vdLayer);
            }
        }

        public VDrawI5.vdLayer Next
        {
            get
            {
                // Each skipped deleted layer moves the shared cursor one further forward.
                object obj = this.Wrapper.ListPosition.Next();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayer layer = obj as vdPrimaries.vdLayer;
                    while ((layer != null) && layer.Deleted)
                    {
                        layer = this.Wrapper.ListPosition.Next();
                    }
                    obj = layer;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayer(obj as vdPrimaries.vdLayer);
            }
        }

        public VDrawI5.vdLayer Previous
        {
            get
            {
                // Skips deleted layers by continuing backwards from the cursor.
                object obj = this.Wrapper.ListPosition.Previous();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayer layer = obj as vdPrimaries.vdLayer;
                    while ((layer != null) && layer.Deleted)
                    {
                        layer = this.Wrapper.ListPosition.Previous();
                    }
                    obj = layer;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayer(obj as vdPrimaries.vdLayer);
            }
        }

        public VDrawI5.vdLayer Start
        {
            get
            {
                // Starts at the first layer and moves forward past deleted ones.
                object obj = this.Wrapper.ListPosition.Start();
                if (IgnoreDeleted)
                {
                    vdPrimaries.vdLayer layer = obj as vdPrimaries.vdLayer;
                    while ((layer != null) && layer.Deleted)
                    {
                        layer = this.Wrapper.ListPosition.Next();
                    }
                    obj = layer;
                }

                if (obj == null)
                {
                    return null;
                }
                return new cvdLayer(obj as vdPrimaries.vdLayer);
            }
        }
        #endregion

        internal MiviTro.Professional.vdCollections.vdLayers Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdLayers)this.mObj; }
        }
        
    }

    /// <summary>
    /// Wraps the hatch-pattern collection. It offers counting, adding, name lookup and indexed
    /// access, but no enumeration, reordering or cursor.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5D2D1AE2-1736-4241-B9A2-326DE5008047"), ComVisible(true), ComDefaultInterface(typeof(vdHatchPatterns))]
    public class cvdHatchPatterns : cvdObject, VDrawI5.vdHatchPatterns
    {
        #region Constructors & Private Data

        internal cvdHatchPatterns(MiviTro.Professional.vdCollections.vdHatchPatterns  wrapObj)
        {
            mObj = wrapObj;
        }

        private bool IgnoreDeleted
        {
            get { return cvdDocument.mIgnoreDeleted; }
        }

        #endregion  // Constructors & Private Data

        #region IvdHatchPatterns Members
        /// <summary>
        /// With the flag set, this counts only the patterns that are not deleted, walking the whole
        /// collection to do so.
        /// </summary>
        public int Count
        {
            get
            {
                if (IgnoreDeleted == false)
                    return Wrapper.Count;

                int iCnt = 0;
                foreach (vdPrimaries.vdHatchPattern proj in Wrapper)
                {
                    if (!proj.Deleted)
                        iCnt++;
                }
                return iCnt;
            }
        }
        public vdHatchPattern Add(string PatternName)
        {
            // The new pattern is created by the wrapped collection and returned in a new wrapper.
            vdHatchPattern pattern = new cvdHatchPattern(this.Wrapper.Add(PatternName));
            return pattern;
        }
        public vdHatchPattern FindName(string PatternName)
        {

            // A name that is not found gives null.
            MiviTro.Professional.vdPrimaries.vdHatchPattern pattern = Wrapper.FindName(PatternName);
            if (pattern == null)
                return null;
            return new cvdHatchPattern(pattern);
        }


        public vdHatchPattern this[int Index]
        {
            get
            {
                // With the flag set, Index refers to the n-th live pattern, falling back to the
                // raw position when there are fewer live patterns than that.
                if (IgnoreDeleted == false)
                    return new cvdHatchPattern(Wrapper[Index]);
                int itmid = 0;
                foreach (vdPrimaries.vdHatchPattern proj in Wrapper)
                {
                    if (proj.Deleted == false)
                    {
                        if (itmid == Index)
                            return new cvdHatchPattern(proj);

                        itmid++;
                    }
                }
                return new cvdHatchPattern(Wrapper[Index]);
            }
        }
        #endregion
        internal MiviTro.Professional.vdCollections.vdHatchPatterns Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdHatchPatterns)this.mObj; }
        }
    }

}
