/*
 * Returns true when the bound value is of type T and false otherwise, including for null;
 * conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALMEZA.UI.Wpf.Converters;

public class DocumentConverterBase<T> : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is T;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
