using UniversalDataV4.Constants;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesItems
{
	/// <summary>
	/// List of items keyed by a number, for example a packet number; the type code passed in tells
	/// the item kind.
	/// </summary>
	public class DataValueItemsNumberValueBase: DataValueItemsGenerBase<ItemNumberValueBase>
	{
		public DataValueItemsNumberValueBase(ConstantTypes.EnumDataValueType valueType)
			: base(valueType) {}

		public DataValueItemsNumberValueBase(ConstantTypes.EnumDataValueType valueType, string name)
			: base(valueType, name) {}

		public DataValueItemsNumberValueBase(DataValueItemsNumberValueBase source)
			: base(source) {}

		public override DataValueExtBase Clone()
		{
			return new DataValueItemsNumberValueBase(this);
		}
	}

	/// <summary>
	/// Numbered 3-D Int32 samples, type code ItmsNumPnt3DI32.
	/// </summary>
	public class DataValueItemsNumberPoint3DInt32: DataValueItemsNumberValueBase
	{
		public DataValueItemsNumberPoint3DInt32()
			: base(ConstantTypes.EnumDataValueType.ItmsNumPnt3DI32) {}

		public DataValueItemsNumberPoint3DInt32(string name)
			: base(ConstantTypes.EnumDataValueType.ItmsNumPnt3DI32, name) {}

		public DataValueItemsNumberPoint3DInt32(DataValueItemsNumberPoint3DInt32 source)
			: base(source) {}

		public override DataValueExtBase Clone()
		{
			return new DataValueItemsNumberPoint3DInt32(this);
		}
	}

	/// <summary>
	/// Numbered Int32 samples, type code ItmsNumPrmI32.
	/// </summary>
	public class DataValueItemsNumberPrimitiveInt32: DataValueItemsNumberValueBase
	{
		public DataValueItemsNumberPrimitiveInt32()
			: base(ConstantTypes.EnumDataValueType.ItmsNumPrmI32) {}

		public DataValueItemsNumberPrimitiveInt32(string name)
			: base(ConstantTypes.EnumDataValueType.ItmsNumPrmI32, name) {}

		public DataValueItemsNumberPrimitiveInt32(DataValueItemsNumberPrimitiveInt32 source)
			: base(source) {}

		public override DataValueExtBase Clone()
		{
			return new DataValueItemsNumberPrimitiveInt32(this);
		}
	}
}
