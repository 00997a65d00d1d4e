/*
 * Holds a named list of date-time items carrying byte values, fixing the value type to Byt for the
 * base chain.
 */
using System.Collections.Generic;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveByte: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveByte>
	{
		public DataValueItemsDateTimePrimitiveByte()
			: base(Constants.EnumDataValueType.Byt) {}

		public DataValueItemsDateTimePrimitiveByte(string name)
			: base(Constants.EnumDataValueType.Byt, name) {}

		/// <summary>
		/// Runs the name constructor before appending, so the item list is empty until AddRange
		/// fills it.
		/// </summary>
		public DataValueItemsDateTimePrimitiveByte(string name, List<ItemDateTimePrimitiveByte> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveByte(string name, ItemDateTimePrimitiveByte[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
