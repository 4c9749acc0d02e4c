/*
 * Runs the settings dialog and holds the Type passed when it was raised. Closing with Cancel
 * reloads the stored settings, which drops unsaved edits. Any other button saves the settings and
 * refreshes the theme service.
 */
using GALMEZA.UI.Wpf.Themes;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels;

using GALMEZA.UI.Wpf.Services;
using Serilog;
using System;
using ButtonResult = Prism.Dialogs.ButtonResult;

public class SettingsDialogViewModel : DialogViewModelBase
{
    private readonly ThemeService _themeService;
    private Type _type;

    public Type Type
    {
        get => _type;
        set => SetProperty(ref _type, value);
    }

    public SettingsDialogViewModel(ThemeService themeService)
        : base("Settings")
    {
        _themeService = themeService;
    }

    public override void CloseDelegate(string param)
    {
        // The base call closes the dialog first, so the reload or save below runs after
        // RequestClose has been invoked.
        base.CloseDelegate(param);
        var result = Enum.Parse<ButtonResult>(param);
        if (result == ButtonResult.Cancel)
        {
            CancelSettings();
            return;
        }
        SaveAndReloadTheme();
    }

    private static void CancelSettings()
    {
        // Failures are logged rather than rethrown, so the close path carries on.
        try
        {
            GALMEZA.Settings.Manager.SettingsManager.Instance.Reload();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Cannot reload settings :(");
        }
    }

    private void SaveAndReloadTheme()
    {
        try
        {
            GALMEZA.Settings.Manager.SettingsManager.Instance.Save(true);
            _themeService.UpdateService();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Cannot save settings");
        }
    }

    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        Type = DialogServiceWrapper.GetPassedObject<Type>(parameters);
    }
}
