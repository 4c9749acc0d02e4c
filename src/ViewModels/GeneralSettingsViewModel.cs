/*
 * Backs the general settings page with the shared settings manager and a fixed list of two
 * languages, es-MX and en-US. Passing predefinedOnly as true makes GetCultureInfo throw for a name
 * the system does not predefine.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using GALMEZA.Settings.Manager;
using GALMEZA.UI.Wpf.ViewModels.Base;

namespace GALMEZA.UI.Wpf.ViewModels;

public class GeneralSettingsViewModel : SettingsModuleBase
{
    private ObservableCollection<CultureInfo> _languages;

    public SettingsManager SettingsManager { get; set; }

    public ObservableCollection<CultureInfo> Languages
    {
        get => _languages;
        set => SetProperty(ref _languages, value);
    }

    public GeneralSettingsViewModel() : base("General")
    {
        SettingsManager = SettingsManager.Instance;
        Languages = new ObservableCollection<CultureInfo>
        {
            CultureInfo.GetCultureInfo("es-MX", true),
            CultureInfo.GetCultureInfo("en-US", true)
        };
    }
}
