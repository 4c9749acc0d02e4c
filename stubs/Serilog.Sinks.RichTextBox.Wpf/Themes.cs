// Stand-in for Serilog.Sinks.RichTextBox.Wpf (Serilog.Sinks.RichTextBox.Themes): the colours the sink gives each part of a log line.
using System.Collections.Generic;

namespace Serilog.Sinks.RichTextBox.Themes
{
    public enum RichTextBoxThemeStyle
    {
        Text,
        SecondaryText,
        TertiaryText,
        Invalid,
        Null,
        Name,
        String,
        Number,
        Boolean,
        Scalar,
        LevelVerbose,
        LevelDebug,
        LevelInformation,
        LevelWarning,
        LevelError,
        LevelFatal
    }

    /// <summary>
    /// Colours as "#rrggbb" strings; null leaves the RichTextBox's own colour.
    /// </summary>
    public class RichTextBoxConsoleThemeStyle
    {
        public string Foreground { get; set; }
        public string Background { get; set; }
    }

    public class RichTextBoxConsoleTheme
    {
        public RichTextBoxConsoleTheme(IReadOnlyDictionary<RichTextBoxThemeStyle, RichTextBoxConsoleThemeStyle> styles)
        {
            Styles = styles;
        }

        public IReadOnlyDictionary<RichTextBoxThemeStyle, RichTextBoxConsoleThemeStyle> Styles { get; }
    }
}
