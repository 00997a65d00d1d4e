using UniversalDataV4.Constants;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesItems
{
	/// <summary>
	/// List of items stamped with a time span; the type code passed in tells the item kind.
	/// </summary>
	public class DataValueItemsTimeSpanValueBase: DataValueItemsGenerBase<ItemTimeSpanValueBase>
	{
		public DataValueItemsTimeSpanValueBase(ConstantTypes.EnumDataValueType valueType)
			: base(valueType) {}

		public DataValueItemsTimeSpanValueBase(DataValueItemsTimeSpanValueBase source)
			: base(source) {}

		public override DataValueExtBase Clone()
		{
			return new DataValueItemsTimeSpanValueBase(this);
		}
	}
}
