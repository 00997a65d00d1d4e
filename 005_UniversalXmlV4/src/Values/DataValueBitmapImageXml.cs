/*
 * Stores a bitmap image outside the XML: ToXml and FromXml write and read nothing. DataTo converts
 * the image to bytes with DataConvert and saves them as fileName.dat in the given directory, and
 * DataFrom loads that file and converts it back.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.ValuesItems;
using UniversalDataV4.ValuesGraphics;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
    class DataValueBitmapImageXml
    {

        public static void ToXml(XmlTextWriter xtw, DataValueBitmapImage dataValueBitmapImage)
        {
        }

        public static void DataTo(string directory, string fileName, XmlTextWriter xtw, DataValueBitmapImage dataValueBitmapImage, Constants.EnumStoreValuesType storeValuesType)
        {
            string fn = Path.Combine(directory, fileName + "." + Constants.fileDataExtension);
            // WriteAllBytes replaces any file already at that path.
            File.WriteAllBytes(fn, DataConvert.BitmapImageToBytes(dataValueBitmapImage.Value));
        }

        public static void FromXml(XmlTextReader xtr, DataValueBitmapImage dataValueBitmapImage)
        {
        }

        public static void DataFrom(string directory, string fileName, XmlTextReader xtr, DataValueBitmapImage dataValueBitmapImage)
        {
            // Built the same way as in DataTo, so both must get the same directory and fileName.
            string fn = Path.Combine(directory, fileName + "." + Constants.fileDataExtension);
            dataValueBitmapImage.Value = DataConvert.BytesToBitmapImage(File.ReadAllBytes(fn));
        }

    }
}
