using System.Collections.Generic;

using UniversalDataV4.Node;
using UniversalDataV4.Values;

namespace UniversalStorageV4
{
    /// <summary>
    /// A node of the storage tree with its value; dataValue is the value as last read from the node.
    /// </summary>
    public class StorageDataValue
    {
        public DataValueExtBase dataValue = null;
        public DataNodeBase dataNode = null;

        public StorageDataValue(DataValueExtBase dataValue, DataNodeBase dataNode)
        {
            this.dataValue = dataValue;
            this.dataNode = dataNode;
        }
    }

    /// <summary>
    /// A found or selected node with the path of its ancestors, nearest first. The viewer leaves the
    /// root out of the path and skips ancestors it cannot read, so entries are found by type.
    /// </summary>
    public class StorageDataValueInfo
    {
        public StorageDataValue value = null;
        public List<StorageDataValue> path = new List<StorageDataValue>();

        public StorageDataValueInfo(DataValueExtBase dataValue, DataNodeBase dataNode)
        {
            value = new StorageDataValue(dataValue, dataNode);
        }

        public StorageDataValueInfo(StorageDataValue value)
        {
            this.value = value;
        }

        public void AddPath(StorageDataValue storageDataValue)
        {
            path.Add(storageDataValue);
        }

        /// <summary>
        /// The nearest ancestor of the given type, or null when the path holds none.
        /// </summary>
        public StorageDataValue GetPathNodeType(DataNodeBase.EnumType nodeType)
        {
            return path.Find(sdv => sdv.dataNode != null && sdv.dataNode.Type == nodeType);
        }

        /// <summary>
        /// Loads the node from the store and takes its value afresh.
        /// </summary>
        public void Load()
        {
            value.dataNode.Load();
            value.dataValue = value.dataNode.Value;
        }
    }
}
