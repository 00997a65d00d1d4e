/*
 * Holds a named list of date-time items carrying UInt16 values, fixing the value type to U16 for
 * the base chain.
 */
using System.Collections.Generic;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueListDateTimeAndValuePrimitiveUInt16: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveUInt16>
	{
		public DataValueListDateTimeAndValuePrimitiveUInt16()
			: base(Constants.EnumDataValueType.U16) {}

		public DataValueListDateTimeAndValuePrimitiveUInt16(string name)
			: base(Constants.EnumDataValueType.U16, name) {}

		/// <summary>
		/// Chains to the name constructor first, so the type flags are set before the given items
		/// are appended; a null list makes AddRange throw.
		/// </summary>
		public DataValueListDateTimeAndValuePrimitiveUInt16(string name, List<ItemDateTimePrimitiveUInt16> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueListDateTimeAndValuePrimitiveUInt16(string name, ItemDateTimePrimitiveUInt16[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
