/*
 * Holds a named list of date-time items carrying Int64 values, fixing the value type to I64 for
 * the base chain.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using DataValue= UniversalDataV4.Values.DataValueBase;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveInt64: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveInt64>
	{
		public DataValueItemsDateTimePrimitiveInt64()
			: base(Constants.EnumDataValueType.I64) {}

		public DataValueItemsDateTimePrimitiveInt64(string name)
			: base(Constants.EnumDataValueType.I64, name) {}

		/// <summary>
		/// Chains to the name constructor first, so the type flags are set before the given items
		/// are appended; a null list makes AddRange throw ArgumentNullException.
		/// </summary>
		public DataValueItemsDateTimePrimitiveInt64(string name, List<ItemDateTimePrimitiveInt64> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveInt64(string name, ItemDateTimePrimitiveInt64[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
