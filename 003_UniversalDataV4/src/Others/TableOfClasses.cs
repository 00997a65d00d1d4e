/*
 * Maps a stored type code to a new, empty value object of the matching class. An exact match in
 * the first switch picks a class made through its parameterless constructor. Failing that, the
 * code's container part picks one of two item-list classes that are given the full code. Anything
 * else gives null.
 */
using System;
using UniversalDataV4.Constants;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesGraphics;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItems;
using UniversalDataV4.ValuesOthers;

namespace UniversalDataV4.Others
{
  /// <summary>
  /// Makes the empty value object for a stored type code, so a store can fill it from its data.
  /// </summary>
  public static class TableOfClasses
  {
    /// <summary>
    /// No class is registered for a user ident, so a non-empty ident gives null and the caller
    /// falls back to the default class (ident empty). An unknown code gives null as well.
    /// </summary>
    public static DataValueExtBase GetInstance(ConstantTypes.EnumDataValueType type, string userIdent)
    {
      if (!string.IsNullOrEmpty(userIdent))
      {
        return null;
      }

      Type tp = null;
      // Cases compare the whole code, element bits included, and an alias such as InfoPatient
      // lands in the same case as InfPat. A list code with another element, such as Lst | I32,
      // matches no case here. It also has no case in the second switch, so it gives null.
      switch (type)
      {
        case ConstantTypes.EnumDataValueType.Root: tp = typeof(DataValueInfoRoot); break;
        case ConstantTypes.EnumDataValueType.InfPat: tp = typeof(DataValueInfoPatient); break;
        case ConstantTypes.EnumDataValueType.InfVis: tp = typeof(DataValueInfoVisit); break;
        case ConstantTypes.EnumDataValueType.InfMes: tp = typeof(DataValueInfoMeasure); break;
        case ConstantTypes.EnumDataValueType.InfDev: tp = typeof(DataValueInfoDevice); break;
        case ConstantTypes.EnumDataValueType.InfSet: tp = typeof(DataValueInfoSet); break;
        case ConstantTypes.EnumDataValueType.InfLst: tp = typeof(DataValueInfoList); break;
        case ConstantTypes.EnumDataValueType.Itms: tp = typeof(DataValueInfoItems); break;

        case ConstantTypes.EnumDataValueType.String: tp = typeof(DataValuePrimitiveString); break;
        case ConstantTypes.EnumDataValueType.LstSgl: tp = typeof(DataValueListSingle); break;
        case ConstantTypes.EnumDataValueType.LstDbl: tp = typeof(DataValueListDouble); break;
        case ConstantTypes.EnumDataValueType.LstStr: tp = typeof(DataValueListString); break;
        case ConstantTypes.EnumDataValueType.FldBol: tp = typeof(DataValueFieldBool); break;
        case ConstantTypes.EnumDataValueType.FldByt: tp = typeof(DataValueFieldByte); break;
        case ConstantTypes.EnumDataValueType.FldI32: tp = typeof(DataValueFieldInt32); break;
        // Matrix2d is matched without element bits, so a matrix code that carries an element type
        // does not reach this case.
        case ConstantTypes.EnumDataValueType.Matrix2d: tp = typeof(DataValueMatrix2DBase); break;

        case ConstantTypes.EnumDataValueType.DateTime: tp = typeof(DataValueDateTime); break;
        case ConstantTypes.EnumDataValueType.TimeSpan: tp = typeof(DataValueTimeSpan); break;
        case ConstantTypes.EnumDataValueType.Version: tp = typeof(DataValueVersion); break;
        case ConstantTypes.EnumDataValueType.DevDsc: tp = typeof(DataValueDeviceDesc); break;

        case ConstantTypes.EnumDataValueType.ImageBytes: tp = typeof(DataValueImageBytes); break;
        case ConstantTypes.EnumDataValueType.BitmapImage: tp = typeof(DataValueBitmapImage); break;
        case ConstantTypes.EnumDataValueType.GrfLines: tp = typeof(DataValueGraphicsLines); break;

        case ConstantTypes.EnumDataValueType.ItmsNumPnt3DI32: tp = typeof(DataValueItemsNumberPoint3DInt32); break;
        case ConstantTypes.EnumDataValueType.ItmsNumPrmI32: tp = typeof(DataValueItemsNumberPrimitiveInt32); break;
      }

      if (tp != null)
      {
        // Each listed class is built through its parameterless constructor and returned as
        // DataValueExtBase.
        return (DataValueExtBase)Activator.CreateInstance(tp);
      }

      // The other item lists keep their items untyped; the code tells the item class.
      switch (type & ConstantTypes.EnumDataValueType.DataTypeMask)
      {
        // The switch above masks with DataTypeMask, which drops the element type, so
        // ItmsTmsPnt3DDbl 0x0A3300 becomes 0x3300 and lands here. ItmsDtmPrm 0x9300 and
        // NameValueFull 0x4300 have no case, so their codes give null.
        case ConstantTypes.EnumDataValueType.ItmsTmsPrm:
        case ConstantTypes.EnumDataValueType.ItmsTmsPnt2D:
        case ConstantTypes.EnumDataValueType.ItmsTmsPnt3D:
          // The unmasked code is passed on, so the element bits are kept.
          return new DataValueItemsTimeSpanValueBase(type);
        case ConstantTypes.EnumDataValueType.ItmsNumPrm:
        case ConstantTypes.EnumDataValueType.ItmsNumPnt3D:
          return new DataValueItemsNumberValueBase(type);
      }

      // Also reached for None, for the info flags alone and for any code that no case names.
      return null;
    }
  }
}
