/*
 * Writes a list value's items into XML as a VS element. VS holds one child per item, named after
 * the masked value type, with the item text in attribute V. Reading appends each V text back to
 * the list in order. ToXml and FromXml have empty bodies, so only DataTo and DataFrom move the
 * data.
 */
using System;
using System.Windows;
using System.Xml;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
  using Constants = UniversalXmlV4.Constants;

  internal class DataValueListXml
  {
    public static void ToXml(XmlTextWriter xtw, DataValueListBase dataValueListBase)
    { }

    public static void DataTo(string directory, string fileName, XmlTextWriter xtw, DataValueListBase dataValueListBase, Constants.EnumStoreValuesType storeValuesType)
    {
      xtw.WriteStartElement("VS");
      for(int i = 0; i < dataValueListBase.ValueCount; i++)
      {
        string textValue = null;
        xtw.WriteStartElement((dataValueListBase.ValueType & ConstantTypes.EnumDataValueType.TypeMask).ToString());
        try
        {
          // When ValueToString returns false, the element is written with no V attribute. After an
          // exception the element is still closed, so the XML stays nested correctly.
          if(dataValueListBase.ValueToString(i, out textValue, DataConvert.EnumStringFormat.XML))
          {
            xtw.WriteAttributeString("V", textValue);
          }
        }
        catch(Exception e)
        {
          MessageBox.Show(e.ToString(), "!!! DataValueListXml - ToXml !!!");
        }
        xtw.WriteEndElement();
      }
      xtw.WriteEndElement();
    }

    public static void FromXml(XmlTextReader xtr, DataValueListBase dataValueListBase)
    { }

    public static void DataFrom(string directory, string fileName, XmlTextReader xtr, DataValueListBase dataValueListBase)
    {
      // The next node must be VS; otherwise nothing is read.
      xtr.Read();
      if(xtr.Name != "VS")
      {
        return;
      }

      while(xtr.Read())
      {
        // Reading stops at the first node with another name, normally the VS end tag.
        if(xtr.Name != (dataValueListBase.DataValueType & ConstantTypes.EnumDataValueType.TypeMask).ToString())
        {
          return;
        }

        string textValue = null;
        try
        {
          textValue = xtr.GetAttribute("V", string.Empty);
        }
        catch(Exception e)
        {
          MessageBox.Show(e.ToString(), "!!! DataValueListXml - FromXml !!!");
        }
        // A missing attribute leaves textValue null, and that null is passed on to
        // ValueFromStringAdd.
        dataValueListBase.ValueFromStringAdd(textValue, DataConvert.EnumStringFormat.XML);
      }
    }
  }
}
