/*
 * Serves as the base view model for an editor main window. Its constructor stores the injected
 * services, builds the commands, lists the available themes and selects the one matching the
 * current theme. It also loads the recent items and sets the version text. The commands forward to
 * those services: they open the about or settings dialog, switch the theme, or save and load a
 * docking layout through a file dialog. Closing goes through an Action that the view assigns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using GALMEZA.UI.Wpf.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Themes;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Interfaces.Services;

namespace GALMEZA.UI.Wpf.ViewModels.Base;

public class EditorMainWindowViewModelBase : BindableBase, ICloseWindows
{
    private ThemeDefinition _selectedTheme;
    private string _appVersion;

    public List<ThemeDefinition> Themes { get; set; }

    public ThemeDefinition SelectedTheme
    {
        get => _selectedTheme;
        set => SetProperty(ref _selectedTheme, value);
    }

    public string AppVersion
    {
        get => _appVersion;
        set => SetProperty(ref _appVersion, value);
    }

    public IStartupService StartupService { get; }

    public StatusService StatusService { get; set; }
    public LayoutService LayoutService { get; private set; }
    public IItemCreationService ItemCreationService { get; set; }

    public ToolbarService ToolbarService { get; set; }

    public ThemeService ThemeService { get; set; }
    public DialogServiceWrapper DialogServiceWrapper { get; set; }

    public DelegateCommand<object> ApplyQuickThemeCommand { get; set; }
    public DelegateCommand<object> OpenSettingsCommand { get; set; }
    public DelegateCommand OpenAboutCommand { get; set; }
    public DelegateCommand SaveLayoutFileCommand { get; set; }
    public DelegateCommand LoadLayoutFileCommand { get; set; }
    public DelegateCommand CloseWindowCommand { get; set; }

    /// <summary>
    /// Set by the window that owns this view model; while it is unset, CloseWindowCommand does
    /// nothing.
    /// </summary>
    public Action Close { get; set; }

    /// <summary>
    /// Always true, so the window may close at any time.
    /// </summary>
    public bool CanClose => true;

    public EditorMainWindowViewModelBase(ThemeService themeService,
                                         LayoutService layoutService,
                                         StatusService statusService,
                                         IItemCreationService itemCreationService,
                                         ToolbarService toolbarService,
                                         DialogServiceWrapper dialogServiceWrapper,
                                         IStartupService startupService)
    {
        ThemeService = themeService;
        LayoutService = layoutService;
        StatusService = statusService;
        ToolbarService= toolbarService;
        DialogServiceWrapper = dialogServiceWrapper;
        ItemCreationService = itemCreationService;
        StartupService = startupService;
        ApplyQuickThemeCommand = new DelegateCommand<object>(ApplyQuickTheme);
        CloseWindowCommand = new DelegateCommand(CloseWindow);
        OpenSettingsCommand = new DelegateCommand<object>(OpenSettings);
        OpenAboutCommand = new DelegateCommand(OpenAbout);
        SaveLayoutFileCommand = new DelegateCommand(SaveLayoutFile);
        LoadLayoutFileCommand = new DelegateCommand(LoadLayoutFile);
        // Cast throws InvalidCastException if any theme info is not a ThemeDefinition.
        Themes = themeService.Themes.GetThemeInfos().Cast<ThemeDefinition>().ToList();
        // The ordinal comparison is case-sensitive; SelectedTheme stays null when no name matches.
        SelectedTheme = Themes.FirstOrDefault(x => x.ThemeName.Equals(
            themeService.CurrentTheme.ThemeName, StringComparison.Ordinal));
        // Recent items are loaded as part of construction, so each new instance reloads them.
        StartupService.LoadRecentItems();
        AppVersion = $"v{FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion}";
    }

    private void OpenAbout()
    {
        DialogServiceWrapper.Raise(SupportedDialogs.About, new DialogRaiseParameters(AppDomain.CurrentDomain.FriendlyName));
    }

    /// <summary>
    /// A parameter that is not a Type reaches RaiseSettings as null.
    /// </summary>
    private void OpenSettings(object obj)
    {
        DialogServiceWrapper.RaiseSettings(obj as Type);
    }

    private void CloseWindow()
    {
        Close?.Invoke();
    }

    private void ApplyQuickTheme(object obj)
    {
        // Command parameters that are not a ThemeDefinition, null included, are ignored.
        if (obj is not ThemeDefinition theme)
        {
            return;
        }
        ThemeService.SetTheme(theme.ThemeName);
    }

    /// <summary>
    /// DelegateCommand takes an Action, so this method is async void and the command returns at the
    /// first await that does not complete at once.
    /// </summary>
    private async void LoadLayoutFile()
    {
        var fileName = DialogServiceWrapper.RaiseOpenFileDialog(Resource.LoadLayoutFile, "layout");

        // A null or empty name leaves the current layout untouched.
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }

        await LayoutService.LoadLayoutAsync(fileName);
    }

    private async void SaveLayoutFile()
    {
        var fileName = DialogServiceWrapper.RaiseSaveFileDialog(Resource.SaveLayoutFile, "layout", "docking");

        // Likewise, nothing is written when no file name comes back.
        if (string.IsNullOrEmpty(fileName))
        {
            return;
        }

        await LayoutService.SaveLayoutAsync(fileName);
    }
}
