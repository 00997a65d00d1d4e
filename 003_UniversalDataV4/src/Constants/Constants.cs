namespace UniversalDataV4.Constants
{
  /// <summary>
  /// Kinds of the "Uni" item lists: how their items are indexed and what values they hold.
  /// </summary>
  public class Constants
  {
    public enum EnumIndexType
    {
      // items are indexed by a long Number
      Number,
    }

    public enum EnumValueType
    {
      // values are int[]
      Int,
      // values are double[]
      Double,
    }
  }
}
