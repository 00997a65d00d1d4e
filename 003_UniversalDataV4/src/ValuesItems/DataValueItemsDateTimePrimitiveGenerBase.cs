/*
 * Stores typed date-time items for the primitive series: the type parameter fixes the item class
 * and the protected list holds the items. Subclasses pass only their value type and name, then
 * append to that list, and ValueCount reports its size.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using DataValue= UniversalDataV4.Values.DataValueBase;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveGenerBase<T>: DataValueItemsDateTimePrimitiveBase
		where T: ItemDatePrimitiveBase
	{
		protected List<T> values= new List<T>();

		public DataValueItemsDateTimePrimitiveGenerBase(Constants.EnumDataValueType valueType)
			: base(valueType) {}
 
		public DataValueItemsDateTimePrimitiveGenerBase(Constants.EnumDataValueType valueType, string name)
			: base(valueType, name) {}

		public DataValueItemsDateTimePrimitiveGenerBase(Constants.EnumDataValueType valueType, string name, List<T> values)
			: base(valueType, name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveGenerBase(Constants.EnumDataValueType valueType, string name, T[] values)
			: base(valueType, name)
		{
			this.values.AddRange(values);
		}

		/// <summary>
		/// Assigning replaces the list reference without copying its items and sets change; later
		/// edits made through the old reference affect this object.
		/// </summary>
		[XmlIgnore()]
		public List<T> Values
		{
			get { return values; }
			set
			{
				values= value;
				change= true;
			}
		}

		/// <summary>
		/// Adds a typed overload next to the base AddValue(ItemDateTimeValueBase) rather than
		/// overriding it, and does not set change.
		/// </summary>
		public virtual void AddValue(T t)
		{
			values.Add(t);
		}

		/// <summary>
		/// Reads the list count, so an empty series reports 0.
		/// </summary>
		public override int ValueCount { get { return values.Count; } }
	}
}
