using System;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesItems
{
    /// <summary>
    /// Base of items stamped with a point in time; time stays DateTime.MinValue until set.
    /// </summary>
    public class ItemDateTimeValueBase : ItemAnyValueBase
    {
        [XmlIgnore]
        public DateTime time;

        public ItemDateTimeValueBase()
        { }
    }

    public class ItemDatePrimitiveBase : ItemDateTimeValueBase
    {
        public ItemDatePrimitiveBase()
        { }
    }

    /// <summary>
    /// One value of type T at a point in time, converted as "T" (time) and "V" (value).
    /// </summary>
    public class ItemDatePrimitiveBase<T> : ItemDatePrimitiveBase
    {
        [XmlIgnore]
        public T value;

        public ItemDatePrimitiveBase()
        { }

        protected override void InitExt()
        {
            converInfos = new ConverInfo[]
            {
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Time, nameValue = "T", type = typeof(DateTime),
                    delegateGetValue = () => { return time; },
                    delegateSetValue = (object valueObj) => { time = (DateTime)valueObj; } },

                new ConverInfo() { dataType = ConverInfo.EnumValueType.Value, nameValue = "V", type = typeof(T),
                    delegateGetValue = () => { return value; },
                    delegateSetValue = (object valueObj) => { value = (T)valueObj; } },
            };
        }
    }
}
