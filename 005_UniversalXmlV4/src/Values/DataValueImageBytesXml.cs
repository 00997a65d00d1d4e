/*
 * Stores raw image bytes outside the XML: ToXml and FromXml do nothing. DataTo writes the byte
 * array unchanged to fileName.dat in the given directory, and DataFrom reads the whole file back
 * into Value.
 */
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.ValuesGraphics;

namespace UniversalXmlV4.Values
{
    class DataValueImageBytesXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueImageBytes dataValueImageBytes)
        {
        }

        public static void DataTo(string directory, string fileName, XmlTextWriter xtw, DataValueImageBytes dataValueImageBytes, Constants.EnumStoreValuesType storeValuesType)
        {
            string fn = Path.Combine(directory, fileName + "." + Constants.fileDataExtension);
            // WriteAllBytes replaces any earlier file; both methods build the same path from
            // directory and fileName.
            File.WriteAllBytes(fn, dataValueImageBytes.Value);
        }

        public static void FromXml(XmlTextReader xtr, DataValueImageBytes dataValueImageBytes)
        {
        }

        public static void DataFrom(string directory, string fileName, XmlTextReader xtr, DataValueImageBytes dataValueImageBytes)
        {
            string fn = Path.Combine(directory, fileName + "." + Constants.fileDataExtension);
            dataValueImageBytes.Value = File.ReadAllBytes(fn);
        }

    }
}
