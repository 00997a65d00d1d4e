using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;

namespace UniversalDataV4.Viewers
{
  /// <summary>
  /// The standard view of a value: its structure tree in a dialog.
  /// </summary>
  public static class ViewerDataBase
  {
    /// <summary>
    /// Values that hold others (info levels, info groups) are always shown. A leaf value is shown
    /// only with anyValue; otherwise false is returned and the caller shows it its own way.
    /// </summary>
    public static bool View(object value, bool anyValue = true)
    {
      DataValueExtBase dataValue = value as DataValueExtBase;
      if (dataValue == null)
      {
        return false;
      }

      if (dataValue is DataValueInfoHighBase)
      {
        ViewerDataStructure.Show(dataValue.Name, dataValue);
      }
      else if (dataValue is DataValueHighBase)
      {
        // An info group is no tree level of its own, so its values are shown side by side.
        ViewerDataStructure.Show(dataValue.Name, ((DataValueHighBase)dataValue).ItemsAllBase);
      }
      else if (anyValue)
      {
        ViewerDataStructure.Show(dataValue.Name, dataValue);
      }
      else
      {
        return false;
      }
      return true;
    }
  }
}
