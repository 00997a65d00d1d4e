/*
 * Writes the common Name, Time, DscId and Valid attributes of a value and reads them back. Each is
 * written only when set, and on reading a missing or blank attribute leaves the property
 * unchanged.
 */
using System;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
    class DataValueBaseXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueExtBase dataValueBase)
        {
            if (!string.IsNullOrWhiteSpace(dataValueBase.Name))
                xtw.WriteAttributeString(Constants.name, dataValueBase.Name);
            if (dataValueBase.DateTimeXMLSpecified)
                xtw.WriteAttributeString(Constants.dateTime, dataValueBase.DateTime.ToString(Constants.dateTimeFormat));
            if (!string.IsNullOrWhiteSpace(dataValueBase.DescIdent))
                xtw.WriteAttributeString(Constants.descIdent, dataValueBase.DescIdent);
            if (dataValueBase.ValidSpecified)
                xtw.WriteAttributeString(Constants.valid, dataValueBase.Valid.ToString().ToLower());
        }

        public static void FromXml(XmlTextReader xtr, DataValueExtBase dataValueBase)
        {
            string s = xtr.GetAttribute(Constants.name, "");
            if (s != null && !string.IsNullOrWhiteSpace(s))
                dataValueBase.Name = s;
            s = xtr.GetAttribute(Constants.dateTime, "");
            if (s != null && !string.IsNullOrWhiteSpace(s))
                dataValueBase.DateTime = DateTime.ParseExact(s, Constants.dateTimeFormat, null);
            s = xtr.GetAttribute(Constants.descIdent, "");
            if (s != null && !string.IsNullOrWhiteSpace(s))
                dataValueBase.DescIdent = s;
            s = xtr.GetAttribute(Constants.valid, "");
            if (s != null && !string.IsNullOrWhiteSpace(s))
                dataValueBase.Valid = bool.Parse(s);
        }
    }
}
