/*
 * Keeps three values of one element type, X, Y and Z, next to the inherited TimeSpan. The generic
 * class registers accessors "T", "Vx", "Vy" and "Vz" in InitExt and exposes each value as a string
 * XML attribute. It shares the name ItemTimeSpanPoint3DBase with its non-generic parent and
 * differs only by its type parameter. The concrete subclasses call the parameterless base
 * constructor and then assign the fields, and the time, themselves.
 */
using System;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;

namespace UniversalDataV4.ValuesItems
{
  /// <summary>
  /// Non-generic parent that only forwards its constructors to ItemTimeSpanValueBase; the generic
  /// class below derives from it.
  /// </summary>
  public class ItemTimeSpanPoint3DBase : ItemTimeSpanValueBase
  {
    public ItemTimeSpanPoint3DBase()
      : base()
    {
    }

    public ItemTimeSpanPoint3DBase(TimeSpan time)
      : base(time)
    {
    }
  }
   
  /// <summary>
  /// C# allows the same name because the type-parameter count differs, so ItemTimeSpanPoint3DBase
  /// and ItemTimeSpanPoint3DBase&lt;double&gt; are distinct types.
  /// </summary>
  public class ItemTimeSpanPoint3DBase<T> : ItemTimeSpanPoint3DBase
  {
    /// <summary>
    /// Excluded from XML; the values go out as the Vx, Vy and Vz string attributes below.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public T valueX;
    [System.Xml.Serialization.XmlIgnore]
    public T valueY;
    [System.Xml.Serialization.XmlIgnore]
    public T valueZ;

    public ItemTimeSpanPoint3DBase()
    {

    }

    public ItemTimeSpanPoint3DBase(T valueX, T valueY, T valueZ)
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    /// <summary>
    /// Sets only the time; X, Y and Z keep the default of T (0, false or null).
    /// </summary>
    public ItemTimeSpanPoint3DBase(TimeSpan time)
      : base(time)
    {
    }

    public ItemTimeSpanPoint3DBase(T valueX, T valueY, T valueZ, TimeSpan time)
      : base(time)
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    /// <summary>
    /// The names registered here are the ones the XML properties pass to ValueToString and
    /// ValueFromString, so renaming one side alone breaks that link. Setters unbox with a direct
    /// cast, so an object of another type throws InvalidCastException.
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
        },

        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Value,
          nameValue = "Vz",
          type = typeof(T),
          delegateGetValue = () => { return valueZ; },
          delegateSetValue = (valueObj) => { valueZ = (T)valueObj; }
        }
      };
    }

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
    /// Z goes through the same name-based conversion as X and Y, in the XmlSmall text format.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("Vz")]
    public string ValueZXml
    {
      get { string valueStrIn; ValueToString("Vz", out valueStrIn, DataConvert.EnumStringFormat.XmlSmall); return valueStrIn; }
      set { ValueFromString("Vz", value, DataConvert.EnumStringFormat.XmlSmall); }
    }

    /// <summary>
    /// Index 0 gives X and 1 gives Y. Any other value, such as 2, 5 or -1, gives Z. System.Convert
    /// turns a bool true into 1.0 and parses string values.
    /// </summary>
    public override double ValueAsDouble(int index)
    {
      if (index == 0)
        return System.Convert.ToDouble(valueX);
      else if (index == 1)
        return System.Convert.ToDouble(valueY);
      else
        return System.Convert.ToDouble(valueZ);
    }

  }


  /// <summary>
  /// Each subclass fixes T, runs the parameterless base constructor and then sets the fields
  /// directly.
  /// </summary>
  public class ItemTimeSpanPoint3DBool : ItemTimeSpanPoint3DBase<Boolean>
  {
    public ItemTimeSpanPoint3DBool() : base() { }

    public ItemTimeSpanPoint3DBool(bool valueX, bool valueY, bool valueZ) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    /// <summary>
    /// Assigns the inherited time field after base() has run, not through base(time).
    /// </summary>
    public ItemTimeSpanPoint3DBool(bool valueX, bool valueY, bool valueZ, TimeSpan timeSpan) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
      time = timeSpan;
    }

  }

  public class ItemTimeSpanPoint3DByte : ItemTimeSpanPoint3DBase<Byte>
  {
    public ItemTimeSpanPoint3DByte() : base() { }

    public ItemTimeSpanPoint3DByte(byte valueX, byte valueY, byte valueZ) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    public ItemTimeSpanPoint3DByte(byte valueX, byte valueY, byte valueZ, TimeSpan timeSpan) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
      time = timeSpan;
    }
  }

  public class ItemTimeSpanPoint3DInt32 : ItemTimeSpanPoint3DBase<Int32>
  {
    public ItemTimeSpanPoint3DInt32() : base() { }

    public ItemTimeSpanPoint3DInt32(Int32 valueX, Int32 valueY, Int32 valueZ) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    public ItemTimeSpanPoint3DInt32(Int32 valueX, Int32 valueY, Int32 valueZ, TimeSpan timeSpan) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
      time = timeSpan;
    }
  }

  public class ItemTimeSpanPoint3DInt64 : ItemTimeSpanPoint3DBase<Int64>
  {
    public ItemTimeSpanPoint3DInt64() : base() { }

    public ItemTimeSpanPoint3DInt64(Int64 valueX, Int64 valueY, Int64 valueZ) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    public ItemTimeSpanPoint3DInt64(Int64 valueX, Int64 valueY, Int64 valueZ, TimeSpan timeSpan) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
      time = timeSpan;
    }
  }

  public class ItemTimeSpanPoint3DDouble : ItemTimeSpanPoint3DBase<Double>
  {
    public ItemTimeSpanPoint3DDouble() : base() { }

    public ItemTimeSpanPoint3DDouble(Double valueX, Double valueY, Double valueZ) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    public ItemTimeSpanPoint3DDouble(Double valueX, Double valueY, Double valueZ, TimeSpan timeSpan) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
      time = timeSpan;
    }
  }

  public class ItemTimeSpanPoint3DString : ItemTimeSpanPoint3DBase<string>
  {
    public ItemTimeSpanPoint3DString() : base() { }

    public ItemTimeSpanPoint3DString(string valueX, string valueY, string valueZ) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
    }

    public ItemTimeSpanPoint3DString(string valueX, string valueY, string valueZ, TimeSpan timeSpan) : base()
    {
      this.valueX = valueX;
      this.valueY = valueY;
      this.valueZ = valueZ;
      time = timeSpan;
    }
  }


}
