/*
 * Items keyed by a TimeSpan offset carry a primitive value, and the factory also names two- and
 * three-part point classes. The offset is written as XML attribute "T" in whole milliseconds
 * through TimeSpanMillis. GetInstance maps a value-type code to a concrete class and builds it
 * empty. ItemTimeSpanPrimitiveBase<T> fills the inherited converInfos table with a Time-tagged "T"
 * entry for the TimeSpan and a "V" entry for the value. ValueXml and ValueAsDouble work as they do
 * for the name- and number-keyed items.
 */
using System;
using System.Xml.Serialization;

using static UniversalDataV4.Constants.ConstantTypes;
using UniversalDataV4.Convert;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Values;


//
// TimeSpanValueBase
//
namespace UniversalDataV4.ValuesItems
{
    public class ItemTimeSpanValueBase : ItemAnyValueBase
    {
        /// <summary>
        /// Kept out of direct XML handling; TimeSpanMillis writes it as a whole number of
        /// milliseconds.
        /// </summary>
        [XmlIgnore]
        public TimeSpan time;

        public ItemTimeSpanValueBase()
        { }

        public ItemTimeSpanValueBase(TimeSpan time)
        {
            this.time = time;
        }

        //
        // Factory
        //
        public static ItemTimeSpanValueBase GetInstance(EnumDataValueType type)
        {
            // tp stays null for codes without a case, and CreateInstance(null) then throws
            // ArgumentNullException once the dialog returns.
            Type tp = null;
            switch (type)
            {
                case EnumDataValueType.ItmsTmsPrmBol: tp = typeof(ItemTimeSpanPrimitiveBool); break;
                case EnumDataValueType.ItmsTmsPrmByt: tp = typeof(ItemTimeSpanPrimitiveByte); break;
                case EnumDataValueType.ItmsTmsPrmI32: tp = typeof(ItemTimeSpanPrimitiveInt32); break;
                case EnumDataValueType.ItmsTmsPrmI64: tp = typeof(ItemTimeSpanPrimitiveInt64); break;
                case EnumDataValueType.ItmsTmsPrmDbl: tp = typeof(ItemTimeSpanPrimitiveDouble); break;
                case EnumDataValueType.ItmsTmsPrmStr: tp = typeof(ItemTimeSpanPrimitiveString); break;
                case EnumDataValueType.ItmsTmsPnt2DBol: tp = typeof(ItemTimeSpanPoint2DBool); break;
                case EnumDataValueType.ItmsTmsPnt2DByt: tp = typeof(ItemTimeSpanPoint2DByte); break;
                case EnumDataValueType.ItmsTmsPnt2DI32: tp = typeof(ItemTimeSpanPoint2DInt32); break;
                case EnumDataValueType.ItmsTmsPnt2DI64: tp = typeof(ItemTimeSpanPoint2DInt64); break;
                case EnumDataValueType.ItmsTmsPnt2DDbl: tp = typeof(ItemTimeSpanPoint2DDouble); break;
                case EnumDataValueType.ItmsTmsPnt2DStr: tp = typeof(ItemTimeSpanPoint2DString); break;
                case EnumDataValueType.ItmsTmsPnt3DBol: tp = typeof(ItemTimeSpanPoint3DBool); break;
                case EnumDataValueType.ItmsTmsPnt3DByt: tp = typeof(ItemTimeSpanPoint3DByte); break;
                case EnumDataValueType.ItmsTmsPnt3DI32: tp = typeof(ItemTimeSpanPoint3DInt32); break;
                case EnumDataValueType.ItmsTmsPnt3DI64: tp = typeof(ItemTimeSpanPoint3DInt64); break;
                case EnumDataValueType.ItmsTmsPnt3DDbl: tp = typeof(ItemTimeSpanPoint3DDouble); break;
                case EnumDataValueType.ItmsTmsPnt3DStr: tp = typeof(ItemTimeSpanPoint3DString); break;
                default: DataExceptions.MessageDialog("Typ: " + type.ToString() + " neni podporvan\n[DateTimeAndValueBase.GetInstance]", "!!! ItemTimeSpanValueBase - GetInstance() !!!"); break;
            }

            // Create new instance
            return (ItemTimeSpanValueBase)Activator.CreateInstance(tp);
        }

        //
        // Properties
        //
        [XmlAttribute("T")]
        public uint TimeSpanMillis
        {
            // The cast drops fractions, so 1.9 ms is written as 1. Negative spans, and spans above
            // uint.MaxValue milliseconds (about 49.7 days), fall outside uint and do not
            // round-trip.
            get { return (uint)time.TotalMilliseconds; }
            // Reading back gives whole milliseconds only, so any sub-millisecond part of the
            // original span is gone after a round trip.
            set { time = TimeSpan.FromMilliseconds(value); }
        }

        /// <summary>
        /// Returns 0 for any index; the primitive base overrides it.
        /// </summary>
        public virtual double ValueAsDouble(int index)
        {
            return 0;
        }
    }
}


//
// Primitive TimeSpan Value
//
namespace UniversalDataV4.ValuesItems
{
    public class ItemTimeSpanPrimitiveBase : ItemTimeSpanValueBase
    {
        public ItemTimeSpanPrimitiveBase()
        { }

        public ItemTimeSpanPrimitiveBase(TimeSpan time) :
            base(time)
        { }
    }
}


namespace UniversalDataV4.ValuesItems
{
  public class ItemTimeSpanPrimitiveBase<T> : ItemTimeSpanPrimitiveBase
  {
    [System.Xml.Serialization.XmlIgnore]
    public T value;

    public ItemTimeSpanPrimitiveBase()
      : base()
    {

    }

    public ItemTimeSpanPrimitiveBase(TimeSpan time)
      : base(time)
    {

    }

    /// <summary>
    /// time is not set, so it stays TimeSpan.Zero.
    /// </summary>
    public ItemTimeSpanPrimitiveBase(T value)
    {
      this.value = value;
    }

    public ItemTimeSpanPrimitiveBase(T value, TimeSpan time)
      : base(time)
    {
      this.value = value;
    }

    protected override void InitExt()
    {
      // This "T" entry carries the TimeSpan itself, typed typeof(TimeSpan) and tagged Time, while
      // the XML attribute "T" comes from TimeSpanMillis in the base class. The two share a name
      // but take separate paths.
      converInfos = new ConverInfo[]
      {
        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Time,
          nameValue = "T",
          type = typeof(TimeSpan),
          delegateGetValue = () => { return time;},
          delegateSetValue = (valueObj) => { time = (TimeSpan)valueObj;  }
        },

        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Value,
          nameValue = "V",
          type = typeof(T),
          delegateGetValue = () => { return value; },
          delegateSetValue = (valueObj) => { value = (T)valueObj; }
        }
      };
    }

    [System.Xml.Serialization.XmlAttribute("V")]
    public string ValueXml
    {
      get { string valueStrIn; ValueToString("V", out valueStrIn, DataConvert.EnumStringFormat.XmlSmall); return valueStrIn; }
      // value is the setter's incoming string, not the field; the "V" delegate stores the
      // converted result.
      set { ValueFromString("V", value, DataConvert.EnumStringFormat.XmlSmall); }
    }

    public override double ValueAsDouble(int index)
    {
      return System.Convert.ToDouble(value);
    }
  }


  public class ItemTimeSpanPrimitiveBool : ItemTimeSpanPrimitiveBase<bool>
  {
    public ItemTimeSpanPrimitiveBool() : base() { }
    public ItemTimeSpanPrimitiveBool(bool value) : base(value) { }
    public ItemTimeSpanPrimitiveBool(bool value, TimeSpan time) : base(value, time) { }
  }

  public class ItemTimeSpanPrimitiveByte : ItemTimeSpanPrimitiveBase<Byte>
  {
    public ItemTimeSpanPrimitiveByte() : base() { }
    public ItemTimeSpanPrimitiveByte(byte value) : base(value) { }
    public ItemTimeSpanPrimitiveByte(byte value, TimeSpan time) : base(value, time) { }
  }

  public class ItemTimeSpanPrimitiveInt32 : ItemTimeSpanPrimitiveBase<Int32>
  {
    public ItemTimeSpanPrimitiveInt32() : base() { }
    public ItemTimeSpanPrimitiveInt32(Int32 value) : base(value) { }
    public ItemTimeSpanPrimitiveInt32(Int32 value, TimeSpan time) : base(value, time) { }
  }

  public class ItemTimeSpanPrimitiveInt64 : ItemTimeSpanPrimitiveBase<Int64>
  {
    public ItemTimeSpanPrimitiveInt64() : base() { }
    public ItemTimeSpanPrimitiveInt64(Int64 value) : base(value) { }
    public ItemTimeSpanPrimitiveInt64(Int64 value, TimeSpan time) : base(value, time) { }
  }

  public class ItemTimeSpanPrimitiveDouble : ItemTimeSpanPrimitiveBase<Double>
  {
    public ItemTimeSpanPrimitiveDouble() : base() { }
    public ItemTimeSpanPrimitiveDouble(Double value) : base(value) { }
    public ItemTimeSpanPrimitiveDouble(Double value, TimeSpan time) : base(value, time) { }
  }

  public class ItemTimeSpanPrimitiveString : ItemTimeSpanPrimitiveBase<string>
  {
    public ItemTimeSpanPrimitiveString() : base() { }
    /// <summary>
    /// The base overloads take TimeSpan and T, so a string argument binds to value without
    /// ambiguity.
    /// </summary>
    public ItemTimeSpanPrimitiveString(string value) : base(value) { }
    public ItemTimeSpanPrimitiveString(string value, TimeSpan time) : base(value, time) { }
  }

}
