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
            Adopt(item);
            return true;
        }

        public bool RemoveItem(T item) { return mItems.Remove(item); }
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
    }

    public class vdEntities : vdCollection<vdFigure>
    {
    }

    public class vdAttribs : vdCollection<vdAttrib>
    {
    }

    /// <summary>A loop of curves that bounds a hatch.</summary>
    public class vdCurves : vdCollection<vdCurve>
    {
        public GpcWrapper.ClippingOperation Operation { get; set; }
    }

    public class vdSectionClips : vdCollection<vdSectionClip>
    {
    }

    public class vdXProperties : vdNamedCollection<vdXProperty>
    {
    }

    /// <summary>The lights of a document; the default light is always there and is not in the list.</summary>
    public class vdLights : vdCollection<vdLight>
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
        public void RemoveAll() { mItems.Clear(); }

        public IEnumerator<string> GetEnumerator() { return mItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
    }
}
