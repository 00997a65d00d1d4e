/*
 * Base for values that hold an array of items, each an ItemAnyValueBase subclass. The XmlArray
 * attributes list the item classes the serializer maps inside the VS element, one element name per
 * class. Count and item access default to empty here. Compare extends the header comparison with
 * an item-by-item pass.
 */
using System.Collections.Generic;
using System.Linq;
using UniversalDataV4.Compare;
using UniversalDataV4.Convert;
using System.Xml.Serialization;

namespace UniversalDataV4.Values
{
  public class DataValueItemsAnyValueBase : DataValueExtBase
  {
    public DataValueItemsAnyValueBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType) :
      base(valueType)
    {
    }

    public DataValueItemsAnyValueBase(UniversalDataV4.Constants.ConstantTypes.EnumDataValueType valueType, string name) :
      base(valueType, name)
    {
    }


    /// <summary>
    /// The element names, such as PrmI32 or Pnt3DDbl, are what the XML carries; renaming one means
    /// XML written with the old name no longer maps that element to its class.
    /// </summary>
    [XmlArray("VS"),
      XmlArrayItem("PrmBol", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPrimitiveBool)),
      XmlArrayItem("PrmByt", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPrimitiveByte)),
      XmlArrayItem("PrmI32", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPrimitiveInt32)),
      XmlArrayItem("PrmI64", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPrimitiveInt64)),
      XmlArrayItem("PrmDbl", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPrimitiveDouble)),
      XmlArrayItem("PrmStr", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPrimitiveString)),
      XmlArrayItem("Pnt2DBol", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint2DBool)),
      XmlArrayItem("Pnt2DByt", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint2DByte)),
      XmlArrayItem("Pnt2DI32", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint2DInt32)),
      XmlArrayItem("Pnt2DI64", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint2DInt64)),
      XmlArrayItem("Pnt2DDbl", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint2DDouble)),
      XmlArrayItem("Pnt2DStr", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint2DString)),
      XmlArrayItem("Pnt3DBol", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint3DBool)),
      XmlArrayItem("Pnt3DByt", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint3DByte)),
      XmlArrayItem("Pnt3DI32", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint3DInt32)),
      XmlArrayItem("Pnt3DI64", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint3DInt64)),
      XmlArrayItem("Pnt3DDbl", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint3DDouble)),
      XmlArrayItem("Pnt3DStr", typeof(UniversalDataV4.ValuesItems.ItemTimeSpanPoint3DString))]
    public virtual ItemAnyValueBase[] ValuesBase
    {
      get;
      set;
    }

    [XmlIgnore]
    public virtual int ValueCount
    {
      get
      {
        // Returns 0 unless overridden, so in this class itself Compare's item loop does nothing.
        return 0;
      }
    }

    public virtual bool ValueToBase(int index, out ItemAnyValueBase data)
    {
      data = null;
      return false;
    }

    public virtual void AddValue(ItemAnyValueBase item)
    {
    }

    public override string ToString()
    {
      ToStringStart();
      sb.Append("Value = ").Append("...").Append(", ");
      ToStringEnd();
      return sb.ToString();
    }

    public override void Compare(DataValueExtBase dataValueTarget, ref List<CompareResult> compareResult)
    {
      base.Compare(dataValueTarget, ref compareResult);

      // Hard cast: a target of an unrelated class throws InvalidCastException.
      var target = (DataValueItemsAnyValueBase)dataValueTarget;

      // Unlike the header comparison, this adds directly, so compareResult must not be null.
      // Differing counts add one ItemsCount entry and skip the item checks.
      if (ValueCount != target.ValueCount)
      {
        compareResult.Add(new CompareResult() { NameClass = GetType().Name, NameValue = "ItemsCount" });
      }
      else
      {
        int count = ValueCount;
        for (int i = 0; i < count; i++)
        {
          // Items are paired by index, and each may add several entries. ValuesBase must hold at
          // least ValueCount items on both sides.
          ValuesBase[i].Compare(target.ValuesBase[i], ref compareResult);
        }
      }
    }
  }
}
