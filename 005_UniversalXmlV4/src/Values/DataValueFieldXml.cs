using System;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
    partial class DataValueFieldXml
    {
        /// <summary>
        /// Only the count is kept in the XML; the field values themselves go through DataTo.
        /// </summary>
        public static void ToXml(XmlTextWriter xtw, DataValueFieldBase dataValueFieldBase)
        {
            xtw.WriteAttributeString(Constants.valueCount, dataValueFieldBase.ValueCount.ToString());
        }

        public static void DataTo(string directory, string fileName, XmlTextWriter xtw, DataValueFieldBase dataValueFieldBase, Constants.EnumStoreValuesType storeValuesType)
        {
            xtw.WriteAttributeString(Constants.valueFormat, storeValuesType.ToString());
            // Only ExtBin writes data; the other formats record the format name and write nothing.
            switch (storeValuesType)
            {
                case Constants.EnumStoreValuesType.ExtBin:
                    ToBin(directory, fileName, dataValueFieldBase);
                    break;
                case Constants.EnumStoreValuesType.IntBase64:
                    break;
                case Constants.EnumStoreValuesType.IntHex:
                    break;
                default:
                    break;
            }

        }

        public static void FromXml(XmlTextReader xtr, DataValueFieldBase dataValueFieldBase)
        {
            string s = xtr.GetAttribute(Constants.valueCount, "");
            // CreateField must run before DataFrom fills the field, so FromXml is to be called
            // first.
            dataValueFieldBase.CreateField(int.Parse(s));
        }

        public static void DataFrom(string directory, string fileName, XmlTextReader xtr, DataValueFieldBase dataValueFieldBase)
        {
            string s = xtr.GetAttribute(Constants.valueFormat, "");
            // Enum.Parse throws if the ValForm attribute is missing or not a known name.
            Constants.EnumStoreValuesType storeValuesType = (Constants.EnumStoreValuesType)Enum.Parse(typeof(Constants.EnumStoreValuesType), s);
            switch (storeValuesType)
            {
                case Constants.EnumStoreValuesType.ExtBin:
                    FromBin(directory, fileName, dataValueFieldBase);
                    break;
                case Constants.EnumStoreValuesType.IntBase64:
                    break;
                case Constants.EnumStoreValuesType.IntHex:
                    break;
                default:
                    break;
            }
        }
    }
}
