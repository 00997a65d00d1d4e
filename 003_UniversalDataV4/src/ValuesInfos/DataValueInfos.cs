using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Items;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesInfos
{
    /// <summary>
    /// Value of the root node: a folder only, its patients stand in the folder itself.
    /// </summary>
    public class DataValueInfoRoot : DataValueInfoHighBase<DataValueInfoPatient>
    {
        public DataValueInfoRoot() : base(ConstantTypes.EnumDataValueType.Root)
        {
        }
    }

    public class DataValueInfoPatient : DataValueInfoHighBase<DataValueInfoVisit>
    {
        public DataValueInfoPatient() : base(ConstantTypes.EnumDataValueType.InfPat)
        {
        }

        public DataValueInfoPatient(string name) : base(ConstantTypes.EnumDataValueType.InfPat, name)
        {
        }
    }

    public class DataValueInfoVisit : DataValueInfoHighBase<DataValueInfoMeasure>
    {
        public DataValueInfoVisit() : base(ConstantTypes.EnumDataValueType.InfVis)
        {
        }

        public DataValueInfoVisit(string name) : base(ConstantTypes.EnumDataValueType.InfVis, name)
        {
        }
    }

    public class DataValueInfoMeasure : DataValueInfoHighBase<DataValueInfoDevice>
    {
        public DataValueInfoMeasure() : base(ConstantTypes.EnumDataValueType.InfMes)
        {
        }

        public DataValueInfoMeasure(string name) : base(ConstantTypes.EnumDataValueType.InfMes, name)
        {
        }
    }

    /// <summary>
    /// One device's measurement: a series of sets.
    /// </summary>
    public class DataValueInfoDevice : DataValueInfoHighBase<DataValueInfoSet>
    {
        public DataValueInfoDevice() : base(ConstantTypes.EnumDataValueType.InfDev)
        {
        }

        public DataValueInfoDevice(string name) : base(ConstantTypes.EnumDataValueType.InfDev, name)
        {
        }
    }

    public class DataValueInfoSet : DataValueInfoHighBase<DataValueInfoList>
    {
        public DataValueInfoSet() : base(ConstantTypes.EnumDataValueType.InfSet)
        {
        }

        public DataValueInfoSet(string ident) : base(ConstantTypes.EnumDataValueType.InfSet, ident)
        {
        }
    }

    /// <summary>
    /// A named list of values of any type; it may also hold DataValueInfoItems.
    /// </summary>
    public class DataValueInfoList : DataValueInfoHighBase
    {
        protected ItemsExt items = new ItemsExt();

        public DataValueInfoList() : base(ConstantTypes.EnumDataValueType.InfLst)
        {
        }

        public DataValueInfoList(string name) : base(ConstantTypes.EnumDataValueType.InfLst, name)
        {
        }

        [XmlIgnore]
        public ItemsExt Items
        {
            get { return items; }
        }

        public override DataValueExtBase[] ItemsAllBase
        {
            get { return items.AllBase; }
            set { items.AllBase = value; }
        }
    }

    /// <summary>
    /// A group of values inside a list.
    /// </summary>
    public class DataValueInfoItems : DataValueInfoHighBase
    {
        protected ItemsExt items = new ItemsExt();

        public DataValueInfoItems() : base(ConstantTypes.EnumDataValueType.Itms)
        {
        }

        [XmlIgnore]
        public ItemsExt Items
        {
            get { return items; }
        }

        public override DataValueExtBase[] ItemsAllBase
        {
            get { return items.AllBase; }
            set { items.AllBase = value; }
        }
    }

    /// <summary>
    /// Kinds of info items the store tells apart.
    /// </summary>
    public static class DataValueInfoItem
    {
        public static class EnumDataValueInfoItemType
        {
            /// <summary>
            /// A node that is only a folder: its value is not written and its children stand in
            /// the folder itself.
            /// </summary>
            public const ConstantTypes.EnumDataValueType DirNode = ConstantTypes.EnumDataValueType.Root;
        }
    }
}
