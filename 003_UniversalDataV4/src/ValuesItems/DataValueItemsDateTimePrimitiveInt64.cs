using System.Collections.Generic;
using Constants= UniversalDataV4.Constants.ConstantTypes;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using Utilities= UniversalDataV4.ValuesOthers.DataValueUtilities;
using DataValue= UniversalDataV4.Values.DataValueBase;
using DataValue1= UniversalDataV4.Values.DataValue1;
using DataValue2= UniversalDataV4.Values.DataValue2;
using DataValueItems= UniversalDataV4.Values.DataValueItems;

namespace UniversalDataV4.ValuesItems
{
	/// <summary>
	/// List of timestamped 64-bit integers, with element type code I64.
	/// </summary>
	public class DataValueItemsDateTimePrimitiveInt64: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveInt64>
	{
		public DataValueItemsDateTimePrimitiveInt64()
			: base(Constants.EnumDataValueType.I64) {}

		public DataValueItemsDateTimePrimitiveInt64(string name)
			: base(Constants.EnumDataValueType.I64, name) {}

		/// <summary>
		/// Chains through the name constructor and then appends, so the base constructor taking a
		/// list is not used.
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
