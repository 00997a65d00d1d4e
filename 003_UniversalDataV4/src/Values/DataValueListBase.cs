/*
 * Lists of float, double or string values. The untyped base gives neutral answers, so callers can
 * count, print and append to any list without knowing its element type. The generic layer keeps
 * the elements in a List<T> and overrides those members. The concrete classes fix the element type
 * and type code, and Clone goes through their copy constructors. Appending from text goes through
 * the shared converter with a one-entry description whose delegate adds the value to the list and
 * marks the value changed.
 */
using System.Collections.Generic;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;

namespace UniversalDataV4.Values
{
  /// <summary>
  /// Lists of one element type that grow as values are added. The Lst flag is always combined into
  /// the type passed in.
  /// </summary>
  public abstract class DataValueListBase : DataValueExtBase
  {
    /// <summary>
    /// The stored type code is Lst combined with the element code, so for example
    /// DataValueListDouble is stored as Lst | Dbl.
    /// </summary>
    public DataValueListBase(ConstantTypes.EnumDataValueType valueType, string name) :
      base(ConstantTypes.EnumDataValueType.Lst | valueType, name)
    {
    }

    public DataValueListBase(DataValueListBase source) :
      base(source)
    {
    }

    /// <summary>
    /// Neutral defaults, as in DataValueFieldBase, so untyped callers can use any list.
    /// </summary>
    public virtual int ValueCount
    {
      get
      {
        return 0;
      }
    }

    public virtual bool ValueToString(int index, out string valueStr,
                                 DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      valueStr = null;
      return false;
    }

    public virtual bool ValueFromStringAdd(string valueStr,
                                        DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      return false;
    }
  }

  /// <summary>
  /// A typed list whose elements live in a List&lt;T&gt;.
  /// </summary>
  public abstract class DataValueListBase<T> : DataValueListBase
  {
    /// <summary>
    /// Starts empty; the copy constructor gives each copy its own list holding the source's
    /// elements.
    /// </summary>
    protected List<T> values = new List<T>();

    /// <summary>
    /// values must not be null, because AddRange throws on null; the parameterless subclasses pass
    /// an empty array.
    /// </summary>
    public DataValueListBase(ConstantTypes.EnumDataValueType valueType, string name, T[] values) :
      base(valueType, name)
    {
      this.values.AddRange(values);
    }

    public DataValueListBase(DataValueListBase<T> source) :
      base(source)
    {
      values.AddRange(source.values);
    }

    public List<T> Values
    {
      get
      {
        // The getter hands out the live list: adding or removing through it does not set change,
        // and only assigning a new list does.
        return values;
      }
      set
      {
        values = value;
        change = true;
      }
    }

    public override int ValueCount
    {
      get
      {
        return values.Count;
      }
    }

    public override bool ValueToString(int index, out string valueStr,
                                  DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      // index must lie between 0 and ValueCount - 1, otherwise the List indexer throws; the result
      // is always true.
      valueStr = DataConvert.ValueToString(values[index], stringFormat);
      return true;
    }

    /// <summary>
    /// The text is parsed into T by the same converter that reads the other values.
    /// </summary>
    public override bool ValueFromStringAdd(string valueStr,
                                        DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      // SetValueStr is called with the same name "V" as this single entry; the delegate appends
      // the parsed value and sets change, and SetValueStr's result is returned.
      ConverInfo[] converInfoAdd = new ConverInfo[]
      {
        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Value,
          nameValue = "V",
          type = typeof(T),
          delegateSetValue = delegate(System.Object valueObj) { values.Add((T)valueObj); change = true; }
        }
      };
      return DataConvert.SetValueStr(converInfoAdd, "V", valueStr, stringFormat);
    }
  }

  public class DataValueListSingle : DataValueListBase<float>
  {
    public DataValueListSingle() :
      base(ConstantTypes.EnumDataValueType.Sgl, string.Empty, new float[0])
    {
    }

    public DataValueListSingle(DataValueListSingle source) :
      base(source)
    {
    }

    public override DataValueExtBase Clone()
    {
      return new DataValueListSingle(this);
    }
  }

  public class DataValueListDouble : DataValueListBase<double>
  {
    public DataValueListDouble() :
      base(ConstantTypes.EnumDataValueType.Dbl, string.Empty, new double[0])
    {
    }

    public DataValueListDouble(DataValueListDouble source) :
      base(source)
    {
    }

    public override DataValueExtBase Clone()
    {
      return new DataValueListDouble(this);
    }
  }

  public class DataValueListString : DataValueListBase<string>
  {
    public DataValueListString() :
      base(ConstantTypes.EnumDataValueType.Str, string.Empty, new string[0])
    {
    }

    /// <summary>
    /// params lets callers list the strings directly; for example ("Units", "mV", "s") makes a
    /// two-element list named Units.
    /// </summary>
    public DataValueListString(string name, params string[] values) :
      base(ConstantTypes.EnumDataValueType.Str, name, values)
    {
    }

    public DataValueListString(DataValueListString source) :
      base(source)
    {
    }

    public override DataValueExtBase Clone()
    {
      return new DataValueListString(this);
    }
  }
}
