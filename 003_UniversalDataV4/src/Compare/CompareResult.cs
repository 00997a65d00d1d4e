namespace UniversalDataV4.Compare
{
  /// <summary>
  /// One difference found by Compare: the class of the value and the field that differs.
  /// </summary>
  public class CompareResult
  {
    public string NameClass { get; set; }

    public string NameValue { get; set; }
  }
}
