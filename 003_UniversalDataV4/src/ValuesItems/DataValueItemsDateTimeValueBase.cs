/*
 * Forms the base for date-time item series by OR-ing the ItmsDtmPrm flag into every value type it
 * receives. Size, AddValue and ValuesListBase return defaults here (0, nothing done, null) for
 * subclasses to override, while ValuesBase is a plain auto-property whose attributes tell
 * XmlSerializer which element name to use for each item class.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using DataValue= UniversalDataV4.Values.DataValueBase;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimeValueBase: DataValueItemsAnyValueBase
	{
		public DataValueItemsDateTimeValueBase(Constants.EnumDataValueType valueType)
			: base(Constants.EnumDataValueType.ItmsDtmPrm | valueType) {}

		public DataValueItemsDateTimeValueBase(Constants.EnumDataValueType valueType, string name)
			: base(Constants.EnumDataValueType.ItmsDtmPrm | valueType, name) {}

		public virtual int Size
		{
			get { return 0; }
		}

		/// <summary>
		/// Ignores its argument here; the generic subclass adds a typed AddValue(T) overload rather
		/// than overriding this one.
		/// </summary>
		public virtual void AddValue(ItemDateTimeValueBase dateTimeAndValueBase) {}

		/// <summary>
		/// XmlSerializer writes the array inside a Values element and picks each child's element
		/// name from the item's runtime type; an item class not listed here cannot be serialized in
		/// this array, so a new item type needs its own XmlArrayItem line.
		/// </summary>
		[XmlArray("Values")]
		[XmlArrayItem("IPrmBool", typeof(ItemDateTimePrimitiveBool))]
		[XmlArrayItem("IPrmByte", typeof(ItemDateTimePrimitiveByte))]
		[XmlArrayItem("IPrmInt32", typeof(ItemDateTimePrimitiveInt32))]
		[XmlArrayItem("IPrmInt64", typeof(ItemDateTimePrimitiveInt64))]
		[XmlArrayItem("IPrmDouble", typeof(ItemDateTimePrimitiveDouble))]
		[XmlArrayItem("IPrmStr", typeof(ItemDateTimePrimitiveString))]
		[XmlArrayItem("IPrmInt8", typeof(ItemDateTimePrimitiveInt8))]
		[XmlArrayItem("IPrmInt16", typeof(ItemDateTimePrimitiveInt16))]
		[XmlArrayItem("IPrmUInt16", typeof(ItemDateTimePrimitiveUInt16))]
		[XmlArrayItem("IPrmUInt32", typeof(ItemDateTimePrimitiveUInt32))]
		[XmlArrayItem("IPrmUInt64", typeof(ItemDateTimePrimitiveUInt64))]
		[XmlArrayItem("IPrmSingle", typeof(ItemDateTimePrimitiveSingle))]
		public virtual ItemDateTimeValueBase[] ValuesBase { get; set; }

		/// <summary>
		/// Returns null unless a subclass overrides it, so callers must check for null before using
		/// the list.
		/// </summary>
		[XmlIgnore()]
		public virtual System.Collections.Generic.List<ItemDateTimeValueBase> ValuesListBase { get { return null; } }
	}
}
