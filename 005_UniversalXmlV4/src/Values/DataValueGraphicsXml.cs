/*
 * Writes and reads the point list of a lines graphic as XML. Both methods first mask DataValueType
 * with HelpMask and act only when the result is GraphicsLines; for other types they write or read
 * nothing. ToXml emits a Points element with one empty Point element per point carrying X and Y.
 * FromXml rebuilds the list by adding each point in document order.
 */
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.ValuesGraphics;

namespace UniversalXmlV4.Values
{
    class DataValueGraphicsXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueGraphicsBase dataValueGraphicsBase)
        {
            UniversalDataV4.Constants.ConstantTypes.EnumDataValueType dataType = dataValueGraphicsBase.DataValueType & UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.HelpMask;
            if (dataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.GraphicsLines)
            {
                DataValueGraphicsLines dataValueGraphicsLines = (DataValueGraphicsLines)dataValueGraphicsBase;
                xtw.WriteStartElement("Points");
                foreach (DataValueGraphicsHelpPoint hp in dataValueGraphicsLines.All)
                {
                    xtw.WriteStartElement("Point");
                    // X and Y use float.ToString with the current culture, which float.Parse in
                    // FromXml also uses, so both must run under cultures with the same decimal
                    // separator.
                    xtw.WriteAttributeString("X", hp.x.ToString());
                    xtw.WriteAttributeString("Y", hp.y.ToString());
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();
            }
        }

        public static void FromXml(XmlTextReader xtr, DataValueGraphicsBase dataValueGraphicsBase)
        {
            UniversalDataV4.Constants.ConstantTypes.EnumDataValueType dataType = dataValueGraphicsBase.DataValueType & UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.HelpMask;
            if (dataType == UniversalDataV4.Constants.ConstantTypes.EnumDataValueType.GraphicsLines)
            {
                DataValueGraphicsLines dataValueGraphicsLines = (DataValueGraphicsLines)dataValueGraphicsBase;
                // Reads up to the closing Points tag, collecting every Point element found; Point
                // elements are empty, so the first end tag is that of Points.
                while (xtr.Read() && xtr.NodeType != XmlNodeType.EndElement)
                {
                    // Nodes other than Point, such as the Points start tag, are passed over.
                    if (xtr.Name == "Point")
                    {
                        DataValueGraphicsHelpPoint hp = new DataValueGraphicsHelpPoint();
                        // Walks all attributes of the Point; unknown names are ignored, and a
                        // missing X or Y keeps the value the new point starts with.
                        while (xtr.MoveToNextAttribute())
                        {
                            switch (xtr.Name)
                            {
                                case "X":
                                    hp.x = float.Parse(xtr.Value);
                                    break;
                                case "Y":
                                    hp.y = float.Parse(xtr.Value);
                                    break;
                                default:
                                    break;
                            }
                        } // inner while
                        dataValueGraphicsLines.Add(hp);
                    }

                } // while
            }
        }

    }
}
