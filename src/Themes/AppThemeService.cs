/*
 * Builds three named themes (Dark, Light and Blue) from fixed lists of XAML resource URIs, and
 * applies one of them with an accent color to both ControlzEx theming and the GALMEZA.UI.MLib
 * appearance manager. ThemeService reads the stored theme name and accent from SettingsManager
 * when constructed and again in UpdateService. Theme and accent changes then go through SetTheme,
 * which applies the theme, rebuilds CurrentTheme and raises OnThemeApplied. Accent setters store
 * the color and reapply the current theme with the same-theme check turned off. SaveTheme records
 * the accent and theme name, and ResetToLastTheme restores that snapshot when either one has
 * changed.
 */
namespace GALMEZA.UI.Wpf.Themes;

using System.Windows;
using System.Windows.Media;

using GALMEZA.UI.MLib;
using GALMEZA.UI.MLib.Interfaces;
using GALMEZA.Extensions;
using GALMEZA.UI.Wpf.Extensions;
using Microsoft.Win32;

using Serilog;
using System;
using GALMEZA.Settings.Manager;

using GALMEZA.Settings.Models;
using Color = System.Windows.Media.Color;

public static class ThemeResources
{
    /// <summary>
    /// Dark and Light follow the same layout. Blue has one entry fewer, with no
    /// AvalonDock_Dark_LightBrushs. It reuses the light brushes for NumericUpDown,
    /// InplaceEditBoxLib and the GALMEZA.UI.Wpf controls, and adds only BlueBrushs and the Blue
    /// themes of AvalonDock, MLib and MWindowLib.
    /// </summary>
    public static readonly Uri[] DarkResources =
    [
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/DarkLightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/DarkBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Controls;component/NumericUpDown/Themes/DarkBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/InplaceEditBoxLib;component/Themes/DarkBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/AvalonDock.Themes.VS2013;component/DarkTheme.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.MLib;component/Themes/DarkTheme.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Controls;component/NumericUpDown/Themes/DarkBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/AvalonDock_Dark_LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/DarkBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/MenuItem.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.MWindowLib;component/Themes/DarkTheme.xaml", UriKind.RelativeOrAbsolute)
    ];

    public static readonly Uri[] LightResources =
    [
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/DarkLightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Controls;component/NumericUpDown/Themes/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/InplaceEditBoxLib;component/Themes/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/AvalonDock.Themes.VS2013;component/LightTheme.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.MLib;component/Themes/LightTheme.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Controls;component/NumericUpDown/Themes/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/AvalonDock_Dark_LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/MenuItem.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.MWindowLib;component/Themes/LightTheme.xaml", UriKind.RelativeOrAbsolute)
    ];

    public static readonly Uri[] BlueResources =
    [
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/DarkLightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/BlueBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Controls;component/NumericUpDown/Themes/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/InplaceEditBoxLib;component/Themes/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/AvalonDock.Themes.VS2013;component/BlueTheme.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.MLib;component/Themes/BlueTheme.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Controls;component/NumericUpDown/Themes/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/LightBrushs.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.Wpf;component/Themes/Controls/MenuItem.xaml", UriKind.RelativeOrAbsolute),
        new("/GALMEZA.UI.MWindowLib;component/Themes/BlueTheme.xaml", UriKind.RelativeOrAbsolute)
    ];
}

public class ThemeService
{
    /// <summary>
    /// SetTheme compares these names ordinally and case-sensitively, after upper-casing the first
    /// character of the requested name.
    /// </summary>
    public static readonly string DarkThemeName = "Dark";
    public static readonly string LightThemeName = "Light";
    public static readonly string BlueThemeName = "Blue";
    private readonly SettingsManager _settingsManager;

    /// <summary>
    /// Used as the accent for every theme except Blue, which SetTheme overrides with a fixed color.
    /// </summary>
    private Color
        AccentColor { get; set; }

    /// <summary>
    /// Holds the default Color, with all channels zero, until SaveTheme runs.
    /// </summary>
    private Color LastColorSaved { get; set; }

    /// <summary>
    /// Stays empty until SaveTheme runs. ResetToLastTheme called before that passes the empty name
    /// to SetTheme, which falls back to Light.
    /// </summary>
    private string LastThemeSaved { get; set; }

    /// <summary>
    /// Null until the first SetTheme succeeds. SetTheme rebuilds it with a null resource list, so
    /// only its name and dark flag carry information.
    /// </summary>
    public IThemeInfo CurrentTheme { get; private set; }

    public IThemeInfos Themes { get; set; }

    public IAppearanceManager MLibManager { get; set; }

    public delegate void OnThemeAppliedDelegate(IThemeInfo currentTheme);

    /// <summary>
    /// Raised after both theme systems have been updated. Exceptions thrown by handlers are logged
    /// and not rethrown.
    /// </summary>
    public event OnThemeAppliedDelegate OnThemeApplied;

    /// <summary>
    /// The order matters: AccentColor must be set and all three themes registered before SetTheme
    /// passes Themes to the appearance manager. The last ThemeDefinition argument is true only for
    /// Dark, the same flag that SetTheme gives CurrentTheme.
    /// </summary>
    public ThemeService()
    {
        MLibManager = AppearanceManager.GetInstance();
        _settingsManager = SettingsManager.Instance;
        var themeSettings = _settingsManager.ThemeSettings;
        // When UseWindowsAccent is set, the stored accent is ignored and the Windows glass color
        // is used instead.
        AccentColor = themeSettings.UseWindowsAccent ? ThemeUtilities.DefaultAccentColor : themeSettings.AccentColor.ToMediaColor();
    
        LastColorSaved = new();
        LastThemeSaved = string.Empty;
        Themes = MLibManager.CreateThemeInfos();
        Themes.AddThemeInfo(
            new ThemeDefinition(DarkThemeName, Properties.Resource.ThemeNameDark,
            [
                .. ThemeResources.DarkResources
            ], true));

        Themes.AddThemeInfo(
            new ThemeDefinition(LightThemeName, Properties.Resource.ThemeNameLight,
            [
                .. ThemeResources.LightResources
            ], false));

        Themes.AddThemeInfo(
            new ThemeDefinition(BlueThemeName, Properties.Resource.ThemeNameBlue, 
            [
                .. ThemeResources.BlueResources
            ], false));

        // CurrentTheme is still null here, so the same-theme check cannot skip this call. A null
        // or empty stored name yields Light.
        this.SetTheme(themeSettings.Name);
    }

    public void UpdateService()
    {
        var themeSettings = _settingsManager.ThemeSettings;
        AccentColor = themeSettings.UseWindowsAccent ? ThemeUtilities.DefaultAccentColor : themeSettings.AccentColor.ToMediaColor();
        // Passing false reapplies the theme even when its name is unchanged, so an accent change
        // in the settings takes effect.
        this.SetTheme(themeSettings.Name, false);
    }

    public bool IsWindowsDefaultAccentColor()
    {
        // DefaultAccentColor is read once when ThemeUtilities is initialized, so a later change of
        // the Windows color is not seen here.
        return AccentColor == ThemeUtilities.DefaultAccentColor;
    }

    public void SetWindowsDefaultAccentColor()
    {
        AccentColor = ThemeUtilities.DefaultAccentColor;
        // As in UpdateService: reapply the current theme even though it is unchanged, so the new
        // accent is shown.
        SetTheme(CurrentTheme?.ThemeName, false);
    }

    public Color GetCurrentAccentColor()
    {
        // The default Color (transparent black), opaque black and any color with zero alpha are
        // all replaced by opaque RGB 27, 161, 226. The replacement is written back to AccentColor,
        // but the theme is not reapplied.
        if (AccentColor == default || 
            AccentColor == System.Windows.Media.Colors.Black ||
            AccentColor.A == 0)
        AccentColor = Color.FromRgb(27, 161, 226);
        
        return ThemeUtilities.CopyColor(AccentColor);
    }

    /// <summary>
    /// Without a theme the current one is kept; the theme is reapplied so the new accent is shown.
    /// </summary>
    public void SetThemeColor(Color newAccentColor, string newTheme = null)
    {
        AccentColor = ThemeUtilities.CopyColor(newAccentColor);            
        this.SetTheme(newTheme ?? CurrentTheme?.ThemeName, false);          
    }

    /// <summary>
    /// Only the appearance manager receives this color. AccentColor and the ControlzEx theme are
    /// left unchanged, and failures are logged rather than thrown.
    /// </summary>
    public void ChangeAccentColor(Color newAccentColor)
    {
        try
        {
            MLibManager.SetAccentColor(newAccentColor);
        }
        catch (System.Exception ex)
        {
            Log.Error(ex, "cannot set the accent color");
        }
    }

    public void SetTheme(string themeName = null, bool checkForSameTheme = true)
    {
        if (string.IsNullOrEmpty(themeName))
            themeName = LightThemeName;

        // This check runs before FirstCharToUpper. With "Dark" current, a request for "dark" does
        // not match, so the theme is applied again.
        if (CurrentTheme != null && string.Compare(themeName, CurrentTheme.ThemeName, StringComparison.Ordinal) == 0 && checkForSameTheme)
            return;

        // The accent is copied into a local variable so that the Blue override never overwrites
        // AccentColor, and the user's accent returns when switching away from Blue.
        var useAccentColor = AccentColor;

        try
        {
            themeName = themeName.FirstCharToUpper();
            if (string.Compare(themeName, BlueThemeName, StringComparison.Ordinal) == 0)
            {
                useAccentColor = Color.FromArgb(255, 0, 122, 204);
            }

            // ControlzEx is updated first, then the appearance manager. An exception in either is
            // caught by the outer handler, which leaves CurrentTheme unchanged and does not raise
            // the event.
            UpdateMahApps(themeName, useAccentColor);
            MLibManager.SetTheme(Themes, themeName, useAccentColor);
            // The display name is the plain theme name rather than the localized resource used at
            // registration.
            CurrentTheme = new ThemeDefinition(themeName, themeName, null, string.Compare(themeName, DarkThemeName, StringComparison.Ordinal) == 0);

            try
            {
                OnThemeApplied?.Invoke(CurrentTheme);
            }
            catch (System.Exception ex)
            {
                Log.Error(ex, "Something broke while setting the theme");
            }
        }
        catch (System.Exception ex)
        {
            Log.Error(ex, "cannot set the theme");
        }        
    }

    /// <summary>
    /// Any name other than exactly "Dark", including Blue, is mapped to the Light base. A runtime
    /// theme is generated from that base and the accent, registered, and made the theme of the
    /// whole application.
    /// </summary>
    private static void UpdateMahApps(string themeName, Color accent)
    {
        string baseThemeName =  string.Compare(themeName, DarkThemeName, StringComparison.Ordinal) == 0?
                                    DarkThemeName: LightThemeName;

        ControlzEx.Theming.ThemeManager.Current.AddTheme(ControlzEx.Theming.RuntimeThemeGenerator.Current.GenerateRuntimeTheme(baseThemeName, accent));
        ControlzEx.Theming.ThemeManager.Current.ChangeTheme(System.Windows.Application.Current, ControlzEx.Theming.ThemeManager.Current.AddTheme(ControlzEx.Theming.RuntimeThemeGenerator.Current.GenerateRuntimeTheme(baseThemeName, accent)));
    }

    public string GetCurrentTheme()
    {
        // Reports the name held by the appearance manager rather than CurrentTheme.
        return MLibManager.ThemeName.ToString();
    }

    public void ResetToLastTheme()
    {   
        // Uses a culture-sensitive, case-sensitive compare against the manager's theme name. For
        // example, after SaveTheme with Dark and red, previewing Light with green makes this
        // branch restore red and call SetTheme("Dark", false). Passing false matters when only the
        // color differs.
        if (!ThemeUtilities.AreEqualColors(AccentColor, LastColorSaved) || 
            string.Compare(LastThemeSaved, MLibManager?.ThemeName) != 0)
        {
            AccentColor = LastColorSaved;
            SetTheme(LastThemeSaved, false);
        }
    }

    /// <summary>
    /// Records the manager's theme name rather than CurrentTheme. A null manager stores null, which
    /// a later reset turns into Light.
    /// </summary>
    public void SaveTheme()
    {
        this.UpdateLastSavedColor(AccentColor);
        this.UpdateLastSavedTheme(MLibManager?.ThemeName);
    }

    private void UpdateLastSavedColor(Color lastColor)
    {
        LastColorSaved = lastColor;
    }

    private void UpdateLastSavedTheme(string lastTheme)
    {
        LastThemeSaved = lastTheme;
    }
}
