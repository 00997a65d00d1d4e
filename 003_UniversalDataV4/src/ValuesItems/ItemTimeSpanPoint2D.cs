/*
 * Describes time-stamped samples that hold two values of one element type, X and Y, next to the
 * TimeSpan kept by ItemTimeSpanValueBase. The generic class fills converInfos in InitExt with
 * named accessors "T", "Vx" and "Vy". Its XML properties reach the values through those names, and
 * ValueAsDouble reads the fields directly. The six concrete subclasses only fix T to bool, byte,
 * Int32, Int64, Double or string and forward their constructors.
 */
using System;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;

namespace UniversalDataV4.ValuesItems
{
  /// <summary>
  /// Non-generic layer between ItemTimeSpanValueBase and the generic point class; both constructors
  /// just forward to the base.
  /// </summary>
  public class ItemTimeSpanPoint2DBase : ItemTimeSpanValueBase
  {
    public ItemTimeSpanPoint2DBase()
      :base()
    {
    }

    public ItemTimeSpanPoint2DBase(TimeSpan time)
      : base(time)
    {
    }
  }

  public class ItemTimeSpanPoint2DGener<T> : ItemTimeSpanPoint2DBase
  {
    /// <summary>
    /// The raw fields are excluded from XML; ValueXXml and ValueYXml write them instead as the
    /// string attributes Vx and Vy.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public T valueX;
    [System.Xml.Serialization.XmlIgnore]
    public T valueY;

    public ItemTimeSpanPoint2DGener()
    {

    }

    /// <summary>
    /// Runs the parameterless base constructor, so the time is whatever that constructor leaves.
    /// </summary>
    public ItemTimeSpanPoint2DGener(T valueX, T valueY)
    {
      this.valueX = valueX;
      this.valueY = valueY;
    }

    public ItemTimeSpanPoint2DGener(T valueX, T valueY, TimeSpan time)
      : base(time)
    {
      this.valueX = valueX;
      this.valueY = valueY;
    }

    /// <summary>
    /// Each entry pairs a name and type with getter and setter closures over this instance's
    /// fields, so code working by name can read and write the time and both values as object. The
    /// setters cast directly, so passing a boxed int to a Double item's "Vx" throws
    /// InvalidCastException.
    /// </summary>
    protected override void InitExt()
    {
      converInfos = new ConverInfo[]
      {
        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Time,
          nameValue = "T",
          type = typeof(TimeSpan),
          delegateGetValue = () => { return time;},
          delegateSetValue = (valueObj) => { time = (TimeSpan)valueObj;}
        },

        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Value,
          nameValue = "Vx",
          type = typeof(T),
          delegateGetValue = () => { return valueX; },
          delegateSetValue = (valueObj) => { valueX = (T)valueObj; }
        },
        
        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Value,
          nameValue = "Vy",
          type = typeof(T),
          delegateGetValue = () => { return valueY; },
          delegateSetValue = (valueObj) => { valueY = (T)valueObj; }
        }
      };
    }

    /// <summary>
    /// The name passed here must match the nameValue "Vx" registered in InitExt; the value travels
    /// as text in the XmlSmall format.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Vx")]
    public string ValueXXml
    {
      get { string valueStrIn; ValueToString("Vx", out valueStrIn, DataConvert.EnumStringFormat.XmlSmall); return valueStrIn; }
      set { ValueFromString("Vx", value, DataConvert.EnumStringFormat.XmlSmall); }
    }


    [System.Xml.Serialization.XmlAttribute("Vy")]
    public string ValueYXml
    {
      get { string valueStrIn; ValueToString("Vy", out valueStrIn, DataConvert.EnumStringFormat.XmlSmall); return valueStrIn; }
      set { ValueFromString("Vy", value, DataConvert.EnumStringFormat.XmlSmall); }
    }

    /// <summary>
    /// Index 0 gives X, and every other index, including negative ones, gives Y. System.Convert
    /// turns a bool true into 1.0 and parses string values as numbers.
    /// </summary>
    public override double ValueAsDouble(int index)
    {
      if (index == 0)
        return System.Convert.ToDouble(valueX);
      else
        return System.Convert.ToDouble(valueY);
    }
  }

  public class ItemTimeSpanPoint2DBool : ItemTimeSpanPoint2DGener<Boolean>
  {
    public ItemTimeSpanPoint2DBool() : base() { }
    public ItemTimeSpanPoint2DBool(bool valueX, bool valueY) : base(valueX, valueY) { }
    public ItemTimeSpanPoint2DBool(bool valueX, bool valueY, TimeSpan time) : base(valueX, valueY, time) { }
  }

  public class ItemTimeSpanPoint2DByte : ItemTimeSpanPoint2DGener<byte>
  {
    public ItemTimeSpanPoint2DByte() : base() { }
    public ItemTimeSpanPoint2DByte(byte valueX, byte valueY) : base(valueX, valueY) { }
    public ItemTimeSpanPoint2DByte(byte valueX, byte valueY, TimeSpan time) : base(valueX, valueY, time) { }
  }

  public class ItemTimeSpanPoint2DInt32 : ItemTimeSpanPoint2DGener<Int32>
  {
    public ItemTimeSpanPoint2DInt32() : base() { }
    public ItemTimeSpanPoint2DInt32(Int32 valueX, Int32 valueY) : base(valueX, valueY) { }
    public ItemTimeSpanPoint2DInt32(Int32 valueX, Int32 valueY, TimeSpan time) : base(valueX, valueY, time) { }
  }

  public class ItemTimeSpanPoint2DInt64 : ItemTimeSpanPoint2DGener<Int64>
  {
    public ItemTimeSpanPoint2DInt64() : base() { }
    public ItemTimeSpanPoint2DInt64(Int64 valueX, Int64 valueY) : base(valueX, valueY) { }
    public ItemTimeSpanPoint2DInt64(Int64 valueX, Int64 valueY, TimeSpan time) : base(valueX, valueY, time) { }
  }

  public class ItemTimeSpanPoint2DDouble : ItemTimeSpanPoint2DGener<Double>
  {
    public ItemTimeSpanPoint2DDouble() : base() { }
    public ItemTimeSpanPoint2DDouble(Double valueX, Double valueY) : base(valueX, valueY) { }
    public ItemTimeSpanPoint2DDouble(Double valueX, Double valueY, TimeSpan time) : base(valueX, valueY, time) { }
  }

  public class ItemTimeSpanPoint2DString : ItemTimeSpanPoint2DGener<string>
  {
    public ItemTimeSpanPoint2DString() : base() { }
    public ItemTimeSpanPoint2DString(string valueX, string valueY) : base(valueX, valueY) { }
    public ItemTimeSpanPoint2DString(string valueX, string valueY, TimeSpan time) : base(valueX, valueY, time) { }
  }


}
