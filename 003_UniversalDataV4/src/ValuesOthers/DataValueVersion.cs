/*
 * Stores a four-part version as bytes, so each part ranges from 0 to 255. InitExt names the parts
 * M, N, B and R in converter entries. The XML attribute properties and ToString reach the fields
 * only through those entries, by name, while Major through Revision set the fields directly and
 * mark the object changed. Clone copies all four parts through the copy constructor.
 */
using System;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;
using System.Xml.Serialization;

namespace UniversalDataV4.ValuesOthers
{
	public class DataValueVersion: DataValueExtBase
	{
		protected byte major= 0;
		protected byte minor= 0;
		protected byte build= 0;
		protected byte revision= 0;

		public DataValueVersion()
			: base(Constants.ConstantTypes.EnumDataValueType.Version) {}

		public DataValueVersion(string name)
			: base(Constants.ConstantTypes.EnumDataValueType.Version, name) {}

		public DataValueVersion(string name, byte major, byte minor, byte build, byte revision)
			: base(Constants.ConstantTypes.EnumDataValueType.Version, name)
		{
			this.major= major;
			this.minor= minor;
			this.build= build;
			this.revision= revision;
		}

		/// <summary>
		/// Copies the base state, then each of the four parts.
		/// </summary>
		public DataValueVersion(DataValueVersion source)
			: base(source)
		{
			major= source.major;
			minor= source.minor;
			build= source.build;
			revision= source.revision;
		}

		/// <summary>
		/// The entry names must match the strings passed to ValueToString and ValueFromString
		/// below; N stands for minor, not M.
		/// </summary>
		protected override void InitExt()
		{
			converInfos= new ConverInfo[]
			{
				new ConverInfo()
				{
					dataType= ConverInfo.EnumValueType.Value,
					nameValue= "M",
					type= typeof(byte),
					delegateGetValue= delegate { return major; },
					delegateSetValue= delegate(System.Object valueObj) { major= (System.Byte)valueObj; }
				},
				new ConverInfo()
				{
					dataType= ConverInfo.EnumValueType.Value,
					nameValue= "N",
					type= typeof(byte),
					delegateGetValue= delegate { return minor; },
					delegateSetValue= delegate(System.Object valueObj) { minor= (System.Byte)valueObj; }
				},
				new ConverInfo()
				{
					dataType= ConverInfo.EnumValueType.Value,
					nameValue= "B",
					type= typeof(byte),
					delegateGetValue= delegate { return build; },
					delegateSetValue= delegate(System.Object valueObj) { build= (System.Byte)valueObj; }
				},
				new ConverInfo()
				{
					dataType= ConverInfo.EnumValueType.Value,
					nameValue= "R",
					type= typeof(byte),
					delegateGetValue= delegate { return revision; },
					delegateSetValue= delegate(System.Object valueObj) { revision= (System.Byte)valueObj; }
				}
			};
		}

		/// <summary>
		/// Each part setter stores the byte and sets change, so edits made this way are marked as
		/// changes.
		/// </summary>
		[XmlIgnore()]
		public byte Major
		{
			get { return major; }
			set
			{
				major= value;
				change= true;
			}
		}

		[XmlIgnore()]
		public byte Minor
		{
			get { return minor; }
			set
			{
				minor= value;
				change= true;
			}
		}

		[XmlIgnore()]
		public byte Build
		{
			get { return build; }
			set
			{
				build= value;
				change= true;
			}
		}

		[XmlIgnore()]
		public byte Revision
		{
			get { return revision; }
			set
			{
				revision= value;
				change= true;
			}
		}

		/// <summary>
		/// Writing goes out in XmlSmall form, but reading parses with Default format and, unlike
		/// the part setters, leaves change as it is.
		/// </summary>
		[XmlAttribute("M")]
		public string MajorXml
		{
			get
			{
				string backValue;
				ValueToString("M", out backValue, DataConvert.EnumStringFormat.XmlSmall);
				return backValue;
			}
			set { ValueFromString("M", value, DataConvert.EnumStringFormat.Default); }
		}

		[XmlAttribute("N")]
		public string MinorXml
		{
			get
			{
				string backValue;
				ValueToString("N", out backValue, DataConvert.EnumStringFormat.XmlSmall);
				return backValue;
			}
			set { ValueFromString("N", value, DataConvert.EnumStringFormat.Default); }
		}

		[XmlAttribute("B")]
		public string BuildXml
		{
			get
			{
				string backValue;
				ValueToString("B", out backValue, DataConvert.EnumStringFormat.XmlSmall);
				return backValue;
			}
			set { ValueFromString("B", value, DataConvert.EnumStringFormat.Default); }
		}

		[XmlAttribute("R")]
		public string RevXml
		{
			get
			{
				string backValue;
				ValueToString("R", out backValue, DataConvert.EnumStringFormat.XmlSmall);
				return backValue;
			}
			set { ValueFromString("R", value, DataConvert.EnumStringFormat.Default); }
		}

		/// <summary>
		/// ToStringStart runs before anything is appended to sb, and ToStringEnd before sb is read.
		/// </summary>
		public override string ToString()
		{
			ToStringStart();

			// Each part is formatted in Info form through its entry, read in M, N, B, R order.
			string s1; ValueToString("M", out s1, DataConvert.EnumStringFormat.Info);
			string s2; ValueToString("N", out s2, DataConvert.EnumStringFormat.Info);
			string s3; ValueToString("B", out s3, DataConvert.EnumStringFormat.Info);
			string s4; ValueToString("R", out s4, DataConvert.EnumStringFormat.Info);

			sb.Append("Value = ").Append(s1).Append(".").Append(s2).Append(".").Append(s3).Append(".").Append(s4).Append(", ");

			ToStringEnd();
			return sb.ToString();
		}

		public override DataValueExtBase Clone()
		{
			return new DataValueVersion(this);
		}
	}
}
