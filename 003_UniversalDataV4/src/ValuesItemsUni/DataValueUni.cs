/*
 * Creates collection and item objects from their class names, using two fixed tables from type
 * name to type and Activator.CreateInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniversalDataV4.Exceptions;

namespace UniversalDataV4.ValuesItemsUni
{
  public class DataValueUni
  {
    private static Dictionary<string, Type> classNameToItems = new Dictionary<string, Type>
      {
        { typeof(DataValueItemsNumberDefaultDoubles).Name, typeof(DataValueItemsNumberDefaultDoubles) },
        { typeof(DataValueItemsNumberIMU9Double).Name, typeof(DataValueItemsNumberIMU9Double) },
      };
    /// <summary>
    /// An unknown name returns null without a dialog, and a null name makes ContainsKey throw
    /// before the try. A name containing "Default" gets valueCount as its constructor argument, so
    /// DataValueItemsNumberDefaultDoubles with 4 gets ItemValueCount 4. Other types use their
    /// parameterless constructor and ignore valueCount.
    /// </summary>
    public static DataValueItemsUniBase GetInstanceItemsUni(string itemsClassName, string userIdent, int valueCount = 0)
    {
      if (!classNameToItems.ContainsKey(itemsClassName))
        return null;

      try
      {
        if (itemsClassName.Contains("Default"))
          return (DataValueItemsUniBase)Activator.CreateInstance(classNameToItems[itemsClassName],
            new object[] { valueCount });

        return (DataValueItemsUniBase)Activator.CreateInstance(classNameToItems[itemsClassName]);
      }
      catch (Exception ex)
      {
        // Any creation failure is shown through DataExceptions.MessageDialog, and the method then
        // falls through to return null.
        DataExceptions.MessageDialog("Create instance of': " + itemsClassName + "\n\n" + ex.ToString(),
            "!!! DataValueUni - GetInstanceItemsUni !!!");
      }
      return null;
    }

    private static Dictionary<string, Type> classNameToItem = new Dictionary<string, Type>
      {
        { typeof(ItemDefaultDoubles).Name, typeof(ItemDefaultDoubles) },
        { typeof(ItemIMU9Double).Name, typeof(ItemIMU9Double) },
      };
    /// <summary>
    /// Same rules as GetInstanceItemsUni: ItemDefaultDoubles with valueCount 3 gets an array of
    /// three zeros.
    /// </summary>
    public static ItemUniBase GetInstanceItemUni(string itemClassName, string userIdent, int valueCount = 0)
    {
      if (!classNameToItem.ContainsKey(itemClassName))
        return null;

      try
      {
        if (itemClassName.Contains("Default"))
          return (ItemUniBase)Activator.CreateInstance(classNameToItem[itemClassName],
            new object[] { valueCount });

        return (ItemUniBase)Activator.CreateInstance(classNameToItem[itemClassName]);
      }
      catch (Exception ex)
      {
        DataExceptions.MessageDialog("Create instance of': " + itemClassName + "\n\n" + ex.ToString(),
            "!!! DataValueUni - GetInstanceItemUni !!!");
      }
      return null;
    }
  }
}
