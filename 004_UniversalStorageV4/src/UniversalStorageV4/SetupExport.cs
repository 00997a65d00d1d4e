/*
 * Export preferences read and written with XmlSerializer. Each field maps to the element named in
 * its attribute, so renaming a field keeps stored files readable, but changing the element name
 * does not.
 */
using System;

using System.Xml.Serialization;

using UniversalDataV4.Values;

namespace UniversalStorageV4
{
  public class SetupExport
  {
    public enum EnumMainTarget{ Excel, Images };
    public enum EnumNumberOfFiles{ DataSetToOneFile, DataSetToManyFile };
    public enum EnumTimeToOutput{ NoTime, ExistTime, FromZero };
    public enum EnumTimeFormat { String, IntMillis, FloatSeconds };
    public enum EnumImageTypes { Png, Bmp, Jpg, Gif };

    /// <summary>
    /// XmlSerializer constructs the object before filling it, so the field initializers are the
    /// values used when a stored file lacks an element.
    /// </summary>
    [XmlElement("MainTarget")]
    public EnumMainTarget mainTarget = EnumMainTarget.Excel;

    [XmlElement("NumberOfFiles")]
    public EnumNumberOfFiles numberOfFiles = EnumNumberOfFiles.DataSetToOneFile;

    [XmlElement("TimeToOutput")]
    public EnumTimeToOutput timeToOutput = EnumTimeToOutput.FromZero;

    [XmlElement("TimeFormat")]
    public EnumTimeFormat timeFormat = EnumTimeFormat.String;

    [XmlElement("ImageType")]
    public EnumImageTypes imageType = EnumImageTypes.Png;

    [XmlElement("ImageSizeTimes")]
    public int imageSizeTimes = 1;

    /// <summary>
    /// Both directories stay empty until a path is stored.
    /// </summary>
    [XmlElement("LastExportDir")]
    public string lastExportDir = String.Empty;

    [XmlElement("LastImportDir")]
    public string lastImportDir = String.Empty;

  }
}
