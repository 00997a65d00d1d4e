/*
 * Writes a list of number-indexed items with int or double values as XML and reads it back. ToXml
 * puts six describing attributes on the element the caller has opened, then writes an Items
 * element with one child per item. Each child holds the item's number in N and its values as a
 * comma-separated list in V. FromXml must be called with the reader on that same element: it
 * restores the six settings, builds each item through DataValueUni.GetInstanceItemUni and fills
 * its Values array. Doubles are formatted and parsed with Constants.cultureInfoDefault, so the
 * decimal separator is '.'.
 */
using UniversalDataV4.Constants;
using UniversalXmlV4;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows;

namespace UniversalDataV4.ValuesItemsUni
{
    public class DataValuesNumberUniXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueItemsUniBase dataValueItemsUniBase)
        {
            xtw.WriteAttributeString("ItemsClassName", dataValueItemsUniBase.ItemsClassName);
            xtw.WriteAttributeString("ItemClassName", dataValueItemsUniBase.ItemClassName);
            xtw.WriteAttributeString("ItemClassIndex", dataValueItemsUniBase.ItemClassIndex.ToString());
            xtw.WriteAttributeString("ItemValueType", dataValueItemsUniBase.ItemValueType.ToString());
            xtw.WriteAttributeString("ItemValueCount", dataValueItemsUniBase.ItemValueCount.ToString());
            xtw.WriteAttributeString("ItemValueDest", dataValueItemsUniBase.ItemValueDest.ToString());
            StringBuilder sb = new StringBuilder();
            // The child element name is built from parts: Itm, then Num for Number indexing, then
            // I32 or Dbl, so a Number index with Double values gives ItmNumDbl; FromXml checks
            // only the Itm prefix.
            sb.Append("Itm");
            switch (dataValueItemsUniBase.ItemClassIndex)
            {
                case Constants.Constants.EnumIndexType.Number:
                    sb.Append("Num");
                    break;
                default:
                    break;
            }
            switch (dataValueItemsUniBase.ItemValueType)
            {
                case Constants.Constants.EnumValueType.Int:
                    sb.Append("I32");
                    break;
                case Constants.Constants.EnumValueType.Double:
                    sb.Append("Dbl");
                    break;
                default:
                    break;
            }
            xtw.WriteStartElement("Items");
            ItemUniBase[] itemArray = dataValueItemsUniBase.ValuesBase;
            Object values = null;
            // Fixed-point with ItemValueDest digits: with ItemValueDest 3, the value 1.5 is
            // written as 1.500.
            string dbl_format = $"F{dataValueItemsUniBase.ItemValueDest}";
            StringBuilder sbV = new StringBuilder();
            foreach (ItemUniBase it in itemArray)
            {
                values = it.Values;
                sbV.Clear();
                xtw.WriteStartElement(sb.ToString());
                switch (dataValueItemsUniBase.ItemClassIndex)
                {
                    case Constants.Constants.EnumIndexType.Number:
                        xtw.WriteAttributeString("N", ((ItemNumberUniBase)it).Number.ToString());
                        break;
                    default:
                        break;
                }

                switch (dataValueItemsUniBase.ItemValueType)
                {
                    case Constants.Constants.EnumValueType.Int:
                        foreach (int d in (int[])values)
                        {
                            sbV.Append(d.ToString()).Append(",");
                        }
                        break;
                    case Constants.Constants.EnumValueType.Double:
                        foreach (double d in (double[])values)
                        {
                            sbV.Append(d.ToString(dbl_format, UniversalXmlV4.Constants.cultureInfoDefault)).Append(",");
                        }
                        break;
                    default:
                        break;
                }
                // Removes the comma left after the last value, so {1, 2, 3} gives "1,2,3"; an
                // empty Values array leaves V empty.
                if (sbV.Length > 1)
                {
                    sbV.Length--;
                }
                xtw.WriteAttributeString("V", sbV.ToString());
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();
        }

        public static void FromXml(XmlTextReader xtr, DataValueItemsUniBase dataValueItemsUniBase)
        {
            // The reader must be on the element that ToXml gave these attributes; the enum values
            // are parsed from the names ToString wrote.
            dataValueItemsUniBase.ItemsClassName = xtr.GetAttribute("ItemsClassName", "");
            dataValueItemsUniBase.ItemClassName = xtr.GetAttribute("ItemClassName", "");
            dataValueItemsUniBase.ItemClassIndex = (Constants.Constants.EnumIndexType)Enum.Parse(typeof(Constants.Constants.EnumIndexType), xtr.GetAttribute("ItemClassIndex", ""));
            dataValueItemsUniBase.ItemValueType = (Constants.Constants.EnumValueType)Enum.Parse(typeof(Constants.Constants.EnumValueType), xtr.GetAttribute("ItemValueType", ""));
            // These two use int.Parse with no provider and throw if the attribute is missing.
            dataValueItemsUniBase.ItemValueCount = int.Parse(xtr.GetAttribute("ItemValueCount"));
            dataValueItemsUniBase.ItemValueDest = int.Parse(xtr.GetAttribute("ItemValueDest"));
            // Moves to the next node, which must be the Items start tag; any other node ends the
            // method with no items read.
            xtr.Read();
            if (xtr.Name != "Items") return;
            while (xtr.Read())
            {
                // Each Itm element has no content, so every Read lands on the next item; the Items
                // end tag does not start with Itm and ends the loop.
                if (!xtr.Name.StartsWith("Itm"))
                {
                    return;
                }
                ItemUniBase item = null;
                // Item classes whose name contains Default are made with ItemValueCount value
                // slots, others with zero.
                if (dataValueItemsUniBase.ItemsClassName.Contains("Default"))
                {
                    item = DataValueUni.GetInstanceItemUni(dataValueItemsUniBase.ItemClassName, 
                        String.Empty, dataValueItemsUniBase.ItemValueCount);
                }
                else
                {
                    item = DataValueUni.GetInstanceItemUni(dataValueItemsUniBase.ItemClassName,
                        String.Empty, 0);
                }

                // N is read only for Number indexing, mirroring ToXml.
                switch (dataValueItemsUniBase.ItemClassIndex)
                {
                    case Constants.Constants.EnumIndexType.Number:
                        string n = xtr.GetAttribute("N", String.Empty);
                        ((ItemNumberUniBase)item).Number = int.Parse(n);
                        break;
                    default:
                        break;
                }

                string v = xtr.GetAttribute("V", String.Empty);
                // An empty V attribute gives no values; more values than the Values array holds
                // overflow its bounds.
                string[] sv = v.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Values go in order into the array the item already holds; doubles are parsed
                // with the same culture used for writing.
                switch (dataValueItemsUniBase.ItemValueType)
                {
                    case Constants.Constants.EnumValueType.Int:
                        for (int i = 0; i < sv.Length; i++)
                        {
                            ((int[])item.Values)[i] = int.Parse(sv[i]);
                        }
                        break;
                    case Constants.Constants.EnumValueType.Double:
                        for (int i = 0; i < sv.Length; i++)
                        {
                            ((double[])item.Values)[i] = double.Parse(sv[i], UniversalXmlV4.Constants.cultureInfoDefault);
                        }
                        break;
                    default:
                        break;
                } // switch
                // The item is added only after its number and values are set.
                dataValueItemsUniBase.AddValueUni(item);

            } // while
        } // fromxml
    } //main
} // namespace
