using System;

namespace UniversalDataV4.Constants
{
  /// <summary>
  /// The type code of a value. Bits 0-7 hold the info level (Inf and High flags plus the level), bits
  /// 8-15 the container kind (Main) and the item sub-kind (Mainh), bits 16-23 the element type.
  /// The XML store writes the code by name and parses it back, so every code a stored value carries
  /// has a name here; the long names are aliases of the same codes.
  /// </summary>
  public static class ConstantTypes
  {
    [Flags]
    public enum EnumDataValueType
    {
      None = 0x0,
      // no value carries it; a second zero name would be printed along with every code
      Undefined = -1,

      #region Masks and flags
      DataTypeMask = 0x0000FFFF,
      ValueTypeMask = 0x00FF0000,
      // the element type alone; the list entries are named by it
      TypeMask = 0x000F0000,
      // element type plus the help kind (graphics sub-kind); the items are named by it
      HelpMask = 0x00FF0000,
      Main = 0x00000F00,
      Mainh = 0x00007000,

      High = 0x10,
      Inf = 0x80,
      #endregion Masks and flags

      #region Info hierarchy (DataType == DataValueType)
      // The levels count from Root = 4, so a Measure is 0x97 = 151.
      Root = Inf | High | 0x4,
      InfPat = Inf | High | 0x5,
      InfVis = Inf | High | 0x6,
      InfMes = Inf | High | 0x7,
      InfDev = Inf | High | 0x8,
      InfSet = Inf | High | 0x9,
      InfLst = Inf | High | 0xA,
      Itms = Inf | High | 0xB,

      HigPat = InfPat,
      HigVis = InfVis,
      HigMes = InfMes,
      HigDev = InfDev,
      HigSet = InfSet,
      HigLst = InfLst,

      InfoItemRoot = Root,
      InfoItemPatient = InfPat,
      InfoItemVisit = InfVis,
      InfoItemMeasure = InfMes,
      InfoItemDevice = InfDev,
      InfoPatient = InfPat,
      InfoVisit = InfVis,
      InfoMeasure = InfMes,
      InfoDevice = InfDev,
      GroupedSetList = InfSet,
      GroupedList = InfLst,
      Info = InfPat,
      #endregion Info hierarchy

      #region Element types
      Bol = 0x010000,
      Byt = 0x020000,
      I8 = 0x030000,
      I16 = 0x040000,
      U16 = 0x050000,
      I32 = 0x060000,
      I64 = 0x070000,
      Sgl = 0x080000,
      Prc = 0x090000,
      Dbl = 0x0A0000,
      Str = 0x0B0000,

      GraphicsLines = 0x100000,
      #endregion Element types

      #region Containers (Main kind, Mainh sub-kind of item lists)
      Fld = 0x0100,
      Lst = 0x0200,
      Matrix2d = 0x0400,
      ImageBytes = 0x0500,
      BitmapImage = 0x0600,
      Graphics = 0x0700,
      ItmsUni = 0x0800,
      DateTime = 0x0900,
      TimeSpan = 0x0A00,
      Version = 0x0B00,
      DevDsc = 0x0C00,
      String = 0x0D00,

      // item lists: kind 3, sub-kind in Mainh; the DateTime lists add 0x8000 to the TimeSpan code,
      // so OR-ing both codes keeps the DateTime one
      ItmsTmsPrm = 0x1300,
      ItmsTmsPnt2D = 0x2300,
      ItmsTmsPnt3D = 0x3300,
      NameValueFull = 0x4300,
      ItmsNumPrm = 0x5300,
      ItmsNumPnt3D = 0x6300,
      ItmsDtmPrm = 0x9300,

      Field = Fld,
      List = Lst,
      ValueList = Lst,
      ItemsNumberUni = ItmsUni,
      PrimitiveFull = ItmsTmsPrm,
      Point3DFull = ItmsTmsPnt3D,
      NumberValuePrimitive = ItmsNumPrm,
      NumberValuePoint3D = ItmsNumPnt3D,

      // main kinds (type & (Main | Mainh)) of the item lists
      TimeProcesses = ItmsTmsPrm,
      TimeHistoricalProcesses = ItmsTmsPnt2D,
      TimeProcessesEx = ItmsTmsPnt3D,
      TimeHistoricalProcessesEx = NameValueFull,
      TimeScheduler = ItmsNumPrm,
      TimeSchedulerEx = ItmsNumPnt3D,

      ValueItemTimeSpan = ItmsTmsPrm,
      ValueItemTimeAlways = ItmsDtmPrm,
      ValueItemTimeFirst = ItmsNumPrm,
      ValueItemTimeLast = ItmsNumPnt3D,
      #endregion Containers

      #region Full codes of stored values
      FldBol = Fld | Bol,
      FldByt = Fld | Byt,
      FldI32 = Fld | I32,

      LstSgl = Lst | Sgl,
      LstDbl = Lst | Dbl,
      LstStr = Lst | Str,

      GrfLines = Graphics | GraphicsLines,

      ItmsDtmPrmBol = ItmsDtmPrm | Bol,
      ItmsDtmPrmByt = ItmsDtmPrm | Byt,
      ItmsDtmPrmI8 = ItmsDtmPrm | I8,
      ItmsDtmPrmI16 = ItmsDtmPrm | I16,
      ItmsDtmPrmU16 = ItmsDtmPrm | U16,
      ItmsDtmPrmI32 = ItmsDtmPrm | I32,
      ItmsDtmPrmI64 = ItmsDtmPrm | I64,
      ItmsDtmPrmDbl = ItmsDtmPrm | Dbl,
      ItmsDtmPrmStr = ItmsDtmPrm | Str,

      ItmsTmsPrmBol = ItmsTmsPrm | Bol,
      ItmsTmsPrmByt = ItmsTmsPrm | Byt,
      ItmsTmsPrmI32 = ItmsTmsPrm | I32,
      ItmsTmsPrmI64 = ItmsTmsPrm | I64,
      ItmsTmsPrmDbl = ItmsTmsPrm | Dbl,
      ItmsTmsPrmStr = ItmsTmsPrm | Str,

      ItmsTmsPnt2DBol = ItmsTmsPnt2D | Bol,
      ItmsTmsPnt2DByt = ItmsTmsPnt2D | Byt,
      ItmsTmsPnt2DI32 = ItmsTmsPnt2D | I32,
      ItmsTmsPnt2DI64 = ItmsTmsPnt2D | I64,
      ItmsTmsPnt2DDbl = ItmsTmsPnt2D | Dbl,
      ItmsTmsPnt2DStr = ItmsTmsPnt2D | Str,

      ItmsTmsPnt3DBol = ItmsTmsPnt3D | Bol,
      ItmsTmsPnt3DByt = ItmsTmsPnt3D | Byt,
      ItmsTmsPnt3DI32 = ItmsTmsPnt3D | I32,
      ItmsTmsPnt3DI64 = ItmsTmsPnt3D | I64,
      ItmsTmsPnt3DDbl = ItmsTmsPnt3D | Dbl,
      ItmsTmsPnt3DStr = ItmsTmsPnt3D | Str,

      ItmsNamPrmBol = NameValueFull | Bol,
      ItmsNamPrmByt = NameValueFull | Byt,
      ItmsNamPrmI32 = NameValueFull | I32,
      ItmsNamPrmI64 = NameValueFull | I64,
      ItmsNamPrmDbl = NameValueFull | Dbl,
      ItmsNamPrmStr = NameValueFull | Str,

      ItmsNumPrmBol = ItmsNumPrm | Bol,
      ItmsNumPrmByt = ItmsNumPrm | Byt,
      ItmsNumPrmI32 = ItmsNumPrm | I32,
      ItmsNumPrmI64 = ItmsNumPrm | I64,
      ItmsNumPrmDbl = ItmsNumPrm | Dbl,
      ItmsNumPrmStr = ItmsNumPrm | Str,

      ItmsNumPnt3DI32 = ItmsNumPnt3D | I32,
      ItmsNumPnt3DDbl = ItmsNumPnt3D | Dbl,
      #endregion Full codes of stored values
    }
  }
}
