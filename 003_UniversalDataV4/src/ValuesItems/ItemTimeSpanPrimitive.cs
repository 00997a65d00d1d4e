using System;
using System.Xml.Serialization;

using UniversalDataV4.Constants.ConstantTypes;
using UniversalDataV4.Convert;
using UniversalDataV4.Exceptions;
using UniversalDataV4.Values;


//
// TimeSpanValueBase
//
namespace UniversalDataV4.ValuesItems
{
    public class ItemTimeSpanValueBase : ItemAnyValueBase
    {
        /// <summary>
        /// The TimeSpan is not serialised directly; it round-trips only through TimeSpanMillis in
        /// the "T" attribute.
        /// </summary>
        [XmlIgnore]
        public TimeSpan time;

        public ItemTimeSpanValueBase()
        { }

        public ItemTimeSpanValueBase(TimeSpan time)
        {
            this.time = time;
        }

        //
        // Factory
        //
        public static ItemTimeSpanValueBase GetInstance(EnumDataValueType type)
        {
            // An unknown code shows a dialog and leaves tp null, so the next line throws
            // ArgumentNullException.
            Type tp = null;
            switch (type)
            {
                case EnumDataValueType.ItmsTmsPrmBol: tp = typeof(ItemTimeSpanPrimitiveBool); break;
                case EnumDataValueType.ItmsTmsPrmByt: tp = typeof(ItemTimeSpanPrimitiveByte); break;
                case EnumDataValueType.ItmsTmsPrmI32: tp = typeof(ItemTimeSpanPrimitiveInt32); break;
                case EnumDataValueType.ItmsTmsPrmI64: tp = typeof(ItemTimeSpanPrimitiveInt64); break;
                case EnumDataValueType.ItmsTmsPrmDbl: tp = typeof(ItemTimeSpanPrimitiveDouble); break;
                case EnumDataValueType.ItmsTmsPrmStr: tp = typeof(ItemTimeSpanPrimitiveString); break;
                // The 2-D and 3-D point codes here need those point classes to derive from
                // ItemTimeSpanValueBase, or the cast after CreateInstance throws
                // InvalidCastException.
                case EnumDataValueType.ItmsTmsPnt2DBol: tp = typeof(ItemTimeSpanPoint2DBool); break;
                case EnumDataValueType.ItmsTmsPnt2DByt: tp = typeof(ItemTimeSpanPoint2DByte); break;
                case EnumDataValueType.ItmsTmsPnt2DI32: tp = typeof(ItemTimeSpanPoint2DInt32); break;
                case EnumDataValueType.ItmsTmsPnt2DI64: tp = typeof(ItemTimeSpanPoint2DInt64); break;
                case EnumDataValueType.ItmsTmsPnt2DDbl: tp = typeof(ItemTimeSpanPoint2DDouble); break;
                case EnumDataValueType.ItmsTmsPnt2DStr: tp = typeof(ItemTimeSpanPoint2DString); break;
                case EnumDataValueType.ItmsTmsPnt3DBol: tp = typeof(ItemTimeSpanPoint3DBool); break;
                case EnumDataValueType.ItmsTmsPnt3DByt: tp = typeof(ItemTimeSpanPoint3DByte); break;
                case EnumDataValueType.ItmsTmsPnt3DI32: tp = typeof(ItemTimeSpanPoint3DInt32); break;
                case EnumDataValueType.ItmsTmsPnt3DI64: tp = typeof(ItemTimeSpanPoint3DInt64); break;
                case EnumDataValueType.ItmsTmsPnt3DDbl: tp = typeof(ItemTimeSpanPoint3DDouble); break;
                case EnumDataValueType.ItmsTmsPnt3DStr: tp = typeof(ItemTimeSpanPoint3DString); break;
                default: DataExceptions.MessageDialog("Typ: " + type.ToString() + " neni podporvan\n[DateTimeAndValueBase.GetInstance]", "!!! ItemTimeSpanValueBase - GetInstance() !!!"); break;
            }

            // Create new instance
            ItemTimeSpanValueBase nv = (ItemTimeSpanValueBase)Activator.CreateInstance(tp);

            return nv;
        }

        //
        // Properties
        //
        [XmlAttribute("T")]
        public uint TimeSpanMillis
        {
            // The cast keeps whole milliseconds and wraps outside the uint range: 1.5 ms becomes
            // 1, and a negative span or one above about 49.7 days is not kept. For example, -1 ms
            // does not round-trip.
            get { return (uint)time.TotalMilliseconds; }
            // The setter can only restore spans from 0 to uint.MaxValue milliseconds, which is
            // about 49.7 days.
            set { time = TimeSpan.FromMilliseconds(value); }
        }

        public virtual double ValueAsDouble(int index)
        {
            // Returns 0 for every index unless a subclass overrides it.
            return 0;
        }
    }
}


//
// Primitive TimeSpan Value
//
namespace UniversalDataV4.ValuesItems
{
    public class ItemTimeSpanPrimitiveBase : ItemTimeSpanValueBase
    {
        public ItemTimeSpanPrimitiveBase()
        { }

        public ItemTimeSpanPrimitiveBase(TimeSpan time) :
            base(time)
        { }
    }
}
