/*
 * Holds a named list of date-time items carrying Int16 values, fixing the value type to I16 for
 * the base chain.
 */
using System.Collections.Generic;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueListDateTimeAndValuePrimitiveInt16: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveInt16>
	{
		public DataValueListDateTimeAndValuePrimitiveInt16()
			: base(Constants.EnumDataValueType.I16) {}

		public DataValueListDateTimeAndValuePrimitiveInt16(string name)
			: base(Constants.EnumDataValueType.I16, name)  {}

		/// <summary>
		/// Chains to the name constructor first, so the type flags are set before the given items
		/// are appended; a null list makes AddRange throw.
		/// </summary>
		public DataValueListDateTimeAndValuePrimitiveInt16(string name, List<ItemDateTimePrimitiveInt16> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueListDateTimeAndValuePrimitiveInt16(string name, ItemDateTimePrimitiveInt16[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
