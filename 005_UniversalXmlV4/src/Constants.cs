/*
 * Holds the shared settings of the XML store: attribute and element names, file extensions, time
 * formats, file-name patterns and two culture objects. The static constructor builds the cultures
 * once, before first use. The serializers format and parse numbers with cultureInfoDefault, so
 * written and read text match. EnumStoreValuesType selects where field values are stored.
 */
using System;
using System.Globalization; 

namespace UniversalXmlV4
{
    public static class Constants
    {
        public static CultureInfo cultureInfo;
        public static CultureInfo cultureInfoDefault = null;
        public const string fileBaseExtension = "xml";
        public const string fileDataExtension = "dat";
        public const string fileCommentExtension = "cmt";

        public const string dirInfoGroups = "InfoGroups";

        public const string dirRelations = "Relations";

        public const string dataValue = "DV";
        public const string valueType = "ValueType";
        public const string userIdent = "UsrId";
        public const string name = "Name";
        public const string dateTime = "Time";
        public const string descIdent = "DscId";
        public const string valid = "Valid";
        public const string value = "V";
        public const string values = "VS";
        public const string sizeX = "Sy";
        public const string sizeY = "Sx";
        public const string valueFormat = "ValForm";
        public const string valueCount = "ValCount";

        /// <summary>
        /// Quoted letters are literal markers between the fields, and fff adds milliseconds.
        /// </summary>
        public const string dateTimeFormat = "yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff";
        public const string dateTimeFormatWithMillis = "yyyy'y'MM'm'dd'd' HH'h'mm'm'ss's'fff";
        public const string timeSpanFormatWithMillis = "dd'd'HH'h'mm'm'ss's'fff"; 

        public const string items = "Items";
        /// <summary>
        /// Seven-digit zero-padded number, so 42 gives V0000042; the load patterns below match such
        /// names with seven ? wildcards.
        /// </summary>
        public const string storeFileNameFormat = "V{0:D7}";
        public const string loadFileNameFormat = "V???????.xml";
        public const string loadDirectoryFormat = "V???????";
        public const string loadEntryFormat = "V???????.*";

        static Constants()
        {
            cultureInfo = new CultureInfo("en-US", false);
            // Cloned so the number-format changes below apply to this copy only and leave
            // cultureInfo as it was built.
            cultureInfoDefault = (CultureInfo)cultureInfo.Clone();
            cultureInfoDefault.NumberFormat.NumberDecimalSeparator = ".";
            cultureInfoDefault.NumberFormat.NumberDecimalDigits = 4;
         }

        public enum EnumStoreValuesType
        {
            ExtBin,
            ExtTxt,
            IntBase64,
            IntHex
        }
    } // const
} // namespace
