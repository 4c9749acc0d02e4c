/*
 * Hosts a live log view by rebuilding the global Serilog logger from GALMEZASerilog's
 * configuration. A sub-logger filtered by a level switch writes to the rich text box, using
 * colours for the current light or dark theme. The logger is rebuilt on load, on each applied
 * theme and on each level change, and the chosen level is saved to settings. Ctrl with the wheel
 * zooms the text, and Ctrl with a middle click resets the zoom.
 */
using GALMEZA.Logging;
using GALMEZA.Settings;
using GALMEZA.Settings.Manager;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Wpf.Themes;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.RichTextBox.Themes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Views
{
  /// <summary>
  /// Interaction logic for LoggerPane.xaml
  /// </summary>
  [AvalonDockAnchorable(Strategy = AnchorableStrategy.BottomPane)]
  public partial class LoggerPane : UserControl
  {
    /// <summary>
    /// Zoom limits and step are multiples of DEFAULTFONTSIZE. From 1.0 the scale moves in 0.25
    /// steps between 0.75 and 2.0, so the font size runs from 9 to 24 in steps of 3.
    /// </summary>
    private const double MINSCALE = 0.75;
    private const double MAXSCALE = 2.0;
    private const double DEFAULTSCALE = 1.0;
    private const int DEFAULTFONTSIZE = 12;
    private const double SCALEDELTA = 0.25;

    /// <summary>
    /// Shared by every logger CreateLogger builds; changing its MinimumLevel filters the text box
    /// at once, without a rebuild.
    /// </summary>
    private readonly LoggingLevelSwitch _logLevel;
    /// <summary>
    /// False until the first logger exists and while one is rebuilt. The level handler ignores
    /// selection changes during that time, including any raised when the constructor sets
    /// SelectedItem.
    /// </summary>
    private bool _ready;
    private readonly ThemeService _themeService;
    /// <summary>
    /// Colours for each output element on a light background. DarkTheme below has the same keys,
    /// and CreateLogger picks one of the two from the theme's IsDark flag.
    /// </summary>
    private RichTextBoxConsoleTheme LightTheme { get; } = new(new Dictionary<RichTextBoxThemeStyle, RichTextBoxConsoleThemeStyle> {
      [RichTextBoxThemeStyle.Text] = new() { Foreground = "#000000" },
      [RichTextBoxThemeStyle.SecondaryText] = new() { Foreground = "#52414c" },
      [RichTextBoxThemeStyle.TertiaryText] = new() { Foreground = "#596157" },
      [RichTextBoxThemeStyle.Invalid] = new() { Foreground = "#FF0000" },
      [RichTextBoxThemeStyle.Null] = new() { Foreground = "#8c2222" },
      [RichTextBoxThemeStyle.Name] = new() { Foreground = "#271561" },
      [RichTextBoxThemeStyle.String] = new() { Foreground = "#522d27" },
      [RichTextBoxThemeStyle.Number] = new() { Foreground = "#156137" },
      [RichTextBoxThemeStyle.Boolean] = new() { Foreground = "#1010FF" },
      [RichTextBoxThemeStyle.Scalar] = new() { Foreground = "#156137" },
      [RichTextBoxThemeStyle.LevelVerbose] = new() { Foreground = "#ffffff", Background = "#161b0a" },
      [RichTextBoxThemeStyle.LevelDebug] = new() { Foreground = "#ffffff", Background = "#161b0a" },
      [RichTextBoxThemeStyle.LevelInformation] = new() { Foreground = "#ffffff", Background = "#2b3b44" },
      [RichTextBoxThemeStyle.LevelWarning] = new() { Foreground = "#ffffff", Background = "#a17516" },
      [RichTextBoxThemeStyle.LevelError] = new() { Foreground = "#ffffff", Background = "#61210b" },
      [RichTextBoxThemeStyle.LevelFatal] = new() { Foreground = "#ffffff", Background = "#4d0f04" }
    });
    private RichTextBoxConsoleTheme DarkTheme { get; } = new(new Dictionary<RichTextBoxThemeStyle, RichTextBoxConsoleThemeStyle> {
      [RichTextBoxThemeStyle.Text] = new() { Foreground = "#808080" },
      [RichTextBoxThemeStyle.SecondaryText] = new() { Foreground = "#555555" },
      [RichTextBoxThemeStyle.TertiaryText] = new() { Foreground = "#596157" },
      [RichTextBoxThemeStyle.Invalid] = new() { Foreground = "#FF0000" },
      [RichTextBoxThemeStyle.Null] = new() { Foreground = "#ff3c38" },
      [RichTextBoxThemeStyle.Name] = new() { Foreground = "#61D800" },
      [RichTextBoxThemeStyle.String] = new() { Foreground = "#f1f1f1" },
      [RichTextBoxThemeStyle.Number] = new() { Foreground = "#ee964b" },
      [RichTextBoxThemeStyle.Boolean] = new() { Foreground = "#f95738" },
      [RichTextBoxThemeStyle.Scalar] = new() { Foreground = "#ee964b" },
      [RichTextBoxThemeStyle.LevelVerbose] = new() { Foreground = "#ffffff", Background = "#161b0a" },
      [RichTextBoxThemeStyle.LevelDebug] = new() { Foreground = "#ffffff", Background = "#161b0a" },
      [RichTextBoxThemeStyle.LevelInformation] = new() { Foreground = "#ffffff", Background = "#2b3b44" },
      [RichTextBoxThemeStyle.LevelWarning] = new() { Foreground = "#ffffff", Background = "#a17516" },
      [RichTextBoxThemeStyle.LevelError] = new() { Foreground = "#ffffff", Background = "#61210b" },
      [RichTextBoxThemeStyle.LevelFatal] = new() { Foreground = "#ffffff", Background = "#4d0f04" }
    });

    private double Scale;

    public LoggerPane(ThemeService themeService)
    {
      InitializeComponent();
      _ready = false;
      _themeService = themeService;
      // Every applied theme rebuilds the logger with matching colours and clears the shown text.
      _themeService.OnThemeApplied += (theme) =>
      {
        CreateLogger(theme);
      };

      var persistedLogLevel = SettingsManager.Instance.GetMinLogLevel();
      // Enum.GetValues returns LogEventLevel in value order, Verbose = 0 to Fatal = 5, so a
      // level's value is its index here; for example, Warning = 3 selects the fourth entry.
      var levels = ((LogEventLevel[])Enum.GetValues(typeof(LogEventLevel)))
        .Select(x => x.ToString()).ToList();

      LevelCombobox.ItemsSource = levels;
      LevelCombobox.SelectedItem = levels[(int)persistedLogLevel];
      _logLevel = new LoggingLevelSwitch(LogEventLevel.Information)
      {
        MinimumLevel = persistedLogLevel
      };

      GALMEZASerilog.CreateDefaultJson();

      // The first logger is built on Loaded, using the theme that is current at that time.
      Loaded += LoggerPane_Loaded;
      Scale = DEFAULTSCALE;
    }

    private void LoggerPane_Loaded(object sender, RoutedEventArgs e)
    {
      CreateLogger(_themeService.CurrentTheme);
    }

    private void CreateLogger(UI.MLib.Interfaces.IThemeInfo theme, bool clearLog = true)
    {
      _ready = false;
      if (clearLog)
      {
        LogTextbox.Document.Blocks.Clear(); //use this method instead of LogTextBox.Document = new FlowDocument(); for performance
      }

      // The previous logger is flushed and its sinks released before the new one opens them.
      Log.CloseAndFlush();
      // The text box sink accepts everything from Verbose up, so what it shows is set by the
      // switch on the sub-logger, after any minimum the configuration puts on the root logger.
      Log.Logger = new LoggerConfiguration()
        .ReadFrom.Configuration(GALMEZASerilog.GetSerilogConfig())
        .WriteTo.Logger(c => c.MinimumLevel.ControlledBy(_logLevel)
        .WriteTo.RichTextBox(LogTextbox,
          Serilog.Events.LogEventLevel.Verbose,
          "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}",
          null,
          null,
          theme.IsDark ? DarkTheme : LightTheme
        )).CreateLogger();

      _ready = true;
    }

    private void OnClear_Click(object sender, RoutedEventArgs e) => LogTextbox.Document.Blocks.Clear(); //use this method instead of LogTextBox.Document = new FlowDocument(); for performance

    private void LevelCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Ignores events while no logger is ready, or when the sender is not a combo box.
      if (!_ready || sender is not ComboBox cb) return;

      // Items are enum names as strings, so parsing one back gives the chosen level; a null
      // selection fails to parse and is ignored.
      if (!Enum.TryParse<LogEventLevel>(cb.SelectedItem as string, out var newLogLevel)) return;

      _logLevel.MinimumLevel = newLogLevel;

      // The level is stored and saved so the constructor reads it back on the next start.
      SettingsManager.Instance.SetMinLogLevel(newLogLevel);
      SettingsManager.Instance.Save(false);
      // Rebuilt without clearing, so the text already shown stays.
      CreateLogger(_themeService.CurrentTheme, false);
    }
    private void LogTextbox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // Needs Control alone, since the modifiers are compared for equality; Ctrl+Shift with the
      // wheel is not handled here.
      if (Keyboard.Modifiers != ModifierKeys.Control || e.Handled)
        return;

      // A positive delta (wheel up) enlarges the text; any other delta shrinks it.
      if (e.Delta > 0)
      {
        IncreaseFontSize();
      }
      else
      {
        DecreaseFontSize();
      }
    }

    private void DecreaseFontSize()
    {
      if (Scale <= MINSCALE)
        return;

      Scale -= SCALEDELTA;
      LogTextbox.FontSize = Scale * DEFAULTFONTSIZE;
    }

    private void IncreaseFontSize()
    {
      if (Scale >= MAXSCALE)
        return;

      Scale += SCALEDELTA;
      LogTextbox.FontSize = Scale * DEFAULTFONTSIZE;
    }

    private void LogTextbox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      if ((Keyboard.Modifiers != ModifierKeys.Control || e.ChangedButton != System.Windows.Input.MouseButton.Middle || e.ButtonState != MouseButtonState.Pressed) || e.Handled)
        return;

      Scale = DEFAULTSCALE;
      LogTextbox.FontSize = DEFAULTFONTSIZE;
    }
    private void OpenFolder_Click(object sender, RoutedEventArgs e)
    {
      // The log folder is a "logs" subfolder of the application data directory.
      var directory = Path.Combine(AppDataPath.GetAppDataDir(), "logs");
      try
      {
        _ = System.Diagnostics.Process.Start("explorer.exe", directory);
      }
      catch (Exception ex)
      {
        // A failed Explorer launch is logged instead of escaping the click handler.
        Log.Error(ex, "unable to open log folder: {Folder}", directory);
      }
    }
  }
}
