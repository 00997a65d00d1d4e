/*
 * Items keyed by a long number, written directly as XML attribute "T", carry either one primitive
 * value or a three-part point of one type. GetInstance maps a value-type code to a concrete class
 * and builds it empty. Each generic base fills the inherited converInfos table with get/set
 * delegates: "T" and "V" for single values, and "T", "Vx", "Vy" and "Vz" for points. The XML
 * string properties pass those keys to ValueToString and ValueFromString. ValueAsDouble gives a
 * numeric view, where index picks the point axis and is ignored for single values.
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
    // NumberValueBase
    //
    public class ItemNumberValueBase : ItemAnyValueBase
    {
        public ItemNumberValueBase()
        { }

        public ItemNumberValueBase(long number)
        {
            Number = number;
        }

        //
        // Factory
        //
        public static ItemNumberValueBase GetInstance(EnumDataValueType type)
        {
            // tp stays null for codes without a case, and CreateInstance(null) then throws
            // ArgumentNullException once the dialog returns.
            Type tp = null;
            switch (type)
            {
                case EnumDataValueType.ItmsNumPrmBol: tp = typeof(ItemNumberPrimitiveBool); break;
                case EnumDataValueType.ItmsNumPrmByt: tp = typeof(ItemNumberPrimitiveByte); break;
                case EnumDataValueType.ItmsNumPrmI32: tp = typeof(ItemNumberPrimitiveInt32); break;
                case EnumDataValueType.ItmsNumPrmI64: tp = typeof(ItemNumberPrimitiveInt64); break;
                case EnumDataValueType.ItmsNumPrmDbl: tp = typeof(ItemNumberPrimitiveDouble); break;
                case EnumDataValueType.ItmsNumPrmStr: tp = typeof(ItemNumberPrimitiveString); break;
                // Only the Int32 and Double point classes have codes here; the Bool, Byte, Int64
                // and String point classes can only be built directly through their constructors.
                case EnumDataValueType.ItmsNumPnt3DI32: tp = typeof(ItemNumberPoint3DInt32); break;
                case EnumDataValueType.ItmsNumPnt3DDbl: tp = typeof(ItemNumberPoint3DDouble); break;
                default: DataExceptions.MessageDialog("Typ: " + type.ToString() + " neni podporvan\n[NumberAndValueBase.GetInstance]", "!!! ItemNumberValueBase - GetInstance() !!!"); break;
            }

            // Create new instance
            return (ItemNumberValueBase)Activator.CreateInstance(tp);
        }

        //
        // Properties
        //
        [XmlAttribute("T")]
        public long Number { set; get; }

        /// <summary>
        /// Returns 0 for any index; the single-value and point bases override it.
        /// </summary>
        public virtual double ValueAsDouble(int index)
        {
            return 0;
        }
    }


    //
    // NAME ValueBase Primitive
    //
    public class ItemNumberPrimitiveBase : ItemNumberValueBase
    {
        public ItemNumberPrimitiveBase()
        { }

        public ItemNumberPrimitiveBase(long number) :
            base(number)
        { }
    }

    //
    // Values
    //
    public class ItemNumberPrimitiveBase<T> : ItemNumberPrimitiveBase
    {
        /// <summary>
        /// Kept out of direct XML handling; it is written as the "V" string by ValueXml.
        /// </summary>
        [XmlIgnore]
        public T value;

        //
        // Construcors
        //
        public ItemNumberPrimitiveBase(): base()
        { }

        public ItemNumberPrimitiveBase(long number) : base(number)
        { }

        /// <summary>
        /// Number is not set, so it keeps its default of 0.
        /// </summary>
        public ItemNumberPrimitiveBase(T value)
        {
            this.value = value;
        }
        public ItemNumberPrimitiveBase(T value, long number):
            base(number)
        {
            this.value = value;
        }


        //
        // Init Info
        //
        protected override void InitExt()
        {
            // The "T" setter unboxes with (long), so it needs a boxed long exactly; a boxed int
            // throws InvalidCastException. The "V" entry is typed typeof(T), so parsing targets
            // the item's own value type.
            converInfos = new ConverInfo[]
            {
                // "T" : Name
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Default, nameValue = "T", type = typeof(long),
                    delegateGetValue = () => { return Number; },                                 // Get Event
                    delegateSetValue = (object valueObj) => { Number = (long)valueObj; } },    // Set Event
                    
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
            // value here is the setter's incoming string, not the field; the "V" delegate stores
            // the converted result.
            set { ValueFromString("V", value, DataConvert.EnumStringFormat.XmlSmall); }
            get { string res; ValueToString("V", out res, DataConvert.EnumStringFormat.XmlSmall); return res; }
        }

        //
        // Base Value
        //
        public override double ValueAsDouble(int index)
        {
            // Converting to double loses precision for large long values: 9007199254740993 becomes
            // 9007199254740992.0. Booleans give 1.0 or 0.0, and strings are parsed with the
            // current culture.
            return System.Convert.ToDouble(value);
        }
    }


    public class ItemNumberPrimitiveBool : ItemNumberPrimitiveBase<bool>
    {
        public ItemNumberPrimitiveBool()
        { }

        public ItemNumberPrimitiveBool(bool value) :
            base(value)
        { }

        public ItemNumberPrimitiveBool(bool value, long number) :
            base(value, number)
        { }
    }

    public class ItemNumberPrimitiveByte : ItemNumberPrimitiveBase<byte>
    {
        public ItemNumberPrimitiveByte()
        { }
        public ItemNumberPrimitiveByte(byte value) :
            base(value)
        { }

        public ItemNumberPrimitiveByte(byte value, long number) :
            base(value, number)
        { }
    }

    public class ItemNumberPrimitiveInt32 : ItemNumberPrimitiveBase<int>
    {
        public ItemNumberPrimitiveInt32()
        { }

        public ItemNumberPrimitiveInt32(int value) :
            base(value)
        { }

        public ItemNumberPrimitiveInt32(int value, long number) :
            base(value, number)
        { }
    }

    public class ItemNumberPrimitiveInt64 : ItemNumberPrimitiveBase<long>
    {
        public ItemNumberPrimitiveInt64()
        { }

        public ItemNumberPrimitiveInt64(long value) :
            base(value)
        { }

        public ItemNumberPrimitiveInt64(long value, long number) :
            base(value, number)
        { }
    }

    public class ItemNumberPrimitiveDouble : ItemNumberPrimitiveBase<double>
    {
        public ItemNumberPrimitiveDouble()
        { }

        public ItemNumberPrimitiveDouble(double value) :
            base(value)
        { }

        public ItemNumberPrimitiveDouble(double value, long number) :
            base(value, number)
        { }
    }

    public class ItemNumberPrimitiveString : ItemNumberPrimitiveBase<string>
    {
        public ItemNumberPrimitiveString()
        { }

        /// <summary>
        /// With T as string, the base overloads take long and T, so the string binds to value
        /// without any ambiguity.
        /// </summary>
        public ItemNumberPrimitiveString(string value) :
            base(value)
        { }

        public ItemNumberPrimitiveString(string value, long number) :
            base(value, number)
        { }
    }




    //
    // NumberValueBase
    //
    public class ItemNumberPoint3DBase : ItemNumberValueBase
    {
        public ItemNumberPoint3DBase() : base()
        { }

        public ItemNumberPoint3DBase(long number): base(number)
        { }
    }

    //
    // Values
    //
    public class ItemNumberPoint3DBase<T> : ItemNumberPoint3DBase
    {
        /// <summary>
        /// The three axis values are kept out of direct XML handling; they are written as the "Vx",
        /// "Vy" and "Vz" strings.
        /// </summary>
        [XmlIgnore]
        public T valueX, valueY, valueZ;

        //
        // Construcors
        //
        public ItemNumberPoint3DBase() : base()
        { }

        /// <summary>
        /// Number is not set and stays 0.
        /// </summary>
        public ItemNumberPoint3DBase(T valueX, T valueY, T valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DBase(long number):
            base(number)
        { }

        public ItemNumberPoint3DBase(T valueX, T valueY, T valueZ, long number):
            base(number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }


        //
        // Init Info
        //
        protected override void InitExt()
        {
            // Unlike the single-value table, "T" is tagged EnumValueType.Value here, so all four
            // entries carry the Value tag. The three axis entries share typeof(T), so every
            // component converts the same way.
            converInfos = new ConverInfo[]
            {
                // "T" : Name
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Value, nameValue = "T", type = typeof(long),
                    delegateGetValue = () => { return Number; },                                 // Get Event
                    delegateSetValue = (object valueObj) => { Number = (long)valueObj; } },    // Set Event
                    
                // "Vx" : Value
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Value, nameValue = "Vx", type = typeof(T),
                    delegateGetValue = () => { return valueX; },                                // Get Event
                    delegateSetValue = (object valueObj) => { valueX = (T)valueObj; } } ,      // Set Event
                
                // "Vy" : Value
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Value, nameValue = "Vy", type = typeof(T),
                    delegateGetValue = () => { return valueY; },                                // Get Event
                    delegateSetValue = (object valueObj) => { valueY = (T)valueObj; } } ,      // Set Event
                    
                // "Vz" : Value
                new ConverInfo() { dataType = ConverInfo.EnumValueType.Value, nameValue = "Vz", type = typeof(T),
                    delegateGetValue = () => { return valueZ; },                                // Get Event
                    delegateSetValue = (object valueObj) => { valueZ = (T)valueObj; } } ,      // Set Event
            };
        }

        //
        // Properties
        //
        [XmlAttribute("Vx")]
        public string ValueXXml
        {
            // The incoming string goes only to the "Vx" entry; the Y and Z axes have their own
            // properties, and setting one leaves the others untouched.
            set { ValueFromString("Vx", value, DataConvert.EnumStringFormat.XmlSmall); }
            get {
                string res;
                ValueToString("Vx", out res, DataConvert.EnumStringFormat.XmlSmall);
                return res;
            }
        }

        [XmlAttribute("Vy")]
        public string ValueYXml
        {
            set { ValueFromString("Vy", value, DataConvert.EnumStringFormat.XmlSmall); }
            get {
                string res;
                ValueToString("Vy", out res, DataConvert.EnumStringFormat.XmlSmall);
                return res;
            }
        }

        [XmlAttribute("Vz")]
        public string ValueZXml
        {
            set { ValueFromString("Vz", value, DataConvert.EnumStringFormat.XmlSmall); }
            get {
                string res;
                ValueToString("Vz", out res, DataConvert.EnumStringFormat.XmlSmall);
                return res;
            }
        }

        //
        // Base Value
        //
        public override double ValueAsDouble(int index)
        {
            // index selects the axis: for the point (3, 4, 5), index 1 gives 4.0. Any index
            // outside 0 to 2, negative ones included, gives 0.
            switch (index)
            {
                case 0:
                    return System.Convert.ToDouble(valueX);
                case 1:
                    return System.Convert.ToDouble(valueY);
                case 2:
                    return System.Convert.ToDouble(valueZ);
            }
            return 0;
        }
    }


    public class ItemNumberPoint3DBool : ItemNumberPoint3DBase<bool>
    {
        public ItemNumberPoint3DBool()
        { }

        /// <summary>
        /// The fields are assigned here rather than chained to the base's three-value constructor;
        /// the result is the same, with Number left at 0.
        /// </summary>
        public ItemNumberPoint3DBool(bool valueX, bool valueY, bool valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DBool(bool valueX, bool valueY, bool valueZ, long number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
            // Number is set through the inherited property after the parameterless base
            // constructors have run.
            Number = number;
        }
    }

    public class ItemNumberPoint3DByte : ItemNumberPoint3DBase<byte>
    {
        public ItemNumberPoint3DByte()
        { }

        public ItemNumberPoint3DByte(byte valueX, byte valueY, byte valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DByte(byte valueX, byte valueY, byte valueZ, long number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
            Number = number;
        }
    }

    public class ItemNumberPoint3DInt32 : ItemNumberPoint3DBase<int>
    {
        public ItemNumberPoint3DInt32()
        { }

        public ItemNumberPoint3DInt32(int valueX, int valueY, int valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DInt32(int valueX, int valueY, int valueZ, long number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
            Number = number;
        }
    }

    public class ItemNumberPoint3DInt64 : ItemNumberPoint3DBase<long>
    {
        public ItemNumberPoint3DInt64()
        { }

        public ItemNumberPoint3DInt64(long valueX, long valueY, long valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DInt64(long valueX, long valueY, long valueZ, long number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
            Number = number;
        }
    }

    public class ItemNumberPoint3DDouble : ItemNumberPoint3DBase<double>
    {
        public ItemNumberPoint3DDouble()
        { }

        public ItemNumberPoint3DDouble(double valueX, double valueY, double valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DDouble(double valueX, double valueY, double valueZ, long number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
            Number = number;
        }
    }

    public class ItemNumberPoint3DString : ItemNumberPoint3DBase<string>
    {
        public ItemNumberPoint3DString()
        { }

        /// <summary>
        /// A null component converts to 0 in ValueAsDouble, and a non-numeric one throws
        /// FormatException there.
        /// </summary>
        public ItemNumberPoint3DString(string valueX, string valueY, string valueZ)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
        }

        public ItemNumberPoint3DString(string valueX, string valueY, string valueZ, long number)
        {
            this.valueX = valueX;
            this.valueY = valueY;
            this.valueZ = valueZ;
            Number = number;
        }
    }
}
