/*
 * Looks up display texts for item names and for value type codes, in two dictionaries built once
 * when the class is first used. Item names must match the string exactly. A type code is first
 * reduced to the kind the table is keyed by and then looked up; nameIfUnknown decides the
 * fallback.
 */
using System.Collections.Generic;

namespace UniversalDataV4.Constants
{
  /// <summary>
  /// Texts shown to the user for item names and type codes. A name without a text gives itself
  /// back when nameIfUnknown is set, otherwise an empty string.
  /// </summary>
  public static class ConstantLanguage
  {
    /// <summary>
    /// Keyed by the bare string, so the device's Note, being equal to the patient's Note, shows the
    /// same text. Adding an entry whose string is already a key makes this initializer throw when
    /// the class is first used.
    /// </summary>
    static readonly Dictionary<string, string> items = new Dictionary<string, string>()
    {
      { ConstantItems.Patient.InfoGroups.Basic, "Základní údaje" },
      { ConstantItems.Patient.InfoGroups.Doctor, "Lékař" },
      { ConstantItems.Patient.InfoGroups.BasicItems.NameFirst, "Jméno" },
      { ConstantItems.Patient.InfoGroups.BasicItems.NameLast, "Příjmení" },
      { ConstantItems.Patient.InfoGroups.BasicItems.Ident, "Datum narození" },
      { ConstantItems.Patient.InfoGroups.BasicItems.Note, "Poznámka" },
      { ConstantItems.Patient.InfoGroups.DoctorItems.Names, "Jména" },
      { ConstantItems.Device.InfoGroups.BasicItems.Name, "Název" },
    };

    // info values by their type, other values by their main kind (type & (Main | Mainh))
    static readonly Dictionary<ConstantTypes.EnumDataValueType, string> types = new Dictionary<ConstantTypes.EnumDataValueType, string>()
    {
      { ConstantTypes.EnumDataValueType.Root, "Kořen" },
      { ConstantTypes.EnumDataValueType.InfPat, "Pacient" },
      { ConstantTypes.EnumDataValueType.InfVis, "Návštěva" },
      { ConstantTypes.EnumDataValueType.InfMes, "Měření" },
      { ConstantTypes.EnumDataValueType.InfDev, "Program" },
      { ConstantTypes.EnumDataValueType.InfSet, "Set" },
      { ConstantTypes.EnumDataValueType.InfLst, "List" },
      { ConstantTypes.EnumDataValueType.Itms, "Položky" },
      { ConstantTypes.EnumDataValueType.Field, "Pole" },
      { ConstantTypes.EnumDataValueType.List, "Seznam" },
      { ConstantTypes.EnumDataValueType.TimeProcesses, "Záznam v čase" },
      { ConstantTypes.EnumDataValueType.TimeHistoricalProcesses, "Záznam 2D v čase" },
      { ConstantTypes.EnumDataValueType.TimeProcessesEx, "Záznam 3D v čase" },
      { ConstantTypes.EnumDataValueType.TimeHistoricalProcessesEx, "Pojmenované hodnoty" },
      { ConstantTypes.EnumDataValueType.TimeScheduler, "Číslovaný záznam" },
      { ConstantTypes.EnumDataValueType.TimeSchedulerEx, "Číslovaný záznam 3D" },
      { ConstantTypes.EnumDataValueType.Matrix2d, "Matice" },
      { ConstantTypes.EnumDataValueType.ImageBytes, "Obrázek" },
      { ConstantTypes.EnumDataValueType.BitmapImage, "Obrázek" },
      { ConstantTypes.EnumDataValueType.Graphics, "Grafika" },
      { ConstantTypes.EnumDataValueType.ItemsNumberUni, "Číslovaný záznam" },
      { ConstantTypes.EnumDataValueType.DateTime, "Datum / Čas" },
      { ConstantTypes.EnumDataValueType.TimeSpan, "Doba" },
      { ConstantTypes.EnumDataValueType.Version, "Verze" },
      { ConstantTypes.EnumDataValueType.DevDsc, "Popis zařízení" },
      { ConstantTypes.EnumDataValueType.String, "Text" },
    };

    public static string ItemToString(string name, bool nameIfUnknown)
    {
      string text;
      // The null check is needed because Dictionary.TryGetValue throws on a null key.
      if (name != null && items.TryGetValue(name, out text))
      {
        return text;
      }
      // With nameIfUnknown set, an unknown name gives itself back, and a null name gives null
      // back.
      return nameIfUnknown ? name : string.Empty;
    }

    public static string DataValueTypeToString(ConstantTypes.EnumDataValueType type, bool nameIfUnknown)
    {
      // Info codes keep all their bits and must match exactly, so InfPat 0x95 stays 0x95. Other
      // codes keep only bits 0x7F00: LstDbl 0x0A0200 becomes 0x0200, List, and ItmsDtmPrm 0x9300
      // becomes 0x1300, so it shows the TimeProcesses text.
      ConstantTypes.EnumDataValueType kind = ((type & ConstantTypes.EnumDataValueType.Inf) != 0) ?
        type : type & (ConstantTypes.EnumDataValueType.Main | ConstantTypes.EnumDataValueType.Mainh);

      string text;
      if (types.TryGetValue(kind, out text))
      {
        return text;
      }
      // The fallback formats the full code as passed in, not the reduced kind.
      return nameIfUnknown ? type.ToString() : string.Empty;
    }
  }
}
