/*
 * Defines the persisted application settings under the XML element names given by the attributes,
 * plus runtime-only calibration fields that are excluded from saving. The orientation enum packs
 * one direction flag per sensor axis into separate bit ranges, and its 24 named members are the
 * sums for each mounting.
 */
using System.Xml.Serialization;
using static XUtils.Math.Everage;

namespace Sensors.Setup
{
    public class SensorsAppSetup
    {
        /// <summary>
        /// X flags use bits 1-6 (2 to 64), Y flags bits 8-13 (256 to 8192) and Z flags bits 16-21
        /// (65536 to 2097152). A sum therefore never carries between axes, and each axis can be
        /// recovered by masking its range.
        /// </summary>
        public enum EnumOrientation : uint
        {
            _Xfront = 1 * 2,
            _Xback = 2 * 2,
            _Xleft = 4 * 2,
            _Xright = 8 * 2,
            _Xup = 16 * 2,
            _Xdown = 32 * 2,
            _Yfront = 256 * 1,
            _Yback = 256 * 2,
            _Yleft = 256 * 4,
            _Yright = 256 * 8,
            _Yup = 256 * 16,
            _Ydown = 256 * 32,
            _Zfront = 65536 * 1,
            _Zback = 65536 * 2,
            _Zleft = 65536 * 4,
            _Zright = 65536 * 8,
            _Zup = 65536 * 16,
            _Zdown = 65536 * 32,


            /// <summary>
            /// Example: 2 + 1024 + 1048576 = 1049602. This is the default orientation and the
            /// identity case in the device remap.
            /// </summary>
            XfrontYleftZup = _Xfront + _Yleft + _Zup,
            XleftYbackZup = _Xleft + _Yback + _Zup,
            XbackYrightZup = _Xback + _Yright + _Zup,
            XrightYfrontZup = _Xright + _Yfront + _Zup,

            XfrontYrightZdown = _Xfront + _Yright + _Zdown,
            XleftYfrontZdown = _Xleft + _Yfront + _Zdown,
            XbackYleftZdown = _Xback + _Yleft + _Zdown,
            XrightYbackZdown = _Xright + _Yback + _Zdown,

            XupYfrontZleft = _Xup + _Yfront + _Zleft,
            XupYleftZback = _Xup + _Yleft + _Zback,
            XupYbackZright = _Xup + _Yback + _Zright,
            XupYrightZfront = _Xup + _Yright + _Zfront,

            XdownYfrontZright= _Xdown + _Yfront + _Zright,
            XdownYleftZfront= _Xdown + _Yleft + _Zfront,
            XdownYbackZleft= _Xdown + _Yback + _Zleft,
            XdownYrightZback= _Xdown + _Yright + _Zback,

            XfrontYupZright= _Xfront + _Yup + _Zright,
            XleftYupZfront= _Xleft + _Yup + _Zfront,
            XbackYupZleft= _Xback + _Yup + _Zleft,
            XrightYupZback= _Xright + _Yup + _Zback,

            XfrontYdownZleft= _Xfront + _Ydown + _Zleft,
            XleftYdownZback= _Xleft + _Ydown + _Zback,
            XbackYdownZright= _Xback + _Ydown + _Zright,
            XrightYdownZfront= _Xright + _Ydown + _Zfront
        }


        #region Data setup
        [XmlElement("DeviceName")]
        public string DeviceName { get; set; } = "---";

        /// <summary>
        /// Serialized by member name, so renaming an enum member stops existing files from loading
        /// this value.
        /// </summary>
        [XmlElement("Orientation")]
        public EnumOrientation sensorOrientation = EnumOrientation.XfrontYleftZup;

        /// <summary>
        /// Passed to the device as an argument during each Start.
        /// </summary>
        [XmlElement("SensorSpeed")]
        public int sensorSpeed = 50; //ms

        [XmlElement("QueueEnable")]
        public bool queueEnable = false;

        [XmlElement("QueueItems")]
        public int queueItems = 50;

        [XmlElement("EverageType")]
        public EnumEverageType everageType = EnumEverageType.SimpleAvarageWin;

        [XmlElement("EverageCount")]
        public int everageCount = 10;
        
        [XmlElement("ButtonStart")]
        public int buttonStartTimeTo = 1000; //ms
        [XmlElement("ButtonCalib")]
        public int buttonCalibTimeFrom = 1000; //ms

        [XmlElement("RangeMin")]
        public int rangeMin = -50; //deg
        [XmlElement("RangeCenter")]
        public int rangeCenter = 0; //deg
        [XmlElement("RangeMax")]
        public int rangeMax = 50; //deg

		[XmlElement("ExtUnitCalibEnable")]
		public bool extUnitCalibEnable = true;

		/// <summary>
		/// Stored files use the element name, not the field name, so changing the element name
		/// would make saved files fall back to the default of 50.
		/// </summary>
		[XmlElement("AngleDivideXY")]
        public int range3D = 50; //deg

        [XmlElement("TestItems")]
        public int testItems = 10000;

        /// <summary>
        /// Fields marked XmlIgnore are not written out; on each load they start again from these
        /// initializers.
        /// </summary>
        [XmlIgnore]
        public bool sensorOpened = false;
		[XmlIgnore]
		public bool CalibRange01Yes = false;
		//Kalibrace roviny:
		[XmlIgnore]
		public bool CalibMagYes = false;
		[XmlIgnore]
		public double CalibMagCenterX = 0;
		[XmlIgnore]
		public double CalibMagCenterY = 0;
		[XmlIgnore]
		public double CalibMagScaleX = 1;
		[XmlIgnore]
		public double CalibMagScaleY = 1;
		#endregion
	}
}
