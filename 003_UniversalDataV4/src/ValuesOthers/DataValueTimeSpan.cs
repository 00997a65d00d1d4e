/*
 * Wraps one TimeSpan as an extended data value. InitExt registers a single converter entry named V
 * over the field, and ValueXML maps XML attribute V through ValueToString and ValueFromString in
 * XmlSmall form. Clone goes through the copy constructor, while CopyTo writes into an existing
 * target.
 */
using System;
using System.Xml.Serialization;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;

namespace UniversalDataV4.ValuesOthers
{
	public class DataValueTimeSpan: DataValueExtBase
	{
		/// <summary>
		/// Defaults to TimeSpan.Zero when no value is given.
		/// </summary>
		private TimeSpan value;

		public DataValueTimeSpan()
			: base(Constants.ConstantTypes.EnumDataValueType.TimeSpan) {}

		public DataValueTimeSpan(string name)
			: base(Constants.ConstantTypes.EnumDataValueType.TimeSpan, name) {}

		public DataValueTimeSpan(string name, System.TimeSpan value)
			: base(Constants.ConstantTypes.EnumDataValueType.TimeSpan, name)
		{
			this.value= value;
		}

		public DataValueTimeSpan(DataValueTimeSpan source)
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
					nameValue= "V",
					type= typeof(System.TimeSpan),
					delegateGetValue= delegate { return value; },
					delegateSetValue= delegate(System.Object valueObj) { value= (System.TimeSpan)valueObj; }
				}
			};
		}

		[XmlIgnore()]
		public System.TimeSpan Value
		{
			get { return value; }
			set
			{
				this.value= value;
				change= true;
			}
		}

		/// <summary>
		/// Reading formats the V entry; writing parses it back with the same format and sets
		/// change.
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
			return new DataValueTimeSpan(this);
		}

		/// <summary>
		/// Base state is copied before the cast, so if target is not a DataValueTimeSpan the
		/// InvalidCastException is caught and shown through MessageDialog, and the target keeps the
		/// base state already written.
		/// </summary>
		public override void CopyTo(DataValueExtBase target)
		{
			base.CopyTo(target);
			try
			{
				((DataValueTimeSpan)target).value= value;
			}
			catch(Exception e)
			{
				Exceptions.DataExceptions.MessageDialog(e.ToString(), "DataValuePrimitiveBase<T> [public override void CopyTo(DataValueExtBase target)]");
			}
		}
	}
}
