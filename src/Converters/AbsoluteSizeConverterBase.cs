/*
 * Turns a canvas zoom value into a size that looks constant on screen. The bound value must be a
 * double scale, and the ConverterParameter must be a string that parses to the absolute size.
 * Otherwise Convert returns null. The size is divided by scale × 1.5 / 100 and clamped to
 * [minSize, maxSize]. For example, scale 100 and parameter "30" give 30 / 1.5 = 20, which is
 * within [15, 90]. Conversion is one-way only.
 */
using GALMEZA.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALMEZA.UI.Wpf.Converters;

public class AbsoluteSizeConverterBase : IValueConverter
{
    private const double _scaleMultOffset = 1.5;

    /// <summary>
    /// The constructor always overwrites these initializer values, so the effective limits are the
    /// constructor arguments.
    /// </summary>
    protected readonly int _maxSize = 90;
    protected readonly int _minSize = 15;

    public AbsoluteSizeConverterBase(int maxSize = 90, int minSize = 15)
    {
        _maxSize = maxSize;
        _minSize = minSize;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not double canvasScaleFactor)
        {
            return null;
        }

        if (parameter is not string strAbsoluteSize || !strAbsoluteSize.TryParse(out double absoluteSize))
        {
            return null;
        }

        return ScaleAbsoluteSize(absoluteSize, (canvasScaleFactor * _scaleMultOffset) / 100.0);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    protected virtual double ScaleAbsoluteSize(double absoluteSize, double scale)
    {
        double result = absoluteSize / scale;

        if (result > _maxSize)
        {
            result = _maxSize;
        }

        if (result < _minSize)
        {
            result = _minSize;
        }

        return result;
    }
}
