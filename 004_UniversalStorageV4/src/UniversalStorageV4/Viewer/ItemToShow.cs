/*
 * A row model for a data grid that wraps one DataValueExtBase in data and builds read-only display
 * strings from it on every get. Most getters catch failures and fall back to a marker or an empty
 * string, so a bad value shows up in its cell instead of throwing. For values of Info type, Name,
 * Ident and Note read the Basic patient info group. After data changes, OnPropertyChanged tells
 * bindings to re-read the date, name, ident and note columns.
 */
using System;

using UniversalDataV4;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.Constants;
using UniversalDataV4.InfGroups;

using System.ComponentModel;

namespace UniversalStorageV4.Viewer
{
  /// <summary>
  /// Item for showing to user
  /// Basic properties are public and so they are only for checking
  ///   (interface between program and data are InfoItem/InfoGroup)
  /// </summary>
  public class ItemToShow:INotifyPropertyChanged
  {
    public int Number { get; set; }
    /// <summary>
    /// Filled as a side effect of reading DateTime, so it holds a value only after that getter has
    /// run on a value whose date is present.
    /// </summary>
    public DateTime dateTimeNoStr { get; set; }
    
    public string Type
    {
      get
      {
        try
        {
            // Padded with one space on each side, like the other text columns.
            return " " + ConstantLanguage.DataValueTypeToString(data.DataValueType, true) + " ";
        }
        catch
        {
          return "!!! Chyba !!!";
        }
      }
    }  

    /// <summary>
    /// Returns --- when data is null or its date is not marked as present. Otherwise it shows
    /// day.month.year followed by hours, minutes and seconds with the suffixes h, m and s in
    /// brackets.
    /// </summary>
    public string DateTime {
      get
      {
        DataValueExtBase xd = data;
        if (xd!=null && xd.DateTimeXMLSpecified) 
        {
          dateTimeNoStr=xd.DateTime;
          return xd.DateTime.ToString(" dd'.'MM'.'yyyy (HH'h'mm'm'ss's') ");
        }
        else
        {
          return "---";
        }
      }
    }

    public string Name
    {
      get
      {
        string str = "!!! Chyba !!!";
        try
        {
          // For Info values the shown name is built from the Basic group: the last name, a space
          // if that is not blank, then the first name.
          if (data.DataValueType == ConstantTypes.EnumDataValueType.Info)
          {
            DataValueInfoHighBase info = (DataValueInfoHighBase)data;
            InfoGroup infoGroup = info.InfoGroups.Get(ConstantItems.Patient.InfoGroups.Basic);
            if (infoGroup != null)
            {
              string s = string.Empty;
              s += Opravy.GetNameLast(infoGroup);
              if (!String.IsNullOrWhiteSpace(s)) s += " ";
              s += Opravy.GetNameFirst(infoGroup);
              // The built name is stored in data.Name already padded and then padded again on
              // return, so the cell shows it with two spaces on each side.
              data.Name = " " + s + " ";
            }
          }
          str = " " + data.Name + " ";
        }
        catch
        {
        }
        return str;
      }
    }

    public string Ident
    {
      get
      {
        try
        {
          // Only Info values give an ident. Any other type, a missing item or an exception yields
          // an empty string.
          if (data.DataValueType == ConstantTypes.EnumDataValueType.Info)
          {
            DataValueInfoHighBase info = (DataValueInfoHighBase)data;
            DataValuePrimitiveString item = info.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.Basic, ConstantItems.Patient.InfoGroups.BasicItems.Ident);
            if (item != null)
            {
              return item.Value;
            }
          }
          return string.Empty;
        }
        catch
        {
          return string.Empty;
        }
      }
    }

    public string Note
    {
      get
      {
        try
        {
          // This checks IsInfoItem rather than DataValueType. A value that passes the check but is
          // not a DataValueInfoHighBase fails the cast and yields an empty string through the
          // catch.
          if (data.IsInfoItem)
          {
            DataValueInfoHighBase info = (DataValueInfoHighBase)data;

            DataValuePrimitiveString item = info.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Patient.InfoGroups.Basic, ConstantItems.Patient.InfoGroups.BasicItems.Note);
            if (item != null)
            {
              return item.Value;
            }
          }
          return string.Empty;
        }
        catch
        {
          return string.Empty;
        }
      }
    }

    public string Value
    {
      get
      {
        string s = "";
        // Info values show no value text, and other values show their ToString. This getter has no
        // try, so data must be non-null when it is read.
        if (!(data is DataValueInfoHighBase))
        { 
          s = data.ToString();
        }
        return s;
      }
    }

    #region Data
    public DataValueExtBase data = null;
    #endregion

    #region PropertyChange
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Type, Value and Number are not announced, so bindings to them refresh only when the item is
    /// bound again.
    /// </summary>
    public void OnPropertyChanged()
    {
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DateTime"));
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Name"));
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Ident"));
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Note"));
    }
    #endregion
  }
}
