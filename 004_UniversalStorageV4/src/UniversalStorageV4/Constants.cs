/*
 * Shared constants: the default database folder name, the date display format, a flag set naming
 * which tree levels a selection may target and whether one or many items, and the storage version
 * numbers.
 */
using System;

using UniversalDataV4.Node;

namespace UniversalStorageV4
{
  public class Constants
  {
    public const string xmlDatabaseDirDefault="UniversalStotage";

      /// <summary>
      /// The quoted dots are literal, so a date prints as two-digit day, two-digit month and
      /// four-digit year separated by dots. AddConverter formats with this.
      /// </summary>
      public static string DateFormat = "dd'.'MM'.'yyyy";

    /// <summary>
    /// Each One bit from 0x2 to 0x200 has a Many partner sixteen bits higher. For example,
    /// PatientOne 0x2 pairs with PatientMany 0x20000.
    /// </summary>
    [Flags]
    public enum EnumSelectLevelType : uint
    { 
      None = 0x00000000,

      Root          = 0x00000001,

      PatientOne    = 0x00000002,
      VisitOne      = 0x00000004,
      MeasureOne    = 0x00000008,
      DeviceOne     = 0x00000010,
      DataSetOne    = 0x00000020,
      DataListOne   = 0x00000040,
      ItemsOne      = 0x00000080,
      ItemOne       = 0x00000100,
      ValueOne      = 0x00000200,

      PatientMany   = 0x00020000,
      VisitMany     = 0x00040000,
      MeasureMany   = 0x00080000,
      DeviceMany    = 0x00100000,
      DataSetMany   = 0x00200000,
      DataListMany  = 0x00400000,
      ItemsMany     = 0x00800000,
      ItemMany      = 0x01000000,
      ValueMany     = 0x02000000,

      /// <summary>
      /// 0x3FF is Root plus all nine One bits, AllMany is Root plus all nine Many bits, and All is
      /// the union of the two.
      /// </summary>
      AllOne = 0x000003FF,
      AllMany = 0x03FE0001,
      All = 0x03FE03FF,
    }

    /// <summary>
    /// Byte-backed. SetupGlobal defaults to Version4, the only version with a store here.
    /// </summary>
    public enum EnumStorageVersion : byte
    {
      Version2 = 2,
      Version3 = 3,
      Version4 = 4
    }
  }
}
