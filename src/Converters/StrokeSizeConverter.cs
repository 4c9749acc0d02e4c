/*
 * Uses the base scaling but clamps stroke sizes to between 2 and 12.
 */
namespace GALMEZA.UI.Wpf.Converters;

public class StrokeSizeConverter : AbsoluteSizeConverterBase
{
    public StrokeSizeConverter()
        : base(12, 2)
    { }
}
