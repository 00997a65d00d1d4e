/*
 * Each class here pairs one primitive value with a System.DateTime stamp: bool, byte, int, long,
 * double and string first, then sbyte, short, ushort, uint, ulong and float. The classes add only
 * constructors, which write the inherited value and time fields; storage, serialization and
 * conversion come from ItemDatePrimitiveBase<T>. The one-argument constructor stamps the item with
 * the moment it is built. The two-argument one keeps the caller's stamp unchanged. The
 * parameterless one writes neither field.
 */
using UniversalDataV4.Convert;


namespace UniversalDataV4.ValuesItems
{
    // BOOL
    public class ItemDateTimePrimitiveBool : ItemDatePrimitiveBase<bool>
    {
        /// <summary>
        /// Writes neither field, so value and time keep whatever ItemDatePrimitiveBase&lt;bool&gt;
        /// sets them to; the same holds for every parameterless constructor below.
        /// </summary>
        public ItemDateTimePrimitiveBool()
        { }

        public ItemDateTimePrimitiveBool(bool value)
        {
            this.value = value;
            // DateTime.Now is local wall-clock time with Kind Local, so stamps move with time-zone
            // and daylight-saving changes; the two-argument overload is the way to store a UTC or
            // otherwise fixed stamp.
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveBool(bool value, System.DateTime dateTime)
        {
            this.value = value;
            // The stamp is stored exactly as passed, Kind included, with no conversion, so an item
            // rebuilt from stored data keeps its original time rather than the time it was
            // rebuilt.
            this.time = dateTime;
        }

    }

    // BYTE
    public class ItemDateTimePrimitiveByte : ItemDatePrimitiveBase<byte>
    {
        public ItemDateTimePrimitiveByte()
        { }

        public ItemDateTimePrimitiveByte(byte value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveByte(byte value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // Int32
    public class ItemDateTimePrimitiveInt32 : ItemDatePrimitiveBase<int>
    {
        public ItemDateTimePrimitiveInt32()
        { }

        public ItemDateTimePrimitiveInt32(int value)
        {
            this.value = value;
            // Each stamping constructor reads the clock on its own, so two items built back to
            // back may get equal or different stamps depending on the clock's resolution.
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveInt32(int value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // Int64
    public class ItemDateTimePrimitiveInt64 : ItemDatePrimitiveBase<long>
    {
        public ItemDateTimePrimitiveInt64()
        { }

        public ItemDateTimePrimitiveInt64(long value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveInt64(long value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // Double
    public class ItemDateTimePrimitiveDouble : ItemDatePrimitiveBase<double>
    {
        public ItemDateTimePrimitiveDouble()
        { }

        public ItemDateTimePrimitiveDouble(double value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveDouble(double value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // String
    public class ItemDateTimePrimitiveString : ItemDatePrimitiveBase<string>
    {
        public ItemDateTimePrimitiveString()
        { }

        public ItemDateTimePrimitiveString(string value)
        {
            // A null string is stored as it is; nothing here checks it.
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveString(string value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }


    //
    // V4 - NET FW 4.5
    //


    // Int8
    public class ItemDateTimePrimitiveInt8 : ItemDatePrimitiveBase<sbyte>
    {
        public ItemDateTimePrimitiveInt8()
        { }

        /// <summary>
        /// sbyte covers -128 to 127, where byte above covers 0 to 255.
        /// </summary>
        public ItemDateTimePrimitiveInt8(sbyte value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveInt8(sbyte value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // Int16
    public class ItemDateTimePrimitiveInt16 : ItemDatePrimitiveBase<short>
    {
        public ItemDateTimePrimitiveInt16()
        { }

        public ItemDateTimePrimitiveInt16(short value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveInt16(short value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // UInt16
    public class ItemDateTimePrimitiveUInt16 : ItemDatePrimitiveBase<ushort>
    {
        public ItemDateTimePrimitiveUInt16()
        { }

        public ItemDateTimePrimitiveUInt16(ushort value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveUInt16(ushort value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // UInt32
    public class ItemDateTimePrimitiveUInt32 : ItemDatePrimitiveBase<uint>
    {
        public ItemDateTimePrimitiveUInt32()
        { }

        public ItemDateTimePrimitiveUInt32(uint value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveUInt32(uint value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // UInt64
    public class ItemDateTimePrimitiveUInt64 : ItemDatePrimitiveBase<ulong>
    {
        public ItemDateTimePrimitiveUInt64()
        { }

        public ItemDateTimePrimitiveUInt64(ulong value)
        {
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveUInt64(ulong value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }

    // Math.Single
    public class ItemDateTimePrimitiveSingle : ItemDatePrimitiveBase<float>
    {
        public ItemDateTimePrimitiveSingle()
        { }

        public ItemDateTimePrimitiveSingle(float value)
        {
            // float keeps about seven significant digits, so for example 16777217 is stored as
            // 16777216.
            this.value = value;
            this.time = System.DateTime.Now;
        }

        public ItemDateTimePrimitiveSingle(float value, System.DateTime dateTime)
        {
            this.value = value;
            this.time = dateTime;
        }

    }
}
