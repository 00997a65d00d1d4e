using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Items;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesInfos
{
    /// <summary>
    /// A value that holds other values; ItemsAllBase gives them as one untyped array.
    /// </summary>
    public abstract class DataValueHighBase : DataValueExtBase
    {
        public DataValueHighBase(ConstantTypes.EnumDataValueType dataValueType) : base(dataValueType)
        {
        }

        public DataValueHighBase(ConstantTypes.EnumDataValueType dataValueType, string name) : base(dataValueType, name)
        {
        }

        [XmlIgnore]
        public abstract DataValueExtBase[] ItemsAllBase { get; set; }
    }

    /// <summary>
    /// A level of the info tree: besides its children it carries named info groups and relations.
    /// </summary>
    public abstract class DataValueInfoHighBase : DataValueHighBase
    {
        protected InfoGroups infoGroups = new InfoGroups();
        protected UniversalDataV4.Relations.Relations relations = null;

        public DataValueInfoHighBase(ConstantTypes.EnumDataValueType dataValueType) : base(dataValueType)
        {
        }

        public DataValueInfoHighBase(ConstantTypes.EnumDataValueType dataValueType, string name) : base(dataValueType, name)
        {
        }

        [XmlIgnore]
        public InfoGroups InfoGroups
        {
            get { return infoGroups; }
        }

        [XmlIgnore]
        public bool IsInfoGroups
        {
            get { return infoGroups.Count != 0; }
        }

        /// <summary>
        /// Created on first read, like the comments; use IsRelations to test without creating.
        /// </summary>
        [XmlIgnore]
        public UniversalDataV4.Relations.Relations Relations
        {
            get
            {
                if (relations == null)
                {
                    relations = new UniversalDataV4.Relations.Relations();
                }
                return relations;
            }
        }

        [XmlIgnore]
        public bool IsRelations
        {
            get { return (relations != null) && (relations.All.Length != 0); }
        }
    }

    /// <summary>
    /// Info level whose children are all of type T.
    /// </summary>
    public abstract class DataValueInfoHighBase<T> : DataValueInfoHighBase where T : DataValueExtBase, new()
    {
        protected Items<T> items = new Items<T>();

        public DataValueInfoHighBase(ConstantTypes.EnumDataValueType dataValueType) : base(dataValueType)
        {
        }

        public DataValueInfoHighBase(ConstantTypes.EnumDataValueType dataValueType, string name) : base(dataValueType, name)
        {
        }

        [XmlIgnore]
        public Items<T> Items
        {
            get { return items; }
        }

        public override DataValueExtBase[] ItemsAllBase
        {
            get { return items.AllBase; }
            set { items.AllBase = value; }
        }
    }
}
