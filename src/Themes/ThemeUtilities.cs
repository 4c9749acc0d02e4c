/*
 * Converts accent colors between hexadecimal strings and WPF Color values, copies and compares
 * colors channel by channel, and exposes the Windows glass color used as the fallback accent.
 */
namespace GALMEZA.UI.Wpf.Themes;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Text.RegularExpressions;

public static class ThemeUtilities
{
    public static readonly Color DefaultAccentColor = SystemParameters.WindowGlassColor;

    /// <summary>
    /// "0x" is removed and the first run of hex digits is kept. On a little-endian machine,
    /// "#FF1BA1E2" gives bytes E2, A1, 1B, FF, which become A=FF, R=1B, G=A1, B=E2. Six digits
    /// leave alpha at 0, and more than eight overflow Convert.ToInt32.
    /// </summary>
    public static Color StringToColor(string strColor)
    {
        strColor = Regex.Replace(strColor.Trim(), "0x", string.Empty);
        strColor = Regex.Match(strColor, @"([A-F]|\d)+", RegexOptions.IgnoreCase).Value;

        if (string.IsNullOrEmpty(strColor))
            return DefaultAccentColor;

        var bytes = BitConverter.GetBytes(Convert.ToInt32(strColor, 16)).ToArray();
        if (bytes == null || bytes.Length != 4)
            return DefaultAccentColor;

        return Color.FromArgb(bytes[3], bytes[2], bytes[1], bytes[0]);
    }

    /// <summary>
    /// Produces uppercase AARRGGBB, which StringToColor reads back to the same color.
    /// </summary>
    public static string ColorToString(Color appColor)
    {
        return appColor.A.ToString("X2") +
               appColor.R.ToString("X2") +
               appColor.G.ToString("X2") +
               appColor.B.ToString("X2");
    }

    public static Color CopyColor(Color referencedColor)
    {
        return new Color()
        {
            R = referencedColor.R, G = referencedColor.G, B = referencedColor.B, A = referencedColor.A
        };
    }

    public static bool AreEqualColors(Color colorOne, Color colorTwo)
    {
        return colorOne.R == colorTwo.R &&
               colorOne.G == colorTwo.G &&
               colorOne.B == colorTwo.B &&
               colorOne.A == colorTwo.A;
    }
}
