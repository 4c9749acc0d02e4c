/*
 * Formats a scale factor as a percentage string for display. A non-double value gives null and NaN
 * gives "? %".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALMEZA.UI.Wpf.Converters
{
    public class ScaleToPercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not double scale)
            {
                return null;
            }

            if (double.IsNaN(scale))
            {
                return "? %";
            }

            // The scale times 100 is rounded to two decimals, so 1.23456 becomes "123.46%" and 1.0
            // becomes "100%".
            return $"{Math.Round(scale * 100, 2)}%";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new NotImplementedException();
        }
    }
}
