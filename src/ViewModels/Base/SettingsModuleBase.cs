/*
 * Holds the bindable title for a settings page, which is "SettingModule" when none is given, and a
 * protected event aggregator that derived pages may assign.
 */
using Prism.Events;
using Prism.Mvvm;

namespace GALMEZA.UI.Wpf.ViewModels.Base;

public class SettingsModuleBase : BindableBase
{
    private string _title;

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    protected IEventAggregator EventAggregator { get; set; }

    public SettingsModuleBase()
    {
        Title = "SettingModule";
    }

    public SettingsModuleBase(string title)
    {
        Title = title;
    }
}
