/*
 * Holds a named list of date-time items carrying Int32 values, fixing the value type to I32 for
 * the base chain.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using DataValue= UniversalDataV4.Values.DataValueBase;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveInt32: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveInt32>
	{
		public DataValueItemsDateTimePrimitiveInt32()
			: base(Constants.EnumDataValueType.I32) {}

		public DataValueItemsDateTimePrimitiveInt32(string name)
			: base(Constants.EnumDataValueType.I32, name) {}

		/// <summary>
		/// Chains to the name constructor first, so the type flags are set before the given items
		/// are appended; a null list makes AddRange throw ArgumentNullException.
		/// </summary>
		public DataValueItemsDateTimePrimitiveInt32(string name, List<ItemDateTimePrimitiveInt32> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveInt32(string name, ItemDateTimePrimitiveInt32[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
