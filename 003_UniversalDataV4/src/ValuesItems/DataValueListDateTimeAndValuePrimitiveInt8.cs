/*
 * Holds a named list of date-time items carrying Int8 values, fixing the value type to I8 for the
 * base chain.
 */
using System.Collections.Generic;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueListDateTimeAndValuePrimitiveInt8: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveInt8>
	{
		public DataValueListDateTimeAndValuePrimitiveInt8()
			: base(Constants.EnumDataValueType.I8) {}

		public DataValueListDateTimeAndValuePrimitiveInt8(string name)
			: base(Constants.EnumDataValueType.I8, name) {}

		/// <summary>
		/// Runs the name constructor before appending, so the type flags are set first; a null list
		/// makes AddRange throw.
		/// </summary>
		public DataValueListDateTimeAndValuePrimitiveInt8(string name, List<ItemDateTimePrimitiveInt8> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueListDateTimeAndValuePrimitiveInt8(string name, ItemDateTimePrimitiveInt8[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
