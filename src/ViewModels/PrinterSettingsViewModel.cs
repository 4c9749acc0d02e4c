/*
 * Settings page for printing, registered with the base class as "Print". It exposes the settings
 * manager's PrinterSettings, the installed font names and a print-mode selector, plus a command
 * that prints a sample line. Choosing a mode in the selector assigns it to PrinterSettings.Mode
 * through the updater callback.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GALMEZA.CommonModels;
using GALMEZA.MVVM;
using GALMEZA.Settings.Manager;
using GALMEZA.Settings.Models;
using GALMEZA.UI.Wpf.Models;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.ViewModels.Base;
using GALMEZA.UI.Wpf.Properties;
using Prism.Commands;

namespace GALMEZA.UI.Wpf.ViewModels;

public class PrinterSettingsViewModel : SettingsModuleBase
{
    private readonly SettingsManager _settingsManager = SettingsManager.Instance;

    #region Fields

    #region Private Fields

    private PrinterSettings _printSettings;
    private CollectionWrapperBinder<PrintMode> _printModes;

    #endregion

    #endregion

    #region Properties

    public List<string> Fonts { get; set; }
    public PrinterSettings PrinterSettings
    {
        get => _printSettings;
        set => SetProperty(ref _printSettings, value);
    }

    public CollectionWrapperBinder<PrintMode> PrintModes
    {
        get => _printModes;
        set => SetProperty(ref _printModes, value);
    }

    #endregion

    #region Commands

    public DelegateCommand PrintTestPageCommand { get; set; }

    #endregion

    public PrinterSettingsViewModel() : base("Print")
    {
        PrinterSettings = _settingsManager.PrinterSettings;
        // Font names come from System.Drawing's installed font families and are captured once, at
        // construction.
        Fonts = FontFamily.Families.Select(f=>f.Name).ToList();
        // Each option pairs a localized label with a PrintMode. The current PrinterSettings.Mode
        // is passed as the initial selection.
        PrintModes = new CollectionWrapperBinder<PrintMode>(new List<ObjectWrapperModel>
        {
            new ObjectWrapperModel(Resource.GeneratorOptionDisabled, PrintMode.Disabled),
            new ObjectWrapperModel(Resource.GeneratorOptionsAllTests, PrintMode.All),
            new ObjectWrapperModel(Resource.GeneratorOptionPassedTests, PrintMode.Passed),
            new ObjectWrapperModel(Resource.GeneratorOptionsFailedTests, PrintMode.Failed)
        }, PrinterSettings.Mode, obj =>
        {
            PrinterSettings.Mode = obj;
        });
        PrintTestPageCommand = new DelegateCommand(PrintTestPage);
    }



    private void PrintTestPage()
    {
        // The printed line is built from the current Font and FontSize values, so the output shows
        // which font setting is in effect.
        new PrinterService().Print($"Test page: {PrinterSettings.Font}, {PrinterSettings.FontSize} pt");
    }
}
