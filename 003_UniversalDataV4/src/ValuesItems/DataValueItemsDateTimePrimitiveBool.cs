/*
 * Holds a named list of date-time items that carry bool values, fixing the value type to Bol for
 * the base chain.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using DataValue= UniversalDataV4.Values.DataValueBase;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveBool: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveBool>
	{
		public DataValueItemsDateTimePrimitiveBool()
			: base(Constants.EnumDataValueType.Bol) {}

		public DataValueItemsDateTimePrimitiveBool(string name)
			: base(Constants.EnumDataValueType.Bol, name) {}

		/// <summary>
		/// Chains to the name constructor first, so the type flags are set before the given items
		/// are appended; a null list makes AddRange throw ArgumentNullException.
		/// </summary>
		public DataValueItemsDateTimePrimitiveBool(string name, List<ItemDateTimePrimitiveBool> values)
			: this(name)
		{
			this.values.AddRange(values);
		}

		public DataValueItemsDateTimePrimitiveBool(string name, ItemDateTimePrimitiveBool[] values)
			: this(name)
		{
			this.values.AddRange(values);
		}
	}
}
