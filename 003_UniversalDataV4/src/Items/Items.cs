using System.Collections.Generic;
using System.Linq;
using UniversalDataV4.Values;

namespace UniversalDataV4.Items
{
    /// <summary>
    /// Ordered collection of values, reached by position or by name; names are not forced to be
    /// unique, the name lookup gives the first match.
    /// </summary>
    public class Items<T> where T: DataValueExtBase,new()
    {
        protected List<T> items = new List<T>();

        public T[] All
        {
            get { return items.ToArray(); }
        }

        /// <summary>
        /// Setting replaces the whole content; an element that is not a T makes the cast throw.
        /// </summary>
        public DataValueExtBase[] AllBase
        {
            get { return items.Cast<DataValueExtBase>().ToArray(); }
            set { items = value.Cast<T>().ToList(); }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// Throws KeyNotFoundException when no item has the name.
        /// </summary>
        public T this[string name]
        {
            get
            {
                foreach (T item in items)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }

                throw new KeyNotFoundException(name);
            }
        }

        public T Add(T item)
        {
            items.Add(item);
            return item;
        }

        public T Add(string name)
        {
            return Add(new T() { Name = name });
        }

        public void AddRange(T[] itemsIn)
        {
            items.AddRange(itemsIn);
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }
    }
}
