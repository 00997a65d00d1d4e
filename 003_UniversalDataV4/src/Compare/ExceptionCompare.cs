using System;

namespace UniversalDataV4.Compare
{
  /// <summary>
  /// Thrown by Compare at the first field that differs; Desc names the field.
  /// </summary>
  public class ExceptionCompare : Exception
  {
    public string Desc { get; set; }
  }
}
