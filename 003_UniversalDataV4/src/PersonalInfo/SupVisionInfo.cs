using UniversalDataV4.Constants;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;

namespace UniversalDataV4.PersonalInfo
{
  /// <summary>
  /// What a check of the measurement needs from the device value: its name and its note.
  /// </summary>
  public class SupVisionInfo
  {
    public string Name = string.Empty;
    public string Note = string.Empty;

    public void Clear()
    {
      Name = Note = string.Empty;
    }

    public void FromDeviceInfo(DataValueInfoDevice device)
    {
      Name = device.Name;

      DataValuePrimitiveString note = device.InfoGroups.GetGroupAndItem<DataValuePrimitiveString>(ConstantItems.Device.InfoGroups.Basic, ConstantItems.Device.InfoGroups.BasicItems.Note);
      if (note != null)
      {
        Note = note.Value;
      }
    }
  }
}
