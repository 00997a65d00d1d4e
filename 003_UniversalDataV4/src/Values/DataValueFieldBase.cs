/*
 * Defines the field (array) family of values. The non-generic base ORs the Fld flag into the type
 * code and supplies do-nothing defaults for element access, so code can handle any field without
 * knowing its element type. The generic class stores a T[] and overrides count, string and double
 * conversion and allocation on that array. Assigning Values raises the change flag; CreateField
 * replaces the array without doing so.
 */
using System;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Compare;
using UniversalDataV4.Convert;
using System.Xml.Serialization;

namespace UniversalDataV4.Values
{
  public abstract class DataValueFieldBase : DataValueExtBase
  {
    public DataValueFieldBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType) :
      base(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Fld | valueType)
    {
    }

    public DataValueFieldBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType, string name) :
      base(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.Fld | valueType, name)
    {
    }

    /// <summary>
    /// Zero here; the generic subclass reports the real array length.
    /// </summary>
    public virtual int ValueCount
    {
      get
      {
        return 0;
      }
    }

    public virtual object[] ValuesAsObject
    {
      get
      {
        return null;
      }
    }

    public virtual bool ValueToBase(int index, out object data)
    {
      data = null;
      return false;
    }

    public virtual void AddValue(object item)
    {
    }

    public virtual double[] GetAsDoubles()
    {
      return null;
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

    public virtual void CreateField(int size)
    {
    }
  }

  public abstract class DataValueFieldBase<T> : DataValueFieldBase
  {
    /// <summary>
    /// Null until assigned or allocated. ValueCount treats null as zero elements, but the
    /// index-based methods dereference the array directly.
    /// </summary>
    protected T[] values = null;

    public DataValueFieldBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType,
      string name) : base(valueType, name)
    {
    }

    public DataValueFieldBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType,
       string name, T[] values) :
      base(valueType, name)
    {
      this.values = values;
    }

    public DataValueFieldBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType,
      string name, UInt16 size) :
      base(valueType, name)
    {
      // UInt16 caps this constructor at 65535 elements; CreateField takes an int instead.
      values = new T[size];
    }

    [XmlAttribute("Value")]
    public T[] Values
    {
      get
      {
        return values;
      }
      set
      {
        values = value;
        change = true;
      }
    }

    public override void Init()
    {
    }

    public override int ValueCount
    {
      get
      {
        if (values != null)
        {
          return values.Length;
        }
        else
        {
          return 0;
        }
      }
    }

    public override bool ValueToString(int index, out string valueStr,
                                  DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      // No bounds or null check: an index outside 0..ValueCount-1 throws from the array access.
      valueStr = UniversalDataV4.Convert.DataConvert.ValueToString(values[index], stringFormat);
      return true;
    }

    public override void CreateField(int size)
    {
      values = new T[size];
    }

    public override string ToString()
    {
      ToStringStart();
      // Writes a fixed placeholder instead of the elements, giving for example "... Name=A, Value
      // = ..., Time=..., DscId=, UsrId= )".
      sb.Append("Value = ").Append("...").Append(", ");
      ToStringEnd();
      return sb.ToString();
    }

    public override double[] GetAsDoubles()
    {
      double[] res = new double[ValueCount];
      for (int indexValue = 0; indexValue < res.Length; indexValue++)
      {
        res[indexValue] = System.Convert.ToDouble(values[indexValue]);
      }
      return res;
    }

    public override double ValueAsDouble(int index)
    {
      return System.Convert.ToDouble(values[index]);
    }
  }
}
