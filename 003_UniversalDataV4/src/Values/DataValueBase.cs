/*
 * Holds the identity every data value shares: a type code, a name and a change flag. The type code
 * is a flag set, and the read-only properties split it with masks into the Inf bit, a value type
 * and a data type. Setting Name raises the change flag, but setting the type code or copying does
 * not. ChangeGlobal here just forwards to ChangeData so that subclasses can widen what counts as a
 * change.
 */
using System;
using System.Collections.Generic;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Compare;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Constants;

namespace UniversalDataV4.Values
{
  public abstract class DataValueBase
  {
    protected ConstantTypes.EnumDataValueType dataValueType = ConstantTypes.EnumDataValueType.None;
    protected string name = string.Empty;
    protected bool change = false;

    public DataValueBase()
    {
    }

    public DataValueBase(ConstantTypes.EnumDataValueType dataValueType)
      : this(dataValueType, string.Empty)
    {
    }

    public DataValueBase(ConstantTypes.EnumDataValueType dataValueType, string name)
    {
      this.dataValueType = dataValueType;
      this.name = name;
    }

    /// <summary>
    /// Copies through the virtual CopyTo, so a subclass override decides which fields the new
    /// object gets. The base version transfers only the name and type code, not the change flag.
    /// </summary>
    public DataValueBase(DataValueBase source)
    {
      source.CopyTo(this);
    }

    #region Propertes
    [XmlIgnore]
    public ConstantTypes.EnumDataValueType DataValueType
    {
      get
      {
        return dataValueType;
      }
      set
      {
        dataValueType = value;
      }
    }

    [XmlAttribute("Name")]
    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        name = value;
        change = true;
      }
    }
    #endregion Propertes



    #region CopyTo
    public virtual void CopyTo(DataValueBase target)
    {
      target.name = name;
      target.dataValueType = dataValueType;
    }
    #endregion CopyTo

    #region Change
    [XmlIgnore]
    public virtual bool ChangeData
    {
      get
      {
        return change;
      }
      set
      {
        change = value;
      }
    }

    [XmlIgnore]
    public virtual bool ChangeGlobal
    {
      get
      {
        return ChangeData;
      }
      set
      {
        ChangeData = value;
      }
    }
    #endregion Change

    #region Additional properties
    [XmlIgnore]
    public virtual bool IsInfoItem
    {
      get
      {
        // True when the Inf bit is set anywhere in the type code, whatever the other bits hold.
        return ((dataValueType & ConstantTypes.EnumDataValueType.Inf) != 0);
      }
    }

    [XmlIgnore]
    public virtual ConstantTypes.EnumDataValueType ValueType
    {
      get
      {
        // Masking keeps only the value-type bits, so the Fld flag or info bits added elsewhere do
        // not change the result.
        return dataValueType & ConstantTypes.EnumDataValueType.ValueTypeMask;
      }
    }

    [XmlIgnore]
    public virtual ConstantTypes.EnumDataValueType DataType
    {
      get
      {
        return dataValueType & ConstantTypes.EnumDataValueType.DataTypeMask;
      }
    }
    #endregion Additional properties
  }
}
