/*
 * Stores each named value of a DataValueExtBase as one attribute of the current element, converted
 * to and from text in the HexData string format.
 */
using System;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
    class DataValueDefaultXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueExtBase dataValueExtBase)
        {
            string s = null;
            try
            {
                foreach (string n in dataValueExtBase.ValueNames)
                {
                    // A name whose conversion returns false gets no attribute.
                    if (dataValueExtBase.ValueToString(n, out s, DataConvert.EnumStringFormat.HexData))
                    {
                        xtw.WriteAttributeString(n, s);
                    }
                } // foreach
            }
            catch (Exception ex)
            {
                // Errors are shown and not passed on, so the element keeps whatever attributes
                // were written before the failure.
                MessageBox.Show(ex.ToString(), "!!! DataValueDefaultXml - ToXml !!!");
            }
        }

        public static void FromXml(XmlTextReader xtr, DataValueExtBase dataValueExtBase)
        {
            string s = null;
            try
            {
                foreach (string n in dataValueExtBase.ValueNames)
                {
                    s = xtr.GetAttribute(n, string.Empty);
                    // Missing or blank attributes are skipped, leaving that value as it was.
                    if (s != null && !string.IsNullOrWhiteSpace(s))
                    {
                        dataValueExtBase.ValueFromString(n, s, DataConvert.EnumStringFormat.HexData);
                    }
                } // foreach
            }
            catch (Exception ex)
            {
                // Unlike ToXml, reading errors are shown and then rethrown to the caller.
                MessageBox.Show(ex.ToString(), "!!! DataValueDefaultXml - FromXml !!!");
                throw;
            }
        }
    }
}
