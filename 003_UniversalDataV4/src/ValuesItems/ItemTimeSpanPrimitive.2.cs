using System;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Helpers;
using UniversalDataV4.Items;
using static UniversalDataV4.Constants.ConstantTypes;

namespace UniversalDataV4.ValuesItems
{
  /// <summary>
  /// Generic single-value sample: one value of type T alongside the time held by the non-generic
  /// base.
  /// </summary>
  public class ItemTimeSpanPrimitiveBase<T> : ItemTimeSpanPrimitiveBase
  {
    /// <summary>
    /// Hidden from the XML serializer; the value is written instead as the string attribute "V"
    /// through ValueXml.
    /// </summary>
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
    /// No base(time) call here, so time keeps whatever the parameterless base constructor gives it.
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

    /// <summary>
    /// The names "T" and "V" here must match the names passed to ValueToString/ValueFromString; the
    /// getters and setters close over this instance's fields.
    /// </summary>
    protected override void InitExt()
    {
      converInfos = new Convernfo[]
      {
        new Convernfo()
        {
          // The setter casts with (TimeSpan), so the converter must hand back a boxed TimeSpan,
          // not a string or ticks.
          dataType = Convernfo.EnumValueType.Time,
          nameValue = "T",
          type = typeof(TimeSpan),
          delegateGetValue = new Convernfo.DelegateGetValue(() => { return time;}),
          delegateSetValue = new Convernfo.DelegateSetValue((valueObj) => { time = (TimeSpan)valueObj;  })
        },

        new Convernfo()
        {
          dataType = Convernfo.EnumValueType.Value,
          nameValue = "V",
          type = typeof(T),
          delegateGetValue = new Convernfo.DelegateGetValue(() => { return value; }),
          delegateSetValue = new Convernfo.DelegateSetValue((valueObj) => { value = (T)valueObj; })
        }
      };
    }

    /// <summary>
    /// The serializer reads and writes the value through this string, so element text and the typed
    /// field stay in step only via the "V" entry in converInfos.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("V")]
    public string ValueXml
    {
      get { string valueStrIn; ValueToString("V", out valueStrIn, DataConvert.EnumStringFormat.XmlSmall); return valueStrIn; }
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
    public ItemTimeSpanPrimitiveString(string value) : base(value) { }
    public ItemTimeSpanPrimitiveString(string value, TimeSpan time) : base(value, time) { }
  }

}
