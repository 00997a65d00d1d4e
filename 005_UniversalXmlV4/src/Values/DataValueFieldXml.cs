/*
 * Saves the values of a Bool, Byte or Int32 field in two steps. ToXml and FromXml handle the
 * ValCount attribute, and FromXml sizes the field with CreateField. DataTo and DataFrom handle the
 * ValForm attribute and, for ExtBin, a fileName.dat file in the given directory. On reading,
 * FromXml must run before DataFrom.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
    partial class DataValueFieldXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueFieldBase dataValueFieldBase)
        {
            // Written as a plain integer so FromXml can size the field before any values are read.
            xtw.WriteAttributeString(Constants.valueCount, dataValueFieldBase.ValueCount.ToString());
        }

        public static void DataTo(string directory, string fileName, XmlTextWriter xtw, DataValueFieldBase dataValueFieldBase, Constants.EnumStoreValuesType storeValuesType)
        {
            // ValForm records the chosen storage type by name so DataFrom can pick the matching
            // reader.
            xtw.WriteAttributeString(Constants.valueFormat, storeValuesType.ToString());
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
            // int.Parse throws when ValCount is missing or is not a number.
            dataValueFieldBase.CreateField(int.Parse(s));
        }

        public static void DataFrom(string directory, string fileName, XmlTextReader xtr, DataValueFieldBase dataValueFieldBase)
        {
            string s = xtr.GetAttribute(Constants.valueFormat, "");
            // Enum.Parse needs the exact name DataTo wrote; a missing ValForm makes it throw.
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

        /// <summary>
        /// The elements go one after another, in binary form, to fileName plus ".dat".
        /// </summary>
        public static void ToBin(string directory, string fileName, DataValueFieldBase dataValueFieldBase)
        {
            // File.Create replaces any existing file of that name.
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(directory, fileName + "." + Constants.fileDataExtension))))
            {
                for (int i = 0; i < dataValueFieldBase.ValueCount; i++)
                {
                    // BinaryWriter writes a bool or a byte as one byte and an Int32 as four
                    // little-endian bytes, so 3 Int32 values make a 12-byte file; a field of any
                    // other type matches no case and adds nothing.
                    switch (dataValueFieldBase)
                    {
                        case DataValueFieldBool field: bw.Write(field.Values[i]); break;
                        case DataValueFieldByte field: bw.Write(field.Values[i]); break;
                        case DataValueFieldInt32 field: bw.Write(field.Values[i]); break;
                    }
                }
            }
        }

        /// <summary>
        /// FromXml has already sized the field from ValCount; the ".dat" file fills it.
        /// </summary>
        public static void FromBin(string directory, string fileName, DataValueFieldBase dataValueFieldBase)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(Path.Combine(directory, fileName + "." + Constants.fileDataExtension))))
            {
                for (int i = 0; i < dataValueFieldBase.ValueCount; i++)
                {
                    switch (dataValueFieldBase)
                    {
                        // Each read must take the same width the writer used, or later elements
                        // shift; a file holding fewer than ValueCount elements makes the reader
                        // throw EndOfStreamException.
                        case DataValueFieldBool field: field.Values[i] = br.ReadBoolean(); break;
                        case DataValueFieldByte field: field.Values[i] = br.ReadByte(); break;
                        case DataValueFieldInt32 field: field.Values[i] = br.ReadInt32(); break;
                    }
                }
            }
        }
    }
}
