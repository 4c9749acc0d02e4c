// Stand-in for MLib's theme interfaces (GALMEZA.UI.MLib.Interfaces): a theme's name and dictionaries, the theme list and the appearance manager
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace GALMEZA.UI.MLib.Interfaces
{
    public interface IThemeInfo
    {
        string ThemeName { get; }
        string DisplayName { get; }
        bool IsDark { get; }
        List<Uri> ThemeSources { get; }
    }

    public interface IThemeInfos
    {
        void AddThemeInfo(IThemeInfo theme);
        IEnumerable<IThemeInfo> GetThemeInfos();
    }

    public interface IAppearanceManager
    {
        string ThemeName { get; }
        IThemeInfos CreateThemeInfos();
        void SetTheme(IThemeInfos themes, string themeName, Color accentColor);
        void SetAccentColor(Color accentColor);
    }
}
