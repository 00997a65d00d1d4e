using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace UniversalDataV4.Convert
{
  /// <summary>
  /// Converts typed fields to text and back. Text is culture independent; HexData writes numbers,
  /// times and the bits of floating values in hex, so they come back exactly.
  /// </summary>
  public static class DataConvert
  {
    public enum EnumStringFormat
    {
      Default,
      XmlSmall,
      XML,
      HexData,
      Info,
      TimeString,
      ToGui,
    }

    /// <summary>
    /// Full gives "name=value" pairs, Values the values alone, ToGui one "name: value" line each.
    /// </summary>
    public enum EnumOutType
    {
      Full,
      Values,
      ToGui,
    }

    // the time pattern of the XML store, the comments and the relations
    const string dateTimeFormat = "yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff";
    const string dateTimeGuiFormat = "dd'.'MM'.'yyyy HH':'mm':'ss";
    static readonly CultureInfo culture = CultureInfo.InvariantCulture;

    #region ConverInfo[]
    public static string[] GetValueNames(ConverInfo[] converInfos)
    {
      if (converInfos == null)
      {
        return null;
      }
      return converInfos.Select(converInfo => converInfo.nameValue).ToArray();
    }

    /// <summary>
    /// Without a name the first Value field is meant, the main value of the object.
    /// </summary>
    static ConverInfo Find(ConverInfo[] converInfos, string nameValue)
    {
      if (converInfos == null)
      {
        return null;
      }
      if (nameValue == null)
      {
        return converInfos.FirstOrDefault(converInfo => converInfo.dataType == ConverInfo.EnumValueType.Value);
      }
      return converInfos.FirstOrDefault(converInfo => converInfo.nameValue == nameValue);
    }

    public static bool GetValueStr(ConverInfo[] converInfos, string nameValue, out string valueStr, EnumStringFormat stringFormat)
    {
      ConverInfo converInfo = Find(converInfos, nameValue);
      if (converInfo == null)
      {
        valueStr = null;
        return false;
      }
      valueStr = ValueToString(converInfo.delegateGetValue(), stringFormat);
      return true;
    }

    /// <summary>
    /// Text that does not parse into the field's type throws, and the field keeps its value.
    /// </summary>
    public static bool SetValueStr(ConverInfo[] converInfos, string nameValue, string valueStr, EnumStringFormat stringFormat)
    {
      ConverInfo converInfo = Find(converInfos, nameValue);
      if (converInfo == null)
      {
        return false;
      }
      converInfo.delegateSetValue(ValueFromString(valueStr, converInfo.type, stringFormat));
      return true;
    }

    public static string ToString(ConverInfo[] converInfos, EnumOutType outType, EnumStringFormat stringFormat)
    {
      if (converInfos == null)
      {
        return string.Empty;
      }

      var texts = converInfos.Select(converInfo => ValueToString(converInfo.delegateGetValue(), stringFormat));
      switch (outType)
      {
        case EnumOutType.Values:
          return string.Join(", ", texts);
        case EnumOutType.ToGui:
          return string.Join(Environment.NewLine, converInfos.Zip(texts, (converInfo, text) => converInfo.nameValue + ": " + text));
        default:
          return string.Join(", ", converInfos.Zip(texts, (converInfo, text) => converInfo.nameValue + "=" + text));
      }
    }
    #endregion ConverInfo[]

    #region One value
    /// <summary>
    /// Formats one value; null gives an empty string.
    /// </summary>
    public static string ValueToString(object value, EnumStringFormat stringFormat)
    {
      bool hex = stringFormat == EnumStringFormat.HexData;

      if (value == null)
      {
        return string.Empty;
      }
      if (value is bool)
      {
        // the XML forms keep flags short
        if (hex || stringFormat == EnumStringFormat.XmlSmall || stringFormat == EnumStringFormat.XML)
        {
          return (bool)value ? "1" : "0";
        }
        return ((bool)value).ToString();
      }
      if (value is string)
      {
        return (string)value;
      }
      if (value is DateTime)
      {
        return DateTimeToString((DateTime)value, stringFormat);
      }
      if (value is TimeSpan)
      {
        return hex ? ((TimeSpan)value).Ticks.ToString("X", culture) : ((TimeSpan)value).ToString("c", culture);
      }
      if (value is float)
      {
        return hex ? BitConverter.ToInt32(BitConverter.GetBytes((float)value), 0).ToString("X8", culture) : ((float)value).ToString("R", culture);
      }
      if (value is double)
      {
        return hex ? BitConverter.DoubleToInt64Bits((double)value).ToString("X16", culture) : ((double)value).ToString("R", culture);
      }
      if (value is IFormattable)
      {
        // integers; a negative one is written in hex as its two's complement of its own width
        return ((IFormattable)value).ToString(hex ? "X" : null, culture);
      }
      return value.ToString();
    }

    /// <summary>
    /// Parses text into a boxed value of exactly the given type. Flags take "1"/"0" as well as
    /// "True"/"False" in every format.
    /// </summary>
    static object ValueFromString(string valueStr, Type type, EnumStringFormat stringFormat)
    {
      bool hex = stringFormat == EnumStringFormat.HexData;
      ulong bits = 0;

      if (type == typeof(string))
      {
        return valueStr;
      }
      if (type == typeof(bool))
      {
        return valueStr == "1" || (valueStr != "0" && bool.Parse(valueStr));
      }
      if (type == typeof(DateTime))
      {
        return DateTimeFromString(valueStr, stringFormat);
      }
      if (hex)
      {
        bits = ulong.Parse(valueStr, NumberStyles.HexNumber, culture);
      }
      if (type == typeof(TimeSpan))
      {
        return hex ? new TimeSpan((long)bits) : TimeSpan.ParseExact(valueStr, "c", culture);
      }
      if (type == typeof(float))
      {
        return hex ? BitConverter.ToSingle(BitConverter.GetBytes((uint)bits), 0) : float.Parse(valueStr, NumberStyles.Float, culture);
      }
      if (type == typeof(double))
      {
        return hex ? BitConverter.Int64BitsToDouble((long)bits) : double.Parse(valueStr, NumberStyles.Float, culture);
      }
      if (hex)
      {
        // the hex text holds the bits of the value in its own width
        switch (Type.GetTypeCode(type))
        {
          case TypeCode.SByte: return unchecked((sbyte)bits);
          case TypeCode.Byte: return unchecked((byte)bits);
          case TypeCode.Int16: return unchecked((short)bits);
          case TypeCode.UInt16: return unchecked((ushort)bits);
          case TypeCode.Int32: return unchecked((int)bits);
          case TypeCode.UInt32: return unchecked((uint)bits);
          case TypeCode.Int64: return unchecked((long)bits);
          case TypeCode.UInt64: return bits;
        }
      }
      return System.Convert.ChangeType(valueStr, type, culture);
    }
    #endregion One value

    #region DateTime
    public static string DateTimeToString(DateTime dateTime, EnumStringFormat stringFormat)
    {
      switch (stringFormat)
      {
        case EnumStringFormat.HexData:
          return dateTime.Ticks.ToString("X", culture);
        case EnumStringFormat.ToGui:
        case EnumStringFormat.TimeString:
          return dateTime.ToString(dateTimeGuiFormat, culture);
        default:
          return dateTime.ToString(dateTimeFormat, culture);
      }
    }

    public static DateTime DateTimeFromString(string dateTimeStr, EnumStringFormat stringFormat)
    {
      switch (stringFormat)
      {
        case EnumStringFormat.HexData:
          return new DateTime(long.Parse(dateTimeStr, NumberStyles.HexNumber, culture));
        case EnumStringFormat.ToGui:
        case EnumStringFormat.TimeString:
          return DateTime.ParseExact(dateTimeStr, dateTimeGuiFormat, culture);
        default:
          return DateTime.ParseExact(dateTimeStr, dateTimeFormat, culture);
      }
    }
    #endregion DateTime

    #region BitmapImage
    /// <summary>
    /// The image is kept as PNG bytes.
    /// </summary>
    public static byte[] BitmapImageToBytes(BitmapImage bitmapImage)
    {
      PngBitmapEncoder encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
      using (MemoryStream memoryStream = new MemoryStream())
      {
        encoder.Save(memoryStream);
        return memoryStream.ToArray();
      }
    }

    public static BitmapImage BytesToBitmapImage(byte[] bytes)
    {
      BitmapImage bitmapImage = new BitmapImage();
      using (MemoryStream memoryStream = new MemoryStream(bytes))
      {
        // OnLoad reads the stream now, so it can be closed
        bitmapImage.BeginInit();
        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImage.StreamSource = memoryStream;
        bitmapImage.EndInit();
      }
      bitmapImage.Freeze();
      return bitmapImage;
    }
    #endregion BitmapImage
  }
}
