/*
 * Stores pairs in two parallel lists whose positions match, so GetKeyAt and GetValueAt with the
 * same index give one pair. Add is the only writer and keeps both lists the same length.
 */
namespace WelmeDex
{
    using System.Collections.Generic;

    /// <summary>Key/value pairs in the order they were added; adding a key again replaces its value.</summary>
    public class CArray
    {
        private readonly List<object> keys = new List<object>();
        private readonly List<object> values = new List<object>();

        public int Count
        {
            get { return this.keys.Count; }
        }

        public object GetKeyAt(int index)
        {
            return this.keys[index];
        }

        public object GetValueAt(int index)
        {
            return this.values[index];
        }

        public bool ContainsKey(string key)
        {
            return this.keys.Contains(key);
        }

        public void Add(string key, string value)
        {
            // The search is linear, and a repeated key keeps its first position: adding a,1 then
            // b,2 then a,3 leaves a=3 at index 0 and Count at 2.
            int index = this.keys.IndexOf(key);
            if (index < 0)
            {
                this.keys.Add(key);
                this.values.Add(value);
            }
            else
            {
                this.values[index] = value;
            }
        }
    }
}
