/*
 * Adds generic create, lookup-by-name and get-or-create on top of Items<DataValueExtBase>, working
 * on the inherited items list.
 */
using UniversalDataV4.Values;

namespace UniversalDataV4.Items
{
    public class ItemsExt:Items<DataValueExtBase>
    {
        public T Add<T>(string name) where T: DataValueExtBase,new()
        {
            T dataValueT = new T();
            dataValueT.Name = name;
            items.Add(dataValueT);
            return dataValueT;
        }

        /// <summary>
        /// Returns the first item whose Name matches, cast to T, or null if none matches; an item
        /// of another type makes the cast throw.
        /// </summary>
        public T Get<T>(string name) where T: DataValueExtBase,new()
        {
            foreach (DataValueExtBase dataValue in items)
            {
                if (dataValue.Name == name)
                {
                    return (T)dataValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates and appends a new T only when Get finds no item with that name.
        /// </summary>
        public T GetOrCreate<T>(string name) where T: DataValueExtBase,new()
        {
            T dataValue = Get<T>(name);
            if (dataValue == null)
            {
                dataValue = Add<T>(name);
            }

            return dataValue;
        }
    }
}
