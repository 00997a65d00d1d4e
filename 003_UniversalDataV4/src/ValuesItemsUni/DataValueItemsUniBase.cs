/*
 * Describes collections of uniform items, where every item holds the same count of values of one
 * value type. The base class records the collection and item class names, the index kind, the
 * value type and the count, and passes ItmsUni to DataValueItemsAnyValueBase. A generic layer
 * stores the items in a typed list. Two concrete classes fix the item type: one takes its size at
 * construction and the other always uses nine doubles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniversalDataV4.Constants;
using UniversalDataV4.Convert;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Values;


namespace UniversalDataV4.ValuesItemsUni
{
  public class DataValueItemsUniBase : DataValueItemsAnyValueBase
  {
    public DataValueItemsUniBase(string itemsClassName, string itemClassName, 
      Constants.Constants.EnumIndexType itemClassIndex, Constants.Constants.EnumValueType itemClassValue, int valuesInItem)
      : base(ConstantTypes.EnumDataValueType.ItmsUni)
    {
      this.ItemsClassName = itemsClassName;
      this.ItemClassName = itemClassName;
      ItemClassIndex = itemClassIndex;
      ItemValueType = itemClassValue; 
      ItemValueCount = valuesInItem;
    }

    
    public string ItemsClassName { get; set ; }

    public string ItemClassName { get; set ; }

    
    /// <summary>
    /// Элементы одного типа!!
    /// </summary>
    public Constants.Constants.EnumValueType ItemValueType { get; set; }
    /// <summary>
    /// Количество значений в элементе
    /// Например, = 9 для ItemIMU9Double
    /// </summary>
    public int ItemValueCount { get; set; }

    public int ItemValueDest { get; set; }

    /// <summary>
    /// тип класса - Items
    /// </summary>
    public Constants.Constants.EnumIndexType ItemClassIndex { get; set; }


    /// <summary>
    /// In this class it returns whatever was assigned. The concrete classes override it to copy the
    /// list out to a new array and to rebuild the list from an array.
    /// </summary>
    public virtual ItemUniBase[] ValuesBase { get; set; }

    /// <summary>
    /// Does nothing in this class; the generic subclass overrides it to append.
    /// </summary>
    public virtual void AddValueUni(ItemUniBase item)
    {
    }
  }

  

  public class DataValueItemsNumberUniBase : DataValueItemsUniBase
  {
    public DataValueItemsNumberUniBase(string itemsClassName, string itemClassName,
      Constants.Constants.EnumValueType itemClassValue, int valuesInItem)
      : base(itemsClassName, itemClassName, Constants.Constants.EnumIndexType.Number, itemClassValue, valuesInItem)
    {

    }
  }

  public class DataValueItemsNumberUniBase<T> : DataValueItemsNumberUniBase where T : ItemNumberUniBase
  {
    public List<T> values = new List<T>();

    public DataValueItemsNumberUniBase(string itemsClassName, string itemClassName, 
      Constants.Constants.EnumValueType itemClassValue, int valuesInItem)
      : base(itemsClassName, itemClassName, itemClassValue, valuesInItem)
    {
    }

    /// <summary>
    /// The cast runs before the add, so an item of another ItemUniBase type throws
    /// InvalidCastException and leaves the list unchanged.
    /// </summary>
    public override void AddValueUni(ItemUniBase item)
    {
      values.Add((T)item);
    }

    public override int ValueCount { get { return values.Count; } }
  }

  public class DataValueItemsNumberDefaultDoubles : DataValueItemsNumberUniBase<ItemDefaultDoubles>
  {
    /// <summary>
    /// size becomes ItemValueCount. The item type's name, ItemDefaultDoubles, is the key that
    /// DataValueUni looks up.
    /// </summary>
    public DataValueItemsNumberDefaultDoubles(int size)
      : base(typeof(DataValueItemsNumberDefaultDoubles).Name, typeof(ItemDefaultDoubles).Name,
          Constants.Constants.EnumValueType.Double, size)
    {
    }

    /// <summary>
    /// The getter returns a new array holding the same item objects. The setter throws
    /// InvalidCastException before reassigning if any element is not ItemDefaultDoubles, and
    /// ArgumentNullException on null.
    /// </summary>
    public override ItemUniBase[] ValuesBase { get { return values.ToArray(); } set { values = value.Cast<ItemDefaultDoubles>().ToList(); } }
  }

  public class DataValueItemsNumberIMU9Double : DataValueItemsNumberUniBase<ItemIMU9Double>
  {
    public DataValueItemsNumberIMU9Double()
      : base(typeof(DataValueItemsNumberIMU9Double).Name, typeof(ItemIMU9Double).Name,
          Constants.Constants.EnumValueType.Double, 9)
    {
    }

    public override ItemUniBase[] ValuesBase { get { return values.ToArray(); } set { values = value.Cast<ItemIMU9Double>().ToList(); } }
  }
}
