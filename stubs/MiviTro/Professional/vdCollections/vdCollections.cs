// Part of the engine stand-in (stubs/MiviTro): the collections of the object model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.vdCollections
{
    /// <summary>
    /// A list of objects of a document. Objects added get the collection's document and, when
    /// they have no handle yet, a new handle.
    /// </summary>
    public class vdCollection<T> : vdBaseObject, IEnumerable<T> where T : class
    {
        protected readonly List<T> mItems = new List<T>();

        public int Count { get { return mItems.Count; } }
        public T this[int index] { get { return mItems[index]; } }

        public virtual bool AddItem(T item)
        {
            if (item == null) return false;
            mItems.Add(item);
            vdBaseObject owned = item as vdBaseObject;
            if (owned != null) owned.Owner = this;
            Adopt(item);
            return true;
        }

        public bool RemoveItem(T item) { return mItems.Remove(item); }
        public bool RemoveItem(object item) { return RemoveItem(item as T); }
        public bool AddItem(object item) { return AddItem(item as T); }
        public bool FindItem(T item) { return mItems.Contains(item); }
        public void RemoveAt(int index) { mItems.RemoveAt(index); }
        public void InsertAt(int index, object item)
        {
            if (!(item is T)) return;
            mItems.Insert(Math.Max(0, Math.Min(index, mItems.Count)), (T)item);
            vdBaseObject owned = item as vdBaseObject;
            if (owned != null) owned.Owner = this;
        }

        /// <summary>Moves <paramref name="item"/> to the start (drawn first, so behind the others) or to the end.</summary>
        public bool ChangeOrder(T item, bool toBack)
        {
            if (item == null || !mItems.Remove(item)) return false;
            if (toBack) mItems.Insert(0, item); else mItems.Add(item);
            return true;
        }

        private vdListPosition<T> mPosition;
        /// <summary>A cursor over the items for stepping through them.</summary>
        public vdListPosition<T> ListPosition { get { return mPosition ?? (mPosition = new vdListPosition<T>(mItems)); } }

        /// <summary>The items that are not marked deleted.</summary>
        public T[] GetNotDeletedItems() { return mItems.FindAll(i => !IsDeleted(i)).ToArray(); }

        internal void RemoveDeleted() { mItems.RemoveAll(IsDeleted); }

        private static bool IsDeleted(T item)
        {
            vdObject o = item as vdObject;
            return o != null ? o.Deleted : item is vdXProperty && ((vdXProperty)(object)item).Deleted;
        }
        public virtual void RemoveAll() { mItems.Clear(); }

        private void Adopt(T item)
        {
            vdBaseObject obj = item as vdBaseObject;
            if (obj == null || Document == null) return;
            obj.SetUnRegisterDocument(Document);
            vdObject handled = obj as vdObject;
            if (handled != null) Document.AddObjectHandleToTable(handled);
        }

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            foreach (T item in mItems)
            {
                vdBaseObject obj = item as vdBaseObject;
                if (obj != null) obj.SetUnRegisterDocument(document);
            }
        }

        public IEnumerator<T> GetEnumerator() { return mItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
    }

    /// <summary>A table of named objects; names compare without case.</summary>
    public class vdNamedCollection<T> : vdCollection<T> where T : class, IvdNamed
    {
        private readonly List<Tuple<object, string, string>> mPending = new List<Tuple<object, string, string>>();

        public T FindName(string name)
        {
            if (name == null) return null;
            foreach (T item in mItems)
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase)) return item;
            return null;
        }

        /// <summary>The entry named <paramref name="name"/>, added when missing; null for an empty name.</summary>
        public T Add(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            T item = FindName(name);
            if (item != null) return item;
            item = Create(name);
            AddItem(item);
            return item;
        }

        /// <summary>A new entry for <see cref="Add"/>.</summary>
        protected virtual T Create(string name)
        {
            T item = (T)System.Activator.CreateInstance(typeof(T));
            item.Name = name;
            vdPrimary primary = item as vdPrimary;
            if (primary != null && Document != null)
            {
                primary.SetUnRegisterDocument(Document);
                primary.setDocumentDefaults();
            }
            return item;
        }

        /// <summary>The first name <paramref name="prefix"/>N (N = 1, 2...) not in the table.</summary>
        public string getUniqueTableName(string prefix)
        {
            for (int i = 1; ; i++)
                if (FindName(prefix + i) == null) return prefix + i;
        }

        /// <summary>
        /// Sets the property <paramref name="propertyName"/> of <paramref name="obj"/> to the entry
        /// named <paramref name="name"/>, now or, when the entry is not there yet, at
        /// <see cref="ResolvePending"/>.
        /// </summary>
        public void AddResolveProperty(object obj, string propertyName, string name)
        {
            if (obj == null || string.IsNullOrEmpty(name)) return;
            T item = FindName(name);
            if (item != null) SetProperty(obj, propertyName, item);
            else mPending.Add(Tuple.Create(obj, propertyName, name));
        }

        /// <summary>Resolves the names given to AddResolveProperty; names still missing get <see cref="Unresolved"/>.</summary>
        public void ResolvePending()
        {
            foreach (Tuple<object, string, string> p in mPending)
            {
                T item = FindName(p.Item3) ?? Unresolved(p.Item3);
                if (item != null) SetProperty(p.Item1, p.Item2, item);
            }
            mPending.Clear();
        }

        /// <summary>The entry used for a name that is not in the table; none by default.</summary>
        protected virtual T Unresolved(string name) { return null; }

        private static void SetProperty(object obj, string propertyName, T value)
        {
            PropertyInfo prop = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (prop != null && prop.CanWrite && prop.PropertyType.IsInstanceOfType(value)) prop.SetValue(obj, value, null);
        }

        public override void RemoveAll()
        {
            base.RemoveAll();
            mPending.Clear();
        }

        /// <summary>Adds the standard entries that are missing.</summary>
        public virtual void EnsureDefaults() { }

        /// <summary>Removes the entries nothing in the document refers to; returns how many went.</summary>
        public int Purge()
        {
            if (Document == null) return 0;
            HashSet<object> used = Document.UsedTableEntries();
            return mItems.RemoveAll(i => !used.Contains(i) && !IsStandard(i));
        }

        /// <summary>Entries a document always keeps: layer "0" and the styles named "Standard".</summary>
        protected virtual bool IsStandard(T item) { return item.Name == "0" || string.Equals(item.Name, "Standard", StringComparison.OrdinalIgnoreCase); }
    }

    /// <summary>A cursor over a list: each call moves it and returns the item there, or null past either end.</summary>
    public class vdListPosition<T> where T : class
    {
        private readonly List<T> mItems;
        private int mIndex = -1;

        internal vdListPosition(List<T> items) { mItems = items; }

        private T At(int index) { mIndex = index; return index >= 0 && index < mItems.Count ? mItems[index] : null; }
        public T Start() { return At(0); }
        public T Last() { return At(mItems.Count - 1); }
        public T Next() { return At(Math.Min(mIndex + 1, mItems.Count)); }
        public T Previous() { return At(Math.Max(mIndex - 1, -1)); }
        public bool SetPosition(object item) { int i = mItems.IndexOf(item as T); if (i >= 0) mIndex = i; return i >= 0; }
    }

    public class vdEntities : vdCollection<vdFigure>
    {
        private Dictionary<vdFigure, int> mIndex;

        /// <summary>The layout or block that holds the figures.</summary>
        public vdPrimary Owner { get; set; }

        /// <summary>Adding to a layout asks the document's AddItem handlers first (they may cancel), is an undo step, and raises AfterAddItem.</summary>
        public override bool AddItem(vdFigure item)
        {
            vdDocument doc = Owner is vdLayout && item != null ? Document : null;
            if (doc != null && !doc.RaiseAddItem(item)) return false;
            if (!base.AddItem(item)) return false;
            if (doc == null) return true;
            doc.UndoHistory.Record(() => mItems.Remove(item), () => mItems.Add(item));
            doc.RaiseAfterAddItem(item);
            return true;
        }

        /// <summary>The extents of the figures that are not deleted (and, when <paramref name="visibleOnly"/>, are visible).</summary>
        public Box GetBoundingBox(bool visibleOnly, bool ignoreInvisibleLayers)
        {
            Box box = new Box();
            foreach (vdFigure f in mItems)
            {
                if (f.Deleted || (visibleOnly && f.visibility == vdFigure.VisibilityEnum.Invisible)) continue;
                if (ignoreInvisibleLayers && f.Layer != null && f.Layer.Frozen) continue;
                box.AddBox(f.BoundingBox);
            }
            return box;
        }

        /// <summary>Keeps the positions of the figures for the swaps that follow.</summary>
        public void MakeIndexDictionary()
        {
            mIndex = new Dictionary<vdFigure, int>();
            for (int i = 0; i < mItems.Count; i++) mIndex[mItems[i]] = i;
        }

        public void ClearIndexDictionary() { mIndex = null; }

        /// <summary>Exchanges the places of two figures in the list (the drawing order).</summary>
        public void swap(vdFigure a, vdFigure b)
        {
            int ia, ib;
            if (mIndex == null || !mIndex.TryGetValue(a, out ia)) ia = mItems.IndexOf(a);
            if (mIndex == null || !mIndex.TryGetValue(b, out ib)) ib = mItems.IndexOf(b);
            if (ia < 0 || ib < 0) return;
            mItems[ia] = b;
            mItems[ib] = a;
            if (mIndex != null) { mIndex[a] = ib; mIndex[b] = ia; }
        }
    }

    public class vdAttribs : vdCollection<vdAttrib>
    {
        public vdAttrib FindTagName(string tag)
        {
            foreach (vdAttrib a in mItems) if (string.Equals(a.TagString, tag, StringComparison.OrdinalIgnoreCase)) return a;
            return null;
        }
    }

    /// <summary>The boundary loops of a hatch.</summary>
    public class vdCurvesCollection : MiviTro.Generics.vdArray<vdCurves>
    {
        /// <summary>Drops the loops without curves.</summary>
        public void MakeHatchValid() { RemoveAll(c => c == null || c.Count == 0); }
    }

    /// <summary>A loop of curves that bounds a hatch.</summary>
    public class vdCurves : vdCollection<vdCurve>
    {
        public GpcWrapper.ClippingOperation Operation { get; set; }
    }

    public class vdSectionClips : vdNamedCollection<vdSectionClip>
    {
    }

    public class vdXProperties : vdNamedCollection<vdXProperty>
    {
        /// <summary>The properties whose names start with <paramref name="name"/>.</summary>
        public vdXProperties GetFilterData(string name)
        {
            vdXProperties found = new vdXProperties();
            foreach (vdXProperty p in mItems) if (p.Name.StartsWith(name ?? "", StringComparison.OrdinalIgnoreCase)) found.mItems.Add(p);
            return found;
        }
    }

    /// <summary>The lights of a document; the default light is always there and is not in the list.</summary>
    public class vdLights : vdNamedCollection<vdLight>
    {
        private readonly vdLight mDefault = new vdLight();

        public vdLight Default { get { return mDefault; } }
    }

    public class StringArray : IEnumerable<string>
    {
        private readonly List<string> mItems = new List<string>();

        public int Count { get { return mItems.Count; } }
        public string this[int index] { get { return mItems[index]; } }
        public void AddItem(string item) { mItems.Add(item); }
        public void AddRange(IEnumerable<string> items) { if (items != null) mItems.AddRange(items); }
        public bool Contains(string item, bool ignoreCase)
        {
            return mItems.Exists(i => string.Equals(i, item, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }
        public void RemoveAll() { mItems.Clear(); }

        public IEnumerator<string> GetEnumerator() { return mItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
    }
}
