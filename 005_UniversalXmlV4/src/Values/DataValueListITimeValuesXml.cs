/*
 * Writes a list of items as a VS element with one child per item, and reads such a list back. The
 * item kind comes from DataType, which is one of PrimitiveFull, Point3DFull, NameValueFull,
 * NumberValuePrimitive and NumberValuePoint3D. For every kind, each of the item's ValueNames
 * becomes one attribute in HexData text form, and the child element is named after the type masked
 * with HelpMask. ToXml catches, shows and swallows errors for each item, while FromXml shows them
 * and rethrows.
 */
using System;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesItems;

namespace UniversalXmlV4.Values
{
    public class DataValueListITimeValuesXml
    {
        public static void ToXml(XmlTextWriter xtw, DataValueItemsAnyValueBase dataValueItemsAnyValueBase)
        {
            ItemAnyValueBase item = null;
            // VS wraps all items so FromXml can tell where the list starts and ends.
            xtw.WriteStartElement(Constants.values);
            // ValueToBase hands back item i as the shared base type; the DataType checks below
            // decide which subtype it is cast to.
            for (int i = 0; i < dataValueItemsAnyValueBase.ValueCount; i++)
            {
                dataValueItemsAnyValueBase.ValueToBase(i, out item);

                // Each DataType is tested on its own; a DataType outside the five handled ones
                // writes no child for that item, so fewer items can be read back.
                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.PrimitiveFull)
                {
                    ItemTimeSpanValueBase itsi = (ItemTimeSpanValueBase)item;
                    string s = null;
                    // The element name comes from ValueType masked with HelpMask, so every item of
                    // one list gets the same name.
                    xtw.WriteStartElement((dataValueItemsAnyValueBase.ValueType & ConstantTypes.EnumDataValueType.HelpMask).ToString());
                    try
                    {
                        foreach (string n in itsi.ValueNames)
                        {
                            // A name whose conversion returns false is left out, and on reading
                            // that value keeps its starting value.
                            if (itsi.ValueToString(n, out s, DataConvert.EnumStringFormat.HexData))
                            {
                                xtw.WriteAttributeString(n, s);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        // The error is only shown; the element is still closed below, which keeps
                        // the document well formed, possibly with only part of the attributes.
                        MessageBox.Show(ex.ToString(), "!!! DataValueListITimeValuesXml (Primitive) - ToXml !!!");
                    }
                    xtw.WriteEndElement();
                } // primitive

                // Point3DFull differs from PrimitiveFull only by the cast; the attributes come
                // from the point item's own ValueNames.
                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.Point3DFull)
                {
                    ItemTimeSpanPoint3DBase itsi = (ItemTimeSpanPoint3DBase)item;
                    string s = null;
                    xtw.WriteStartElement((dataValueItemsAnyValueBase.ValueType & ConstantTypes.EnumDataValueType.HelpMask).ToString());
                    try
                    {
                        foreach (string n in itsi.ValueNames)
                        {
                            if (itsi.ValueToString(n, out s, DataConvert.EnumStringFormat.HexData))
                            {
                                xtw.WriteAttributeString(n, s);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueListITimeValuesXml (Point3D) - ToXml !!!");
                    }
                    xtw.WriteEndElement();
                } // point3d


                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.NameValueFull)
                {
                    ItemNameValueBase itnv = (ItemNameValueBase)item;
                    string s = null;
                    xtw.WriteStartElement((dataValueItemsAnyValueBase.ValueType & ConstantTypes.EnumDataValueType.HelpMask).ToString());
                    try
                    {
                        foreach (string n in itnv.ValueNames)
                        {
                            if (itnv.ValueToString(n, out s, DataConvert.EnumStringFormat.HexData))
                            {
                                xtw.WriteAttributeString(n, s);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueListNameValuesXml - ToXml !!!");
                    }
                    xtw.WriteEndElement();
                }

                // Both number-value kinds share one writer: the same cast and attribute loop serve
                // primitive and point items.
                switch (dataValueItemsAnyValueBase.DataType)
                {
                    case ConstantTypes.EnumDataValueType.NumberValuePrimitive:
                    case ConstantTypes.EnumDataValueType.NumberValuePoint3D:
                        ItemNumberValueBase item_iv = (ItemNumberValueBase)item;
                        xtw.WriteStartElement((dataValueItemsAnyValueBase.ValueType & ConstantTypes.EnumDataValueType.HelpMask).ToString());
                        string s = null;
                        try
                        {
                            foreach (string n in item_iv.ValueNames)
                            {
                                if (item_iv.ValueToString(n, out s, DataConvert.EnumStringFormat.HexData))
                                {
                                    xtw.WriteAttributeString(n, s);
                                }
                            } // foreach
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), "!!! DataValueItemsNumberValuesXml - ToXml !!!");
                        }
                        xtw.WriteEndElement();
                        break;


                } // outer switch
            }// block
            // Closes VS; FromXml stops at this end tag because its name differs from the item
            // element name.
            xtw.WriteEndElement();
        }

        public static void FromXml(XmlTextReader xtr, DataValueItemsAnyValueBase dataValueItemsAnyValueBase)
        {
            // The first Read must land on the VS start tag; any other node ends the method with
            // nothing added.
            xtr.Read();
            if (xtr.Name != Constants.values) return;
            while (xtr.Read())
            {
                // Items are accepted only while the element name equals DataValueType masked with
                // HelpMask; ToXml names them from ValueType, so both must give the same text for
                // items to load. The VS end tag fails this test and ends the loop.
                if (xtr.Name != (dataValueItemsAnyValueBase.DataValueType & ConstantTypes.EnumDataValueType.HelpMask).ToString())
                {
                    return;
                }

                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.PrimitiveFull)
                {
                    // GetInstance builds an empty item of the stored type, which is then filled
                    // attribute by attribute.
                    ItemTimeSpanValueBase itsi = ItemTimeSpanValueBase.GetInstance(dataValueItemsAnyValueBase.DataValueType);
                    string s = null;
                    try
                    {
                        foreach (string n in itsi.ValueNames)
                        {
                            s = xtr.GetAttribute(n, string.Empty);
                            // Missing or blank attributes are skipped, so the item keeps the value
                            // GetInstance gave it.
                            if (s != null && !string.IsNullOrWhiteSpace(s))
                            {
                                itsi.ValueFromString(n, s, DataConvert.EnumStringFormat.HexData);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueListITimeValuesXml - FromXml !!!");
                        throw;
                    }
                    // A failed parse is passed on after the message, so no partly read item is added.
                    dataValueItemsAnyValueBase.AddValue(itsi);
                } // primitive

                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.Point3DFull)
                {
                    // The point kind uses the same factory as the primitive kind and casts its
                    // result to the point subtype, so GetInstance must return that subtype for
                    // point types.
                    ItemTimeSpanPoint3DBase itsi = (ItemTimeSpanPoint3DBase)ItemTimeSpanValueBase.GetInstance(dataValueItemsAnyValueBase.DataValueType);
                    string s = null;
                    try
                    {
                        foreach (string n in itsi.ValueNames)
                        {
                            s = xtr.GetAttribute(n, string.Empty);
                            if (s != null && !string.IsNullOrWhiteSpace(s))
                            {
                                itsi.ValueFromString(n, s, DataConvert.EnumStringFormat.HexData);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueListITimeValuesXml - FromXml !!!");
                        throw;
                    }
                    dataValueItemsAnyValueBase.AddValue(itsi);
                } // point3d


                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.NameValueFull)
                {
                    // Name-value items come from their own factory but are filled the same way.
                    ItemNameValueBase itnv = ItemNameValueBase.GetInstance(dataValueItemsAnyValueBase.DataValueType);
                    string s = null;
                    try
                    {
                        foreach (string n in itnv.ValueNames)
                        {
                            s = xtr.GetAttribute(n, string.Empty);
                            if (s != null && !string.IsNullOrWhiteSpace(s))
                            {
                                itnv.ValueFromString(n, s, DataConvert.EnumStringFormat.HexData);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueListITimeValuesXml - FromXml !!!");
                        throw;
                    }
                    dataValueItemsAnyValueBase.AddValue(itnv);
                }

                // The two number-value kinds are read in separate blocks with identical steps;
                // only the error text differs.
                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.NumberValuePrimitive)
                {
                    ItemNumberValueBase iv = ItemNumberValueBase.GetInstance(dataValueItemsAnyValueBase.DataValueType);
                    string s = null;
                    try
                    {
                        foreach (string n in iv.ValueNames)
                        {
                            s = xtr.GetAttribute(n, string.Empty);
                            if (s != null && !string.IsNullOrWhiteSpace(s))
                            {
                                iv.ValueFromString(n, s, DataConvert.EnumStringFormat.HexData);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueItemNumberValues Primitive - FromXml !!!");
                        throw;
                    }
                    // Each item is added in document order, so the list keeps the order in which
                    // ToXml wrote it.
                    dataValueItemsAnyValueBase.AddValue(iv);
                }

                // Uses the same number-value factory as the primitive block; which concrete item
                // it returns depends on DataValueType.
                if (dataValueItemsAnyValueBase.DataType == ConstantTypes.EnumDataValueType.NumberValuePoint3D)
                {
                    ItemNumberValueBase iv = ItemNumberValueBase.GetInstance(dataValueItemsAnyValueBase.DataValueType);
                    string s = null;
                    try
                    {
                        foreach (string n in iv.ValueNames)
                        {
                            s = xtr.GetAttribute(n, string.Empty);
                            if (s != null && !string.IsNullOrWhiteSpace(s))
                            {
                                iv.ValueFromString(n, s, DataConvert.EnumStringFormat.HexData);
                            }
                        } // foreach
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "!!! DataValueItemNumberValues Point3D - FromXml !!!");
                        throw;
                    }
                    dataValueItemsAnyValueBase.AddValue(iv);
                }

            }// while
        }
    }
}
