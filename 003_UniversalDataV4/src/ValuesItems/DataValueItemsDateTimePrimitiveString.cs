/*
 * Holds a named list of date-time items carrying string values, fixing the value type to Str for
 * the base chain.
 */
using System.Collections.Generic;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveString: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveString>
	{
		public DataValueItemsDateTimePrimitiveString()
			: base(Constants.EnumDataValueType.Str) {}

		public DataValueItemsDateTimePrimitiveString(string name)
			: base(Constants.EnumDataValueType.Str, name) {}

		/// <summary>
		/// Runs the name constructor before appending, so the type flags are set first; a null list
		/// makes AddRange throw.
		/// </summary>
		public DataValueItemsDateTimePrimitiveString(string name, List<ItemDateTimePrimitiveString> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveString(string name, ItemDateTimePrimitiveString[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
