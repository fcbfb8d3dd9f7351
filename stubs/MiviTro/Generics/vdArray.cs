// Part of the engine stand-in (stubs/MiviTro): the generic list the engine and the project subclass.
using System.Collections.Generic;

namespace MiviTro.Generics
{
    public class vdArray<T> : List<T>
    {
        public vdArray() { }
        public vdArray(int capacity) : base(capacity) { }

        /// <summary>The index of <paramref name="item"/>, or -1.</summary>
        public int GetObjectRealPosition(T item) { return IndexOf(item); }

        public void AddItem(T item) { Add(item); }

        public void RemoveAll() { Clear(); }
    }
}
