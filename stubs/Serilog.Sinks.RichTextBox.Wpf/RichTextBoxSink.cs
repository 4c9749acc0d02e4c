// Stand-in for Serilog.Sinks.RichTextBox.Wpf (Serilog): the WriteTo.RichTextBox sink, writing each event with the output template into a RichTextBox, coloured by the theme.
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;
using Serilog.Parsing;
using Serilog.Sinks.RichTextBox.Themes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;

namespace Serilog
{
    public static class RichTextBoxLoggerConfigurationExtensions
    {
        public static LoggerConfiguration RichTextBox(this LoggerSinkConfiguration sinkConfiguration,
            System.Windows.Controls.RichTextBox richTextBox,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose,
            string outputTemplate = "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}",
            IFormatProvider formatProvider = null,
            LoggingLevelSwitch levelSwitch = null,
            RichTextBoxConsoleTheme theme = null)
        {
            return sinkConfiguration.Sink(new RichTextBoxSink(richTextBox, outputTemplate, formatProvider, theme), restrictedToMinimumLevel, levelSwitch);
        }
    }

    internal class RichTextBoxSink : ILogEventSink
    {
        private static readonly BrushConverter ColourConverter = new();
        private readonly System.Windows.Controls.RichTextBox _richTextBox;
        private readonly RichTextBoxConsoleTheme _theme;
        /// <summary>
        /// The output template split into its tokens: literal text, or a formatter for one property
        /// token. The Level token is marked LevelVerbose and takes the event's level style.
        /// </summary>
        private readonly List<(string Text, MessageTemplateTextFormatter Formatter, RichTextBoxThemeStyle Style)> _parts = new();

        public RichTextBoxSink(System.Windows.Controls.RichTextBox richTextBox, string outputTemplate, IFormatProvider formatProvider, RichTextBoxConsoleTheme theme)
        {
            _richTextBox = richTextBox;
            _theme = theme;
            foreach (var token in new MessageTemplateParser().Parse(outputTemplate).Tokens)
            {
                if (token is PropertyToken p)
                    _parts.Add((null, new MessageTemplateTextFormatter(p.ToString(), formatProvider), p.PropertyName switch
                    {
                        "Level" => RichTextBoxThemeStyle.LevelVerbose,
                        "Message" or "Exception" or "NewLine" => RichTextBoxThemeStyle.Text,
                        _ => RichTextBoxThemeStyle.SecondaryText
                    }));
                else
                    _parts.Add((((TextToken)token).Text, null, RichTextBoxThemeStyle.TertiaryText));
            }
        }

        public void Emit(LogEvent logEvent)
        {
            var runs = new List<(string Text, RichTextBoxThemeStyle Style)>();
            foreach (var (text, formatter, style) in _parts)
            {
                var writer = new StringWriter();
                formatter?.Format(logEvent, writer);
                runs.Add((text ?? writer.ToString(), style == RichTextBoxThemeStyle.LevelVerbose ? style + (int)logEvent.Level : style));
            }

            _richTextBox.Dispatcher.BeginInvoke(() =>
            {
                if (_richTextBox.Document.Blocks.LastBlock is not Paragraph paragraph)
                    _richTextBox.Document.Blocks.Add(paragraph = new Paragraph());
                foreach (var (text, style) in runs)
                {
                    if (text.Length == 0)
                        continue;
                    var run = new Run(text);
                    if (_theme != null && _theme.Styles.TryGetValue(style, out var colours))
                    {
                        if (colours.Foreground != null)
                            run.Foreground = (Brush)ColourConverter.ConvertFromString(colours.Foreground);
                        if (colours.Background != null)
                            run.Background = (Brush)ColourConverter.ConvertFromString(colours.Background);
                    }
                    paragraph.Inlines.Add(run);
                }
            });
        }
    }
}
