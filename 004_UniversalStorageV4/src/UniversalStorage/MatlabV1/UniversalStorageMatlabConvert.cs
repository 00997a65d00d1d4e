/*
 * Converts one stored value into a plain object for Matlab by testing its runtime type in a fixed
 * order, and the first match wins: text, item series, generic item lists, 2-D matrices, fields,
 * lists and holders of other values, with the value's own text as the fallback. Numbers that
 * arrive as text pass through TextToDouble, which yields NaN for text that is neither a number nor
 * a time span. Holders recurse into their children, so a whole subtree becomes nested arrays.
 */
using System;
using System.Globalization;
using System.Linq;
using UniversalDataV4.Convert;
using UniversalDataV4.Values;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.ValuesItemsUni;

namespace UniversalStorage.MatlabV1
{
    public partial class MatlabMain
    {
        /// <summary>
        /// Turns a stored value into what Matlab takes (see the class summary):
        /// - text                      - string, "" when empty
        /// - series of items, field,
        ///   matrix                    - double matrix, one row per item and one column per item
        ///                               field (times in milliseconds), [] when empty
        /// - list                      - cell array, a number as double, else its text
        /// - set, list, items          - cell array of their converted values
        /// - anything else             - its text (date, time span, version)
        /// </summary>
        internal static object ConverToMatlab(DataValueExtBase data)
        {
            DataValuePrimitiveString text = data as DataValuePrimitiveString;
            if (text != null)
            {
                return text.Value ?? string.Empty;
            }

            DataValueItemsUniBase itemsUni = data as DataValueItemsUniBase;
            if (itemsUni != null)
            {
                ItemUniBase[] items = itemsUni.ValuesBase ?? new ItemUniBase[0];
                // The column count comes from the first item; for example 3 items of 2 fields give
                // a 3 x 2 matrix, and no items give 0 x 0.
                double[,] matrix = new double[items.Length, items.Length > 0 ? items[0].Length : 0];
                for (int i = 0; i < matrix.GetLength(0); i++)
                    for (int j = 0; j < matrix.GetLength(1); j++)
                        matrix[i, j] = items[i].GetValueAsDouble(j);
                return matrix;
            }

            DataValueItemsAnyValueBase itemsAny = data as DataValueItemsAnyValueBase;
            if (itemsAny != null)
            {
                ItemAnyValueBase[] items = new ItemAnyValueBase[itemsAny.ValueCount];
                for (int i = 0; i < items.Length; i++)
                    itemsAny.ValueToBase(i, out items[i]);
                // Field names come from the first item. Each cell is that field rendered as text
                // and parsed back; text in TimeSpan "c" form such as 00:00:02 becomes 2000, and
                // other non-numeric text becomes NaN.
                string[] names = items.Length > 0 ? items[0].ValueNames : new string[0];
                double[,] matrix = new double[items.Length, names.Length];
                for (int i = 0; i < items.Length; i++)
                    for (int j = 0; j < names.Length; j++)
                    {
                        string valueStr;
                        items[i].ValueToString(names[j], out valueStr, DataConvert.EnumStringFormat.XmlSmall);
                        matrix[i, j] = TextToDouble(valueStr);
                    }
                return matrix;
            }

            DataValueMatrix2DBase matrix2D = data as DataValueMatrix2DBase;
            if (matrix2D != null)
            {
                // The stored array itself is returned, not a copy.
                return matrix2D.Values ?? new double[0, 0];
            }

            DataValueFieldBase field = data as DataValueFieldBase;
            if (field != null)
            {
                double[] values = field.GetAsDoubles() ?? new double[0];
                // A field becomes one row: [1.5, 2] gives a 1 x 2 matrix, and an empty field gives
                // 0 x 0.
                double[,] matrix = new double[values.Length > 0 ? 1 : 0, values.Length];
                for (int j = 0; j < values.Length; j++)
                    matrix[0, j] = values[j];
                return matrix;
            }

            DataValueListBase list = data as DataValueListBase;
            if (list != null)
            {
                object[] cell = new object[list.ValueCount];
                for (int i = 0; i < cell.Length; i++)
                {
                    string valueStr;
                    list.ValueToString(i, out valueStr, DataConvert.EnumStringFormat.XmlSmall);
                    double value = TextToDouble(valueStr);
                    // A cell holds a double when the text parses, else the text itself; text 12
                    // gives the number 12, abc stays a string, and null text becomes an empty
                    // string.
                    cell[i] = double.IsNaN(value) ? (object)(valueStr ?? string.Empty) : value;
                }
                return cell;
            }

            DataValueHighBase high = data as DataValueHighBase;
            if (high != null)
            {
                // Each child is converted on its own, so the result is an array whose elements may
                // be strings, matrices or further arrays.
                return (high.ItemsAllBase ?? new DataValueExtBase[0]).Select(item => ConverToMatlab(item)).ToArray();
            }

            string str;
            data.ValueToString(null, out str, DataConvert.EnumStringFormat.XmlSmall);
            return str ?? string.Empty;
        }

        /// <summary>
        /// A number, a flag (1/0) or a time span in milliseconds; NaN for any other text.
        /// </summary>
        private static double TextToDouble(string valueStr)
        {
            double value;
            TimeSpan time;
            // The invariant culture keeps the dot as decimal separator whatever the machine's
            // locale; a null string fails this parse and falls through.
            if (double.TryParse(valueStr, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
            // The "c" format is the invariant TimeSpan text [-][d.]hh:mm:ss[.fffffff]; for example
            // 00:00:01.5 gives 1500.
            if (TimeSpan.TryParseExact(valueStr ?? string.Empty, "c", CultureInfo.InvariantCulture, out time))
                return time.TotalMilliseconds;
            return double.NaN;
        }
    }
}
