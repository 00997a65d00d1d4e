/*
 * Holds one string, starting empty, reachable two ways: through the Value property and through a
 * converter entry named "V" for the shared text conversion. Copying takes the source's string.
 */
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;

namespace UniversalDataV4.Values
{
  /// <summary>
  /// One string under the key "V", for example a patient's name in an info group.
  /// </summary>
  public class DataValuePrimitiveString : DataValueExtBase
  {
    private string value = string.Empty;

    public DataValuePrimitiveString()
      : base(ConstantTypes.EnumDataValueType.String)
    {
    }

    public DataValuePrimitiveString(DataValuePrimitiveString source)
      : base(source)
    {
      value = source.value;
    }

    protected override void InitExt()
    {
      // The set delegate writes the field directly and does not set change, unlike the Value
      // setter.
      converInfos = new ConverInfo[]
      {
        new ConverInfo()
        {
          dataType = ConverInfo.EnumValueType.Value,
          nameValue = "V",
          type = typeof(string),
          delegateGetValue = delegate { return value; },
          delegateSetValue = delegate(System.Object valueObj) { value = (System.String)valueObj; }
        }
      };
    }

    [XmlIgnore]
    public string Value
    {
      get
      {
        return value;
      }
      set
      {
        this.value = value;
        change = true;
      }
    }

    public override DataValueExtBase Clone()
    {
      return new DataValuePrimitiveString(this);
    }
  }
}
