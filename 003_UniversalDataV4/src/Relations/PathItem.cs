using UniversalDataV4.Constants;

namespace UniversalDataV4.Relations
{
  /// <summary>
  /// One step of a path through the value tree: the type and the name of the value there.
  /// </summary>
  public class PathItem
  {
    public ConstantTypes.EnumDataValueType type = ConstantTypes.EnumDataValueType.None;
    public string name = string.Empty;
  }
}
