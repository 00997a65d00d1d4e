/*
 * A one-way WPF multi-binding converter that turns the first bound value into a date string. It
 * shows --- when that value is null or is not a DateTime.
 */
using System;
using System.Windows.Data;

namespace UniversalStorageV4.Viewer
{
    public class AddConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {// values[0]: value from the DateTime converter
            // Only values[0] is read, so the array must hold at least one element and any further
            // bound values are ignored.
            if (values[0] == null)  return "---";
            else 
            {
                try
                {
                    return ((DateTime)values[0]).ToString(Constants.DateFormat);
                }
                catch
                {
                    return "---";
                }
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back");
        }
    }
}
