/*
 * Converts between WPF and System.Drawing colors channel by channel, alpha included. ToHexString
 * writes #RRGGBB and drops alpha.
 */
using System.Windows.Media;

namespace GALMEZA.UI.Wpf.Extensions;

public static class ColorExtensions
{
    public static System.Drawing.Color ToDrawingColor(this Color mediaColor)
    {
        return System.Drawing.Color.FromArgb(mediaColor.A, mediaColor.R, mediaColor.G, mediaColor.B);
    }

    public static Color ToMediaColor(this System.Drawing.Color drawingColor)
    {
        return Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
    }

    public static string ToHexString(this Color c)
    {
        return $"#{c.R:X2}{c.G:X2}{c.B:X2}";
    }
}
