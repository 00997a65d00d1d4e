using System;

namespace UniversalDataV4.Convert
{
  /// <summary>
  /// One field of a value or item as the converter sees it: its name, its .NET type and the
  /// delegates that read and write it. The setter gets a boxed value of exactly that type.
  /// </summary>
  public class ConverInfo
  {
    /// <summary>
    /// The role of the field: a key (name or number), a value, or a time.
    /// </summary>
    public enum EnumValueType
    {
      Default,
      Value,
      Time,
    }

    public delegate object DelegateGetValue();
    public delegate void DelegateSetValue(object value);

    public EnumValueType dataType = EnumValueType.Default;
    public string nameValue = null;
    public Type type = null;
    public DelegateGetValue delegateGetValue = null;
    public DelegateSetValue delegateSetValue = null;
  }
}
