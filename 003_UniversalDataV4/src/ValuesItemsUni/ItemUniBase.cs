/*
 * Defines items whose values sit in one array of fixed length and value type. A generic layer
 * allocates the array, and the IMU9 item exposes its nine slots by name.
 */
using System;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;

namespace UniversalDataV4.ValuesItemsUni
{
  public class ItemUniBase 
  {
    public ItemUniBase(Constants.Constants.EnumValueType valueType, int lenght)
    {//<---- постоянная длинна для контроля,
      ValueType = valueType; //<---- и тип значений для преобразования в double
      Length = lenght;
    }

    public Constants.Constants.EnumValueType ValueType { get; set; }

    /// <summary>
    /// Get-only, so only the constructor sets it.
    /// </summary>
    public int Length { get; }

    /// <summary>
    /// This class stores a plain object; the generic subclass overrides it to expose its typed
    /// array.
    /// </summary>
    public virtual object Values { get; set; }

    /// <summary>
    /// Returns 0 for any index in this class.
    /// </summary>
    public virtual double GetValueAsDouble(int index)
    {
      return 0;
    }
  }

  public class ItemNumberUniBase : ItemUniBase
  {
    public ItemNumberUniBase(Constants.Constants.EnumValueType valueType, int lenght)
      : base(valueType, lenght)
    {
    }

    public long Number { get; set; }
  }

  public class ItemNumberUniBase<T> : ItemNumberUniBase
  {
    public T[] values = null;

    public ItemNumberUniBase(Constants.Constants.EnumValueType valueType, int lenght) 
      : base(valueType, lenght)
    {
      // Allocated at construction with every element at the default of T, so a new ItemIMU9Double
      // starts as nine zeros.
      values = new T[lenght];
    }

    /// <summary>
    /// The getter hands out the array itself, so changing its elements changes the item.
    /// </summary>
    public override object Values
    {
      get
      {
        return values;
      }

      // Replaces the array reference without copying and without changing Length. A value that is
      // not a T[] throws InvalidCastException, and null is stored as is.
      set
      {
        values = (T[])value;
      }
    }
  }
  

  public class ItemDefaultDoubles : ItemNumberUniBase<Double>
  {
    public ItemDefaultDoubles(int size) : base(Constants.Constants.EnumValueType.Double, size) { }
  }

  public class ItemIMU9Double : ItemNumberUniBase<Double>
  {
    public ItemIMU9Double() : base(Constants.Constants.EnumValueType.Double, 9) { }

    /// <summary>
    /// Named accessors over fixed slots: Ax to Az are 0 to 2, Gx to Gz are 3 to 5, and Mx to Mz are
    /// 6 to 8; for example, Gy reads values[4].
    /// </summary>
    public double Ax { get { return values[0]; } set { values[0] = value; } }
    public double Ay { get { return values[1]; } set { values[1] = value; } }
    public double Az { get { return values[2]; } set { values[2] = value; } }
    public double Gx { get { return values[3]; } set { values[3] = value; } }
    public double Gy { get { return values[4]; } set { values[4] = value; } }
    public double Gz { get { return values[5]; } set { values[5] = value; } }
    public double Mx { get { return values[6]; } set { values[6] = value; } }
    public double My { get { return values[7]; } set { values[7] = value; } }
    public double Mz { get { return values[8]; } set { values[8] = value; } }
  }

}
