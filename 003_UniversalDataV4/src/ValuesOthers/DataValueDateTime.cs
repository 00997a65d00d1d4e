/*
 * Wraps one DateTime as an extended data value. InitExt registers a single converter entry named V
 * whose delegates read and write the field, and ValueXML sends XML attribute V through
 * ValueToString and ValueFromString under that name. Clone builds a copy through the copy
 * constructor.
 */
using System;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesOthers
{
	public class DataValueDateTime: DataValueExtBase
	{
		/// <summary>
		/// DateTime.Now is the local time at construction, so an instance made by the parameterless
		/// or name constructor holds that moment until V is set.
		/// </summary>
		private DateTime value= DateTime.Now;

		public DataValueDateTime()
			: base(Constants.ConstantTypes.EnumDataValueType.DateTime) {}

		public DataValueDateTime(string name)
			: base(Constants.ConstantTypes.EnumDataValueType.DateTime, name) {}

		public DataValueDateTime(string name, System.DateTime value)
			: base(Constants.ConstantTypes.EnumDataValueType.DateTime, name)
		{
			this.value= value;
		}

		/// <summary>
		/// Copies the base state first, then the date.
		/// </summary>
		public DataValueDateTime(DataValueDateTime source)
			: base(source)
		{
			value= source.value;
		}

		protected override void InitExt()
		{
			converInfos= new ConverInfo[]
			{
				new ConverInfo()
				{
					dataType= ConverInfo.EnumValueType.Value,
					nameValue= "V", type= typeof(System.DateTime),
					delegateGetValue= delegate { return value; },
					delegateSetValue= delegate(System.Object valueObj) { value= (System.DateTime)valueObj; }
				}
			};
		}

		[XmlIgnore()]
		public System.DateTime Value
		{
			get { return value; }
			set
			{
				this.value= value;
				change= true;
			}
		}

		/// <summary>
		/// Reading formats the V entry in XmlSmall form; writing parses with the same format and
		/// then marks the object changed.
		/// </summary>
		[XmlAttribute("V")]
		public string ValueXML
		{
			get
			{
				string backValue;
				ValueToString("V", out backValue, DataConvert.EnumStringFormat.XmlSmall);
				return backValue;
			}
			set
			{
				ValueFromString("V", value, DataConvert.EnumStringFormat.XmlSmall);
				change= true;
			}
		}

		public override DataValueExtBase Clone()
		{
			return new DataValueDateTime(this);
		}
	}
}
