using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UniversalDataV4.Constants;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesItems
{
	/// <summary>
	/// Item list that keeps its items of type T in a List; ValuesBase, ValueCount, ValueToBase and
	/// AddValue all work on that list, so the store and Compare see the same items.
	/// </summary>
	public class DataValueItemsGenerBase<T>: DataValueItemsAnyValueBase
		where T: ItemAnyValueBase
	{
		protected List<T> values= new List<T>();

		public DataValueItemsGenerBase(ConstantTypes.EnumDataValueType valueType)
			: base(valueType) {}

		public DataValueItemsGenerBase(ConstantTypes.EnumDataValueType valueType, string name)
			: base(valueType, name) {}

		/// <summary>
		/// The new list shares the item objects with the source.
		/// </summary>
		public DataValueItemsGenerBase(DataValueItemsGenerBase<T> source)
			: base(source.DataValueType)
		{
			source.CopyTo(this);
			values.AddRange(source.values);
		}

		[XmlIgnore()]
		public List<T> Values
		{
			get { return values; }
			set
			{
				values= value;
				change= true;
			}
		}

		/// <summary>
		/// An item that is not a T makes the cast throw. Adding does not set the change flag.
		/// </summary>
		public override void AddValue(ItemAnyValueBase item)
		{
			values.Add((T)item);
		}

		public override int ValueCount { get { return values.Count; } }

		public override bool ValueToBase(int index, out ItemAnyValueBase data)
		{
			data= values[index];
			return true;
		}

		[XmlIgnore()]
		public override ItemAnyValueBase[] ValuesBase
		{
			get { return values.ToArray(); }
			set { values= value.Cast<T>().ToList(); }
		}
	}
}
