using System;
using System.Globalization;
using System.Windows.Data;

namespace GALMEZA.UI.Wpf.Converters
{
    /// <summary>
    /// Converts address and code strings to hexadecimal.
    /// Returns an error string if the string is incorrectly formatted or if it is not fully convertable into a hex value.
    /// All addresses are converted to 4 digit hex strings.
    /// All codes are presentetdt as the same raw string as converted from hex to string.
    /// </summary>
    public class StringToHexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-string values show "???" instead of throwing.
            if (value is not string stringValue)
            {
                return "???";
            }

            try
            {
                // Any string containing "0x" is parsed as base 16, and all others as base 10.
                int hexBase = stringValue.Contains("0x") ? 16 : 10;
                var hexValue = System.Convert.ToUInt32(stringValue, hexBase);

                // Decimal input is reformatted, so "255" shows "0x00FF". Hex input is returned
                // exactly as typed.
                return hexBase == 10 ? $"0x{hexValue.ToString("X4")}" : stringValue;
            }
            catch (Exception)
            {
                // Parse failures, including overflow past UInt32 and negative numbers, show
                // "0xERR".
                return "0xERR";
            }
        }

        /// <summary>
        /// Passes the string back unchanged, so the bound source receives the displayed text.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as string;
        }
    }
}
