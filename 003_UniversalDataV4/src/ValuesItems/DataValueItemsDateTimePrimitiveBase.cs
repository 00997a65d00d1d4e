/*
 * Marks a date-time item series as primitive by OR-ing the ItmsTmsPrm flag into the caller's value
 * type before passing it to the date-time value base, which ORs in its own flag as well.
 */
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using DataValue= UniversalDataV4.Values.DataValueBase;

namespace UniversalDataV4.ValuesItems
{
	using Constants= UniversalDataV4.Constants.ConstantTypes;
	public class DataValueItemsDateTimePrimitiveBase: DataValueItemsDateTimeValueBase
	{
		public DataValueItemsDateTimePrimitiveBase(Constants.EnumDataValueType valueType)
			: base(Constants.EnumDataValueType.ItmsTmsPrm | valueType) {}

		public DataValueItemsDateTimePrimitiveBase(Constants.EnumDataValueType valueType, string name)
			: base(Constants.EnumDataValueType.ItmsTmsPrm | valueType, name) {}
	}
}
