/*
 * Extends the base value with an optional timestamp, an optional validity flag, two identifier
 * strings, lazily created comments and a converInfos table. Values are named, read, written,
 * printed and compared through that table. Each public setter raises the change flag. The nullable
 * and string fields pair with *Specified properties so that XmlSerializer leaves out unset
 * attributes. ToString builds its text in one reused StringBuilder: ToStringStart clears it and
 * writes class, type and name, DataConvert adds the values, and ToStringEnd closes with the time
 * and identifiers.
 */
using System;
using System.Collections.Generic;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Compare;
using System.Text;
using System.Xml.Serialization;
using UniversalDataV4.Comments;
using UniversalDataV4.Convert;
using UniversalDataV4.Constants;

namespace UniversalDataV4.Values
{
  public class DataValueExtBase : DataValueBase
  {
    protected DateTime? dateTime;
    protected bool? valid = null;

    protected string descIdent = string.Empty;
    protected string userIdent = string.Empty;

    protected CommentsMain comments = null;

    /// <summary>
    /// XmlIgnore keeps the table out of serialized output. Entry order matters because Compare
    /// pairs the entries of two objects by index.
    /// </summary>
    [XmlIgnore]
    public ConverInfo[] converInfos = null;

    #region Construktors
    /// <summary>
    /// One builder is shared by every ToString call on this instance, so each call overwrites the
    /// previous text before returning its own string.
    /// </summary>
    protected StringBuilder sb = null;

    public DataValueExtBase()
    {
      InitExt();
    }

    public DataValueExtBase(ConstantTypes.EnumDataValueType dataValueType)
      : this(dataValueType, string.Empty)
    {
      // The chained constructor has already run InitExt, so on this path it runs twice and
      // overrides must tolerate a repeated call.
      InitExt();
    }

    public DataValueExtBase(ConstantTypes.EnumDataValueType dataValueType, string name)
      : base(dataValueType, name)
    {
      InitExt();
    }

    public DataValueExtBase(DataValueExtBase source)
    {
      // InitExt runs before CopyTo, so any field it sets that CopyTo also copies ends up holding
      // the source's value.
      InitExt();

      source.CopyTo(this);
    }

    #endregion Construktors



    #region Propertes
    [XmlIgnore]
    public DateTime DateTime
    {
      get
      {
        // Reading this before any time is set throws InvalidOperationException from
        // Nullable.Value, so check DateTimeXMLSpecified first.
        return dateTime.Value;
      }
      set
      {
        dateTime = value;
        change = true;
      }
    }

    [XmlAttribute("Time")]
    public string DateTimeXML
    {
      get
      {
        return UniversalDataV4.Convert.DataConvert.DateTimeToString(dateTime.Value, UniversalDataV4.Convert.DataConvert.EnumStringFormat.XmlSmall);
      }
      set
      {
        dateTime = UniversalDataV4.Convert.DataConvert.DateTimeFromString(value, UniversalDataV4.Convert.DataConvert.EnumStringFormat.XmlSmall);
        change = true;
      }
    }

    [XmlAttribute("Valid")]
    public bool Valid
    {
      get
      {
        return valid.Value;
      }
      set
      {
        valid = value;
        change = true;
      }
    }

    [XmlAttribute("DscId")]
    public string DescIdent
    {
      get
      {
        return descIdent;
      }
      set
      {
        descIdent = value;
        change = true;
      }
    }

    [XmlAttribute("UsrId")]
    public string UserIdent
    {
      get
      {
        return userIdent;
      }
      set
      {
        userIdent = value;
        change = true;
      }
    }


    /// <summary>
    /// Follows XmlSerializer's Specified convention: when this is false, the Time attribute is
    /// omitted on write.
    /// </summary>
    [XmlIgnore]
    public bool DateTimeXMLSpecified
    {
      get
      {
        if (dateTime == null)
          return false;
        return true;
      }
    }

    [XmlIgnore]
    public bool ValidSpecified
    {
      get
      {
        if (valid == null)
          return false;
        return true;
      }
    }

    /// <summary>
    /// Whitespace-only identifiers count as absent, so they are not written even though the field
    /// is not empty.
    /// </summary>
    [XmlIgnore]
    public bool DescIdentSpecified
    {
      get
      {
        return !string.IsNullOrWhiteSpace(descIdent);
      }
    }

    [XmlIgnore]
    public bool UserIdentSpecified
    {
      get
      {
        return !string.IsNullOrWhiteSpace(userIdent);
      }
    }

    /// <summary>
    /// Returns validity to the unset state, so Valid is no longer serialized; the change flag is
    /// left as it is.
    /// </summary>
    public void ValidClear()
    {
      valid = null;
    }

    public string DateTimeStrX
    {
      get
      {
        if (dateTime == null)
          return "---";

        return dateTime.Value.ToString("yyyy'r'MM'm'dd'd' HH'h'mm'm'ss's'fff");
      }
    }

    #endregion Propertes



    #region Init
    public virtual void Init()
    {
    }

    protected virtual void InitExt()
    {
    }
    #endregion Init

    #region Clone
    /// <summary>
    /// Uses the copy constructor, so a subclass that does not override Clone gets back a plain
    /// DataValueExtBase holding only the base fields.
    /// </summary>
    public virtual DataValueExtBase Clone()
    {
      return new DataValueExtBase(this);
    }
    #endregion Clone

  
    #region CopyTo
    public virtual void CopyTo(DataValueExtBase target)
    {
      base.CopyTo(target);
      target.dateTime = dateTime;
      target.valid = valid;
      target.descIdent = descIdent;
      // Testing IsComments instead of reading Comments avoids creating an empty comments object on
      // the source; target.Comments creates one on the target as needed.
      if (IsComments)
      {
        comments.CopyTo(target.Comments);
      }
    }
    #endregion CopyTo

    #region Change
    [XmlIgnore]
    public override bool ChangeGlobal
    {
      get
      {
        // Non-short-circuit OR of the value's own flag and the comments flag: either change marks
        // the whole item as changed.
        return base.ChangeGlobal | ChangeComments;
      }
      set
      {
        // Assignment runs right to left. The comments take the value first, which does nothing if
        // no comments exist, and then the base flag does.
        base.ChangeGlobal = ChangeComments = value;
      }
    }
    #endregion Change

    #region Comments
    [XmlIgnore]
    public bool IsComments
    {
      get
      {
        if ((comments != null) && comments.IsComments)
          return true;
        return false;
      }
    }

    [XmlIgnore]
    public CommentsMain Comments
    {
      get
      {
        // Created on first read, so merely reading Comments turns a null field into an empty
        // object; use IsComments to test without that side effect.
        if (comments == null)
        {
          comments = new CommentsMain();
        }
        return comments;
      }
    }

    [XmlIgnore]
    public bool ChangeComments
    {
      get
      {
        if (comments == null)
        {
          return false;
        }
        else
        {
          return comments.Change;
        }
      }
      set
      {
        if (comments != null)
        {
          comments.Change = value;
        }
      }
    }
    #endregion Comments

    #region ValueAsDouble

    public virtual double ValueAsDouble()
    {
      // Types that do not override this report double.MaxValue instead of a real number.
      return double.MaxValue;
    }

    public virtual double ValueAsDouble(int index)
    {
      return double.MaxValue;
    }
    #endregion ValueAsDouble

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
      if (sb == null)
      {
        sb = new StringBuilder();
      }
      else
      {
        // The builder is emptied here because ToStringStart, which also clears it, runs only for
        // Full output.
        sb.Remove(0, sb.Length);
      }
      if (type == DataConvert.EnumOutType.Full)
      {
        ToStringStart();
      }

      sb.Append(DataConvert.ToString(converInfos, type, format));

      if (type == DataConvert.EnumOutType.Full)
      {
        ToStringEnd();
      }
      return sb.ToString();
    }

    protected virtual void ToStringStart()
    {
      if (sb == null)
      {
        sb = new StringBuilder();
      }
      else
      {
        sb.Remove(0, sb.Length);
      }

      sb.Append(GetType().Name).Append(" ");

      sb.Append("( ");
      sb.Append("Type=").Append(dataValueType.ToString()).Append(", ");
      sb.Append("Name=").Append(Name).Append(", ");
    }

    /// <summary>
    /// With no time set and the default empty identifiers, this appends " Time=..., DscId=, UsrId=
    /// )". A null DescIdent drops its part, and a null UserIdent prints "UserIdent = NULL".
    /// </summary>
    protected virtual void ToStringEnd()
    {
      if (sb == null)
      {
        sb = new StringBuilder();
      }
      sb.Append(" Time=");
      if (DateTimeXMLSpecified)
      {
        sb.Append(dateTime.Value.ToString("yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff"));
      }
      else
      {
        sb.Append("...");
      }
      sb.Append(", ");

      if (descIdent != null)
      {
        sb.Append("DscId=").Append(descIdent).Append(", ");
      }

      if (userIdent != null)
      {
        sb.Append("UsrId=").Append(userIdent);
      }
      else
      {
        sb.Append("UserIdent = NULL");
      }

      sb.Append(" )");
    }
    #endregion ToString

    #region Compare
    /// <summary>
    /// Stops at the first difference: each check throws ExceptionCompare, and the catch records one
    /// entry naming that field, so later fields go unchecked. With a null list the difference is
    /// not recorded at all.
    /// </summary>
    public virtual void Compare(DataValueExtBase dataValueTarget, ref List<CompareResult> compareResult)
    {
      try
      {
        if (Name != dataValueTarget.Name)
        {
          throw new ExceptionCompare() { Desc = "Name" };
        }
        if (DataValueType != dataValueTarget.DataValueType)
        {
          throw new ExceptionCompare() { Desc = "DataValueType" };
        }

        if (DescIdent != dataValueTarget.DescIdent)
        {
          throw new ExceptionCompare() { Desc = "DescIdent" };
        }
        if (UserIdent != dataValueTarget.UserIdent)
        {
          throw new ExceptionCompare() { Desc = "UserIdent" };
        }

        if (converInfos != null)
        {
          for (int i = 0; i < converInfos.Length; i++)
          {
            object objThis = converInfos[i].delegateGetValue();
            // Entries are paired by position, so the target needs at least as many converInfos, in
            // the same order.
            object objTarget = dataValueTarget.converInfos[i].delegateGetValue();

            // object.Equals compares boxed values by value, so two equal integers match even
            // though they are separate boxes.
            if (!Equals(objThis, objTarget))
            {
              throw new ExceptionCompare() { Desc = converInfos[i].nameValue };
            }
          }
        }


      }
      catch (ExceptionCompare exception)
      {
        if (compareResult != null)
        {
          compareResult.Add(new CompareResult() { NameClass = GetType().Name, NameValue = exception.Desc });
        }
      }
    }
    #endregion Compare

    /// <summary>
    /// Free slot for callers. It is neither copied by CopyTo nor serialized.
    /// </summary>
    [XmlIgnore]
    public object Tag
    {
      get;
      set;
    }
  }
}
