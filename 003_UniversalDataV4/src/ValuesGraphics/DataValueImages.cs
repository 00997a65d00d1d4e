using System.Windows.Media.Imaging;
using UniversalDataV4.Constants;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesGraphics
{
	/// <summary>
	/// An image kept as the bytes of its file; the store writes them to a side file.
	/// </summary>
	public class DataValueImageBytes: DataValueExtBase
	{
		private byte[] value= null;

		public DataValueImageBytes()
			: base(ConstantTypes.EnumDataValueType.ImageBytes) {}

		public DataValueImageBytes(DataValueImageBytes source)
			: base(source)
		{
			value= source.value;
		}

		public byte[] Value
		{
			get { return value; }
			set
			{
				this.value= value;
				change= true;
			}
		}

		public override DataValueExtBase Clone()
		{
			return new DataValueImageBytes(this);
		}
	}

	/// <summary>
	/// A decoded image; the store converts it to and from bytes.
	/// </summary>
	public class DataValueBitmapImage: DataValueExtBase
	{
		private BitmapImage value= null;

		public DataValueBitmapImage()
			: base(ConstantTypes.EnumDataValueType.BitmapImage) {}

		public DataValueBitmapImage(DataValueBitmapImage source)
			: base(source)
		{
			value= source.value;
		}

		public BitmapImage Value
		{
			get { return value; }
			set
			{
				this.value= value;
				change= true;
			}
		}

		public override DataValueExtBase Clone()
		{
			return new DataValueBitmapImage(this);
		}
	}
}
