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
	/// List of timestamped flags, with element type code Bol.
	/// </summary>
	public class DataValueItemsDateTimePrimitiveBool: DataValueItemsDateTimePrimitiveGenerBase<ItemDateTimePrimitiveBool>
	{
		public DataValueItemsDateTimePrimitiveBool()
			: base(Constants.EnumDataValueType.Bol) {}

		public DataValueItemsDateTimePrimitiveBool(string name)
			: base(Constants.EnumDataValueType.Bol, name) {}

		/// <summary>
		/// Items are appended to the list built by the name constructor, so the result starts with
		/// exactly the given items.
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
