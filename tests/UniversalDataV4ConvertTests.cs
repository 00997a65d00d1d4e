using System;
using System.Collections.Generic;
using UniversalDataV4.Compare;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesGraphics;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;
using UniversalDataV4.ValuesOthers;
using Xunit;
using T = UniversalDataV4.Constants.ConstantTypes.EnumDataValueType;

namespace Tests
{
  public class UniversalDataV4ConvertTests
  {
    /// <summary>
    /// Every hex round trip below uses this format.
    /// </summary>
    const DataConvert.EnumStringFormat Hex = DataConvert.EnumStringFormat.HexData;

    // as DataValueDefaultXml does: every named field to an attribute and back into a new value
    [Fact]
    public void ValueFieldsComeBackFromHexData()
    {
      // The empty Model and ResX = 65535 check that edge values survive the round trip.
      var source = new DataValueDeviceDesc("cam") { Manuf = "ACME", Product = "X", Model = "", ResX = 65535, SizeY = 7 };
      var target = new DataValueDeviceDesc("cam");
      // Only fields listed in ValueNames are written. A field left out of that list stays at its
      // default in the target, and Compare reports it.
      foreach (string name in source.ValueNames)
      {
        string text;
        Assert.True(source.ValueToString(name, out text, Hex));
        Assert.True(target.ValueFromString(name, text, Hex));
      }

      var differences = new List<CompareResult>();
      source.Compare(target, ref differences);
      Assert.Empty(differences);
    }

    // as DataValueListITimeValuesXml does: item attributes in HexData, the item made from the list code
    [Fact]
    public void ItemsComeBackFromHexDataExactly()
    {
      var list = new DataValueItemsNumberPoint3DInt32("acc");
      // int.MinValue and a number larger than any Int32 check the extreme values. The number needs
      // 64 bits.
      var item = new ItemNumberPoint3DInt32(-1, int.MinValue, 42, 1234567890123L);
      // As in the store, the item is made from the list's type code, not from the item's own type.
      var back = ItemNumberValueBase.GetInstance(list.DataValueType);
      foreach (string name in item.ValueNames)
      {
        string text;
        item.ValueToString(name, out text, Hex);
        back.ValueFromString(name, text, Hex);
      }
      var differences = new List<CompareResult>();
      item.Compare(back, ref differences);
      Assert.Empty(differences);

      // 0.1 + 0.2 is not exactly 0.3, so only the exact bits compare equal. The negative ticks
      // check the sign.
      var time = new ItemTimeSpanPrimitiveDouble(0.1 + 0.2, TimeSpan.FromTicks(-123456789));
      var timeBack = new ItemTimeSpanPrimitiveDouble();
      foreach (string name in time.ValueNames)
      {
        string text;
        time.ValueToString(name, out text, Hex);
        timeBack.ValueFromString(name, text, Hex);
      }
      // The list is still empty from the first check, so Assert.Empty covers this comparison
      // alone.
      time.Compare(timeBack, ref differences);
      Assert.Empty(differences);
    }

    // XmlSerializer properties write XmlSmall; Version reads them back with Default
    [Fact]
    public void XmlSmallAndXmlTextRoundTrip()
    {
      var version = new DataValueVersion() { Major = 255, Minor = 0, Build = 9, Revision = 10 };
      // The copy is built only from the Xml properties, so every byte, including 255 and 0, has to
      // survive them.
      var versionBack = new DataValueVersion() { MajorXml = version.MajorXml, MinorXml = version.MinorXml, BuildXml = version.BuildXml, RevXml = version.RevXml };
      Assert.Equal(new byte[] { 255, 0, 9, 10 }, new[] { versionBack.Major, versionBack.Minor, versionBack.Build, versionBack.Revision });

      // A leap day with milliseconds. ValueXML has to keep the millisecond part.
      var dateTime = new DataValueDateTime() { Value = new DateTime(2024, 2, 29, 23, 59, 58, 123) };
      Assert.Equal(dateTime.Value, new DataValueDateTime() { ValueXML = dateTime.ValueXML }.Value);

      var flag = new ItemTimeSpanPrimitiveBool(true);
      Assert.Equal("1", flag.ValueXml);
      Assert.True(new ItemTimeSpanPrimitiveBool() { ValueXml = flag.ValueXml }.value);

      // DataValueListXml: one text per list entry in the XML format
      var list = new DataValueListDouble();
      list.ValueFromStringAdd("1", DataConvert.EnumStringFormat.XML);
      // The "R" format gives text that parses back to the same double as -0.1.
      list.ValueFromStringAdd((-0.1).ToString("R", System.Globalization.CultureInfo.InvariantCulture), DataConvert.EnumStringFormat.XML);
      var listBack = new DataValueListDouble();
      for (int i = 0; i < list.ValueCount; i++)
      {
        string text;
        Assert.True(list.ValueToString(i, out text, DataConvert.EnumStringFormat.XML));
        listBack.ValueFromStringAdd(text, DataConvert.EnumStringFormat.XML);
      }
      Assert.Equal(new[] { 1.0, -0.1 }, listBack.Values.ToArray());
    }

    // the store names the file root "DV" + code and parses the name back
    [Fact]
    public void StoredTypeCodesPrintOneNameThatParsesBack()
    {
      var values = new DataValueExtBase[]
      {
        new DataValueInfoRoot(), new DataValueInfoPatient(), new DataValueInfoVisit(), new DataValueInfoMeasure(),
        new DataValueInfoDevice(), new DataValueInfoSet(), new DataValueInfoList(), new DataValueInfoItems(),
        new DataValuePrimitiveString(), new DataValueDateTime(), new DataValueTimeSpan(), new DataValueVersion(), new DataValueDeviceDesc(),
        new DataValueFieldBool(), new DataValueFieldByte(), new DataValueFieldInt32(),
        new DataValueListSingle(), new DataValueListDouble(), new DataValueListString(),
        new DataValueImageBytes(), new DataValueGraphicsLines(),
        new DataValueItemsNumberPoint3DInt32(), new DataValueItemsNumberPrimitiveInt32(),
        new DataValueItemsDateTimePrimitiveBool(), new DataValueItemsDateTimePrimitiveByte(), new DataValueItemsDateTimePrimitiveInt32(),
        new DataValueItemsDateTimePrimitiveInt64(), new DataValueItemsDateTimePrimitiveDouble(), new DataValueItemsDateTimePrimitiveString(),
        new DataValueListDateTimeAndValuePrimitiveInt8(), new DataValueListDateTimeAndValuePrimitiveInt16(), new DataValueListDateTimeAndValuePrimitiveUInt16(),
      };
      foreach (DataValueExtBase value in values)
      {
        // The name becomes an XML element name, so it must be valid XML. A code with no single
        // member would print as a comma list of flags or as a number, and neither is a valid name.
        string name = value.DataValueType.ToString();
        Assert.Equal(name, System.Xml.XmlConvert.VerifyName(name));
        // Parsing the printed name has to give the same code back.
        Assert.Equal(value.DataValueType, (T)Enum.Parse(typeof(T), name));
      }
    }

    [Fact]
    public void MasksSplitTheCodesAsTheStoreAndViewersExpect()
    {
      // StorageMain finds the measure by this number
      Assert.Equal(151, (int)new DataValueInfoMeasure("m").DataType);

      var patient = new DataValueInfoPatient("p");
      Assert.True(patient.IsInfoItem);
      Assert.NotEqual((T)0, patient.DataValueType & T.High);
      Assert.Equal(T.InfoItemPatient, patient.DataType);
      // InfoItemPatient and HigPat must be the same value.
      Assert.Equal(T.HigPat, patient.DataType);
      Assert.Equal(DataValueInfoItem.EnumDataValueInfoItemType.DirNode, new DataValueInfoRoot().DataType);

      // the main kinds the XML store switches on
      Assert.Equal(T.Field, new DataValueFieldInt32().DataValueType & (T.Main | T.Mainh));
      Assert.Equal(T.List, new DataValueListString().DataValueType & (T.Main | T.Mainh));
      Assert.Equal(T.Graphics, new DataValueGraphicsLines().DataValueType & (T.Main | T.Mainh));
      // Masking the code with Main | Mainh leaves only the main kind.
      Assert.Equal(T.ItemsNumberUni, T.ItmsUni & (T.Main | T.Mainh));
      Assert.Equal(T.GraphicsLines, new DataValueGraphicsLines().DataValueType & T.HelpMask);
      Assert.Equal((T)0, new DataValueDateTime().DataValueType & T.High);

      var series = new DataValueItemsNumberPoint3DInt32("acc");
      Assert.Equal(T.TimeSchedulerEx, series.DataValueType & (T.Main | T.Mainh));
      Assert.Equal(T.NumberValuePoint3D, series.DataType);
      // Comparing the printed text pins the short member name the viewers show.
      Assert.Equal("I32", (series.ValueType & T.HelpMask).ToString());
      Assert.Equal("Dbl", (new DataValueListDouble().ValueType & T.TypeMask).ToString());

      // a DateTime list keeps its own container code, not the TimeSpan one
      Assert.Equal(T.ItmsDtmPrm, new DataValueItemsDateTimePrimitiveInt32().DataType);
      // The value type stays I32 while the container code is the DateTime one.
      Assert.Equal(T.I32, new DataValueItemsDateTimePrimitiveInt32().ValueType);
    }
  }
}
