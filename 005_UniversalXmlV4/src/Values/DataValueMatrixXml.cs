/*
 * Stores a two-dimensional matrix of doubles. The size goes as attributes on the value's XML
 * element, and the values go to a separate file beside it, named fileName plus
 * Constants.fileDataExtension. The ValForm attribute selects binary or text for that file. FromXml
 * must run before DataFrom, because the loaders fill the matrix only up to its current SizeX and
 * SizeY. IntBase64 and IntHex record their ValForm but write and read no values.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalXmlV4.Values
{
  using Constants = UniversalXmlV4.Constants;

  internal partial class DataValueMatrixXml
  {
    private const char valueSeparator = ';';

    public static void ToXml(XmlTextWriter xtw, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      // "Sy" holds SizeX and "Sx" holds SizeY, and FromXml maps them back the same way, so the
      // pair round-trips.
      xtw.WriteAttributeString("Sy", dataValueMatrix2DBase.SizeX.ToString());
      xtw.WriteAttributeString("Sx", dataValueMatrix2DBase.SizeY.ToString());
    }

    public static void DataTo(string directory, string fileName, XmlTextWriter xtw, DataValueMatrix2DBase dataValueMatrix2DBase, Constants.EnumStoreValuesType storeValuesType)
    {
      // ValForm is written as the enum member name for DataFrom to parse back.
      xtw.WriteAttributeString("ValForm", storeValuesType.ToString());
      switch(storeValuesType)
      {
      case Constants.EnumStoreValuesType.ExtBin:
        ToBin(directory, fileName, dataValueMatrix2DBase);
        break;
      case Constants.EnumStoreValuesType.ExtTxt:
        ToText(directory, fileName, dataValueMatrix2DBase);
        break;
      case Constants.EnumStoreValuesType.IntBase64:
        break;
      case Constants.EnumStoreValuesType.IntHex:
        break;
      }
    }

    public static void FromXml(XmlTextReader xtr, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      string textValue = xtr.GetAttribute("Sy", "");
      // A missing or blank attribute keeps the matrix's current size; a value above 65535 or one
      // that is not a number throws.
      if(textValue != null && !string.IsNullOrWhiteSpace(textValue))
      {
        dataValueMatrix2DBase.SizeX = ushort.Parse(textValue);
      }

      textValue = xtr.GetAttribute("Sx", "");
      if(textValue != null && !string.IsNullOrWhiteSpace(textValue))
      {
        dataValueMatrix2DBase.SizeY = ushort.Parse(textValue);
      }
    }

    public static void DataFrom(string directory, string fileName, XmlTextReader xtr, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      string valForm = xtr.GetAttribute("ValForm", string.Empty);
      // Enum.Parse throws when ValForm is missing or is not a member name.
      switch((Constants.EnumStoreValuesType)Enum.Parse(typeof(Constants.EnumStoreValuesType), valForm))
      {
      case Constants.EnumStoreValuesType.ExtBin:
        FromBin(directory, fileName, dataValueMatrix2DBase);
        break;
      case Constants.EnumStoreValuesType.ExtTxt:
        FromText(directory, fileName, dataValueMatrix2DBase);
        break;
      case Constants.EnumStoreValuesType.IntBase64:
        break;
      case Constants.EnumStoreValuesType.IntHex:
        break;
      }
    }

    /// <summary>
    /// The values go as doubles, [0, 0], [0, 1] ... y running first, to fileName plus ".dat".
    /// </summary>
    public static void ToBin(string directory, string fileName, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      using(BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(directory, fileName + "." + Constants.fileDataExtension))))
      {
        foreach(double value in dataValueMatrix2DBase.Values)
        {
          bw.Write(value);
        }
      }
    }

    /// <summary>
    /// FromXml has already sized the matrix from "Sy" and "Sx"; the ".dat" file fills it.
    /// </summary>
    public static void FromBin(string directory, string fileName, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      // The nested loops read in the same order that ToBin's foreach wrote, x outer and y inner. A
      // 2 by 3 matrix reads 6 doubles, 48 bytes, and a shorter file throws EndOfStreamException.
      using(BinaryReader br = new BinaryReader(File.OpenRead(Path.Combine(directory, fileName + "." + Constants.fileDataExtension))))
      {
        for(int x = 0; x < dataValueMatrix2DBase.SizeX; x++)
        {
          for(int y = 0; y < dataValueMatrix2DBase.SizeY; y++)
          {
            dataValueMatrix2DBase.Values[x, y] = br.ReadDouble();
          }
        }
      }
    }

    /// <summary>
    /// One line per x, its y values split by ';', with '.' as the decimal point.
    /// </summary>
    public static void ToText(string directory, string fileName, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      StringBuilder sb = new StringBuilder();
      for(int x = 0; x < dataValueMatrix2DBase.SizeX; x++)
      {
        for(int y = 0; y < dataValueMatrix2DBase.SizeY; y++)
        {
          if(y != 0)
          {
            sb.Append(valueSeparator);
          }
          // The "R" format gives text that double.Parse turns back into the same value in
          // FromText.
          sb.Append(dataValueMatrix2DBase.Values[x, y].ToString("R", Constants.cultureInfoDefault));
        }
        sb.AppendLine();
      }
      // WriteAllText replaces any existing file of this name.
      File.WriteAllText(Path.Combine(directory, fileName + "." + Constants.fileDataExtension), sb.ToString());
    }

    public static void FromText(string directory, string fileName, DataValueMatrix2DBase dataValueMatrix2DBase)
    {
      string[] lines = File.ReadAllLines(Path.Combine(directory, fileName + "." + Constants.fileDataExtension));
      for(int x = 0; x < dataValueMatrix2DBase.SizeX; x++)
      {
        // Line x gives row x; for example "1.5;2;3" splits into three values. Fewer lines than
        // SizeX, or fewer values than SizeY, throws IndexOutOfRangeException.
        string[] texts = lines[x].Split(valueSeparator);
        for(int y = 0; y < dataValueMatrix2DBase.SizeY; y++)
        {
          // Parsing uses the same culture as ToText, so the decimal point is read the way it was
          // written.
          dataValueMatrix2DBase.Values[x, y] = double.Parse(texts[y], Constants.cultureInfoDefault);
        }
      }
    }
  }
}
