/*
 * Concrete field types for bool, byte and Int32 arrays, each binding its element type to its type
 * code. Each class has the same four constructors: empty, named, named with an existing array, and
 * named with a size. The existing array is stored by reference rather than copied. The size
 * constructor allocates default elements, so size 3 for Int32 gives {0, 0, 0}.
 */
using System;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;

namespace UniversalDataV4.Values
{
  public class DataValueFieldBool : DataValueFieldBase<bool>
  {
    /// <summary>
    /// The typed null cast selects the array-taking base constructor, leaving the values null so
    /// that ValueCount is 0.
    /// </summary>
    public DataValueFieldBool() :
      base(ConstantTypes.EnumDataValueType.Bol, string.Empty, (bool[])null)
    {
    }

    public DataValueFieldBool(string name) :
      base(ConstantTypes.EnumDataValueType.Bol, name, (bool[])null)
    {
    }

    public DataValueFieldBool(string name, bool[] values) :
      base(ConstantTypes.EnumDataValueType.Bol, name, values)
    {
    }

    public DataValueFieldBool(string name, UInt16 size) :
      base(ConstantTypes.EnumDataValueType.Bol, name, size)
    {
    }
  }

  public class DataValueFieldByte : DataValueFieldBase<byte>
  {
    public DataValueFieldByte() :
      base(ConstantTypes.EnumDataValueType.Byt, string.Empty, (byte[])null)
    {
    }

    public DataValueFieldByte(string name) :
      base(ConstantTypes.EnumDataValueType.Byt, name, (byte[])null)
    {
    }

    public DataValueFieldByte(string name, byte[] values) :
      base(ConstantTypes.EnumDataValueType.Byt, name, values)
    {
    }

    public DataValueFieldByte(string name, UInt16 size) :
      base(ConstantTypes.EnumDataValueType.Byt, name, size)
    {
    }
  }

  public class DataValueFieldInt32 : DataValueFieldBase<Int32>
  {
    public DataValueFieldInt32() :
      base(ConstantTypes.EnumDataValueType.I32, string.Empty, (Int32[])null)
    {
    }

    public DataValueFieldInt32(string name) :
      base(ConstantTypes.EnumDataValueType.I32, name, (Int32[])null)
    {
    }

    public DataValueFieldInt32(string name, Int32[] values) :
      base(ConstantTypes.EnumDataValueType.I32, name, values)
    {
    }

    public DataValueFieldInt32(string name, UInt16 size) :
      base(ConstantTypes.EnumDataValueType.I32, name, size)
    {
    }
  }
}
