/*
 * Lightweight item inside a multi-item value: no name, time or change tracking, only a converInfos
 * table through which its fields are named, read, written, printed and compared. converInfos
 * starts null, and the constructor's InitExt call gives subclasses a hook to set it up.
 */
using System;
using System.Collections.Generic;
using UniversalDataV4.Compare;
using System.Xml.Serialization;
using UniversalDataV4.Convert;

namespace UniversalDataV4.Values
{
  public class ItemAnyValueBase
  {
    [XmlIgnore]
    protected ConverInfo[] converInfos = null;

    public ItemAnyValueBase()
    {
      InitExt();
    }

    protected virtual void InitExt()
    {
    }

    #region ValueAsString
    public virtual string[] ValueNames
    {
      get
      {
        return DataConvert.GetValueNames(converInfos);
      }
    }

    public virtual bool ValueToString(string valueName, out string valueStr,
                                      DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      return DataConvert.GetValueStr(converInfos, valueName, out valueStr, stringFormat);
    }

    public virtual bool ValueFromString(string valueName, string valueStr,
                                        DataConvert.EnumStringFormat stringFormat = DataConvert.EnumStringFormat.Default)
    {
      return DataConvert.SetValueStr(converInfos, valueName, valueStr, stringFormat);
    }
    #endregion ValueAsString
    #region ToString

    public override string ToString()
    {
      return ToString(DataConvert.EnumOutType.Full,
                      DataConvert.EnumStringFormat.Info);
    }

    public string ToString(DataConvert.EnumOutType type, DataConvert.EnumStringFormat format)
    {
      return DataConvert.ToString(converInfos, type, format);
    }
    #endregion ToString

    #region Compare
    /// <summary>
    /// Unlike DataValueExtBase.Compare, this records every differing field, not just the first, and
    /// compareResult must be non-null when a difference occurs. For example, a field Count holding
    /// 3 here and 4 in the target adds "Count (3 &lt;&gt; 4)". The target's entries are read by the
    /// same index.
    /// </summary>
    public virtual void Compare(ItemAnyValueBase dataValueTarget, ref List<CompareResult> compareResult)
    {
      if (converInfos != null)
      {
        for (int i = 0; i < converInfos.Length; i++)
        {
          object objThis = converInfos[i].delegateGetValue();
          object objTarget = dataValueTarget.converInfos[i].delegateGetValue();

          if (!Equals(objThis, objTarget))
          {
            compareResult.Add(new CompareResult() { NameClass = GetType().Name, NameValue = converInfos[i].nameValue + " (" + objThis + " <> " + objTarget + ")" });
          }
        }
      }
    }
    #endregion Compare
  }
}
