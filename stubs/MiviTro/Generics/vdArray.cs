// Part of the engine stand-in (stubs/MiviTro): the generic list the engine and the project subclass.
using System.Collections.Generic;

namespace MiviTro.Generics
{
    public class vdArray<T> : List<T>
    {
        public vdArray() { }

        public void AddItem(T item) { Add(item); }

        public void RemoveAll() { Clear(); }
    }
}
