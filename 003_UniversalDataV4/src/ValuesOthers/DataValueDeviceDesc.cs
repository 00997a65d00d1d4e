/*
 * Describes a device with three text fields and four ushort fields, all auto-properties that
 * XmlSerializer skips. InitExt exposes each one as a converter entry keyed by its property name,
 * with get and set delegates around the property.
 */
using System;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;
using System.Xml.Serialization;
using UniversalDataV4.Constants;

namespace UniversalDataV4.ValuesOthers
{
	public class DataValueDeviceDesc: DataValueExtBase
	{
		public DataValueDeviceDesc()
			: base(ConstantTypes.EnumDataValueType.DevDsc) {}

		public DataValueDeviceDesc(string name)
			: base(ConstantTypes.EnumDataValueType.DevDsc, name) {}
 
		/// <summary>
		/// Setting any of these seven auto-properties leaves change untouched, unlike the property
		/// setters in the other value classes.
		/// </summary>
		[XmlIgnore()]
		public string Manuf { get; set; }

		[XmlIgnore()]
		public string Product { get; set; }

		[XmlIgnore()]
		public string Model { get; set; }

		/// <summary>
		/// The four ushort fields each range from 0 to 65535 and default to 0.
		/// </summary>
		[XmlIgnore()]
		public ushort ResX { get; set; }

		[XmlIgnore()]
		public ushort ResY { get; set; }

		[XmlIgnore()]
		public ushort SizeX { get; set; }

		[XmlIgnore()]
		public ushort SizeY { get; set; }

		/// <summary>
		/// The set delegates use unboxing casts, so the object handed in must already be exactly a
		/// string or a UInt16; a boxed int passed for ResX throws InvalidCastException. A null
		/// passes the string casts but makes the UInt16 unboxing throw NullReferenceException.
		/// </summary>
		protected override void InitExt() 
		{
			converInfos=
				new ConverInfo[] 
			{
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "Manuf", type= typeof(string), delegateGetValue= delegate { return Manuf; }, delegateSetValue= delegate(System.Object valueObj) { Manuf = (System.String)valueObj; } },
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "Product", type= typeof(string), delegateGetValue= delegate { return Product; }, delegateSetValue= delegate(System.Object valueObj) { Product = (System.String)valueObj; } },
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "Model", type= typeof(string), delegateGetValue= delegate { return Model; }, delegateSetValue= delegate(System.Object valueObj) { Model = (System.String)valueObj; } },
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "ResX", type= typeof(ushort), delegateGetValue= delegate { return ResX; }, delegateSetValue= delegate(System.Object valueObj) { ResX = (System.UInt16)valueObj; } },
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "ResY", type= typeof(ushort), delegateGetValue= delegate { return ResY; }, delegateSetValue= delegate(System.Object valueObj) { ResY = (System.UInt16)valueObj; } },
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "SizeX", type= typeof(ushort), delegateGetValue= delegate { return SizeX; }, delegateSetValue= delegate(System.Object valueObj) { SizeX = (System.UInt16)valueObj; } },
				new ConverInfo() { dataType= ConverInfo.EnumValueType.Value, nameValue= "SizeY", type= typeof(ushort), delegateGetValue= delegate { return SizeY; }, delegateSetValue= delegate(System.Object valueObj) { SizeY = (System.UInt16)valueObj; } }
			}; 
		}
	}
}
