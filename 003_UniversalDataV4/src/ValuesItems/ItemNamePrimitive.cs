/*
 * Items keyed by a string name, written as XML attribute "T", each carry one value of a primitive
 * type. GetInstance maps a value-type code to one of six concrete classes and builds it empty
 * through its parameterless constructor. ItemNamePrimitiveBase<T> fills the inherited converInfos
 * table with get/set delegates for "T" (Name) and "V" (value). ValueXml passes "V" to the
 * inherited ValueToString and ValueFromString, so the typed value travels as a string attribute.
 * ValueAsDouble gives a numeric view of the value.
 */
using System;
using System.Xml.Serialization;

using static UniversalDataV4.Constants.ConstantTypes;
using UniversalDataV4.Convert;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Values;


namespace UniversalDataV4.ValuesItems
{
    //
    // NAME ValueBase
    //
    public class ItemNameValueBase : ItemAnyValueBase
    {
        public ItemNameValueBase()
        { }

        public ItemNameValueBase(string name)
        {
            Name = name;
        }

        //
        // Factory
        //
        public static ItemNameValueBase GetInstance(EnumDataValueType type)
        {
            // tp stays null for any code without a case; if MessageDialog returns,
            // Activator.CreateInstance(null) then throws ArgumentNullException instead of
            // returning an item.
            Type tp = null;
            switch (type)
            {
                case EnumDataValueType.ItmsNamPrmBol: tp = typeof(ItemNamePrimitiveBool); break;
                case EnumDataValueType.ItmsNamPrmByt: tp = typeof(ItemNamePrimitiveByte); break;
                case EnumDataValueType.ItmsNamPrmI32: tp = typeof(ItemNamePrimitiveInt32); break;
                case EnumDataValueType.ItmsNamPrmI64: tp = typeof(ItemNamePrimitiveInt64); break;
                case EnumDataValueType.ItmsNamPrmDbl: tp = typeof(ItemNamePrimitiveDouble); break;
                case EnumDataValueType.ItmsNamPrmStr: tp = typeof(ItemNamePrimitiveString); break;
                // Example: ItmsNamPrmI32 selects ItemNamePrimitiveInt32, and the new item has a
                // null Name and whatever value its parameterless constructors leave, ready to be
                // filled afterwards.
                default: DataExceptions.MessageDialog("Typ: " + type.ToString() + " neni podporvan\n[NameAndValueBase.GetInstance]", "!!! ItemNameValueBase - GetInstance() !!!"); break;
            }

            // Create new instance
            return (ItemNameValueBase)Activator.CreateInstance(tp);
        }

        //
        // Properties
        //
        [XmlAttribute("T")]
        public string Name { set; get; }

        /// <summary>
        /// Returns 0 for every index here; ItemNamePrimitiveBase&lt;T&gt; overrides it to convert
        /// its single value and ignores index.
        /// </summary>
        public virtual double ValueAsDouble(int index)
        {
            return 0;
        }
    }


    //
    // NAME ValueBase Primitive
    //
    public class ItemNamePrimitiveBase : ItemNameValueBase
    {
        public ItemNamePrimitiveBase()
        {}

        public ItemNamePrimitiveBase(string name):
            base(name)
        { }
    }

    //
    // Values
    //
    public class ItemNamePrimitiveBase<T> : ItemNamePrimitiveBase
    {
        /// <summary>
        /// Kept out of direct XML handling because the value is written as the "V" string through
        /// ValueXml instead.
        /// </summary>
        [XmlIgnore]
        public T value;


        //
        // Construcors
        //
        public ItemNamePrimitiveBase()
        { }

        public ItemNamePrimitiveBase(string name) : base(name)
        { }
        
        /// <summary>
        /// Name is not set, so it stays null.
        /// </summary>
        public ItemNamePrimitiveBase(T value)
        {
            this.value = value;
        }
        public ItemNamePrimitiveBase(T value, string name):
            base(name)
        {
            this.value = value;
        }


        //
        // Init Info
        //
        protected override void InitExt()
        {
            // The two entries link the names "T" and "V" to delegates that read and write Name and
            // value. The type entry tells the converter what to parse into. A setter given an
            // object of another type fails at the cast, for example a boxed int for a long T
            // throws InvalidCastException, and null for a value-type T throws
            // NullReferenceException.
            converInfos = new ConverInfo[]
            {
                // "T" : Name
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Default, nameValue = "T", type = typeof(string),
                    delegateGetValue = () => { return Name; },                                 // Get Event
                    delegateSetValue = (object valueObj) => { Name = (string)valueObj; } },    // Set Event
                    
                // "V" : Value
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Value, nameValue = "V", type = typeof(T),
                    delegateGetValue = () => { return value; },                                // Get Event
                    delegateSetValue = (object valueObj) => { value = (T)valueObj; } } ,      // Set Event
            };
        }

        //
        // Properties
        //
        [XmlAttribute("V")]
        public string ValueXml
        {
            // Inside this setter, value is the incoming XML string, not the field; the string goes
            // to the "V" entry, whose delegate stores the converted result in the field.
            set { ValueFromString("V", value, DataConvert.EnumStringFormat.XmlSmall); }
            get { string res; ValueToString("V", out res, DataConvert.EnumStringFormat.XmlSmall); return res; }
        }

        //
        // Base Value
        //
        public override double ValueAsDouble(int index)
        {
            return System.Convert.ToDouble(value);
        }
    }


    public class ItemNamePrimitiveBool : ItemNamePrimitiveBase<bool>
    {
        public ItemNamePrimitiveBool()
        { }

        public ItemNamePrimitiveBool(bool value) :
            base(value)
        { }

        public ItemNamePrimitiveBool(bool value, string name) :
            base(value, name)
        { }
    }

    public class ItemNamePrimitiveByte : ItemNamePrimitiveBase<byte>
    {
        public ItemNamePrimitiveByte()
        { }
        public ItemNamePrimitiveByte(byte value) :
            base(value)
        { }

        public ItemNamePrimitiveByte(byte value, string name) :
            base(value, name)
        { }
    }

    public class ItemNamePrimitiveInt32 : ItemNamePrimitiveBase<int>
    {
        public ItemNamePrimitiveInt32()
        { }

        public ItemNamePrimitiveInt32(int value) :
            base(value)
        { }

        public ItemNamePrimitiveInt32(int value, string name) :
            base(value, name)
        { }
    }

    public class ItemNamePrimitiveInt64 : ItemNamePrimitiveBase<long>
    {
        public ItemNamePrimitiveInt64()
        { }

        public ItemNamePrimitiveInt64(long value) :
            base(value)
        { }

        public ItemNamePrimitiveInt64(long value, string name) :
            base(value, name)
        { }
    }

    public class ItemNamePrimitiveDouble : ItemNamePrimitiveBase<double>
    {
        public ItemNamePrimitiveDouble()
        { }

        public ItemNamePrimitiveDouble(double value) :
            base(value)
        { }

        public ItemNamePrimitiveDouble(double value, string name) :
            base(value, name)
        { }
    }

    public class ItemNamePrimitiveString : ItemNamePrimitiveBase<string>
    {
        public ItemNamePrimitiveString()
        { }

        /// <summary>
        /// With T as string, a plain base(value) would bind to the (string name) constructor,
        /// because string is more specific than T, and store the text as Name; passing null as name
        /// selects the (value, name) overload, so the text lands in value and Name stays null.
        /// </summary>
        public ItemNamePrimitiveString(string value) :
            base(value, null)
        { }

        public ItemNamePrimitiveString(string value, string name) :
            base(value, name)
        { }
    }
}
