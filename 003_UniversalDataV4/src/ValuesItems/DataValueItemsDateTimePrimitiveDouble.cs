/*
 * Holds a named list of date-time items carrying double values, fixing the value type to Dbl for
 * the base chain.
 */
using System.Collections.Generic;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveDouble: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveDouble>
	{
		public DataValueItemsDateTimePrimitiveDouble()
			: base(Constants.EnumDataValueType.Dbl) {}

		public DataValueItemsDateTimePrimitiveDouble(string name)
			: base(Constants.EnumDataValueType.Dbl, name) {}

		/// <summary>
		/// Runs the name constructor before appending, so the type flags are set first; a null list
		/// makes AddRange throw.
		/// </summary>
		public DataValueItemsDateTimePrimitiveDouble(string name, List<ItemDateTimePrimitiveDouble> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveDouble(string name, ItemDateTimePrimitiveDouble[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
