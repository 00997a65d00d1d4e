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
	/// Adds a second list flag to the type code, so every primitive list carries both this flag and
	/// the one from its parent.
	/// </summary>
	public class DataValueItemsDateTimePrimitiveBase: DataValueItemsDateTimeValueBase
	{
		public DataValueItemsDateTimePrimitiveBase(Constants.EnumDataValueType valueType)
			: base(Constants.EnumDataValueType.ItmsTmsPrm | valueType) {}

		public DataValueItemsDateTimePrimitiveBase(Constants.EnumDataValueType valueType, string name)
			: base(Constants.EnumDataValueType.ItmsTmsPrm | valueType, name) {}
	}
}
