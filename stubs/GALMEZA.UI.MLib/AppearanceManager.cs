// Stand-in for MLib's appearance manager (GALMEZA.UI.MLib): swaps the application's theme dictionaries and sets the accent resources
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALMEZA.UI.MLib.Interfaces;

namespace GALMEZA.UI.MLib
{
    public class AppearanceManager : IAppearanceManager
    {
        private static readonly AppearanceManager Instance = new();
        private readonly List<ResourceDictionary> _applied = new();

        public static IAppearanceManager GetInstance() => Instance;

        public string ThemeName { get; private set; }

        public IThemeInfos CreateThemeInfos() => new ThemeInfos();

        /// <summary>
        /// Replaces the dictionaries of the previous theme in the application's merged dictionaries
        /// with the sources of the theme named <paramref name="themeName"/>, then sets the accent.
        /// </summary>
        public void SetTheme(IThemeInfos themes, string themeName, Color accentColor)
        {
            var theme = themes.GetThemeInfos().First(t => t.ThemeName == themeName);
            var merged = Application.Current.Resources.MergedDictionaries;
            foreach (var dictionary in _applied)
                merged.Remove(dictionary);
            _applied.Clear();
            foreach (var source in theme.ThemeSources)
            {
                var dictionary = new ResourceDictionary { Source = source };
                merged.Add(dictionary);
                _applied.Add(dictionary);
            }

            ThemeName = themeName;
            SetAccentColor(accentColor);
        }

        /// <summary>
        /// Sets "AccentColor" and "AccentBrush" in the application's resources.
        /// </summary>
        public void SetAccentColor(Color accentColor)
        {
            Application.Current.Resources["AccentColor"] = accentColor;
            Application.Current.Resources["AccentBrush"] = new SolidColorBrush(accentColor);
        }

        private class ThemeInfos : List<IThemeInfo>, IThemeInfos
        {
            public void AddThemeInfo(IThemeInfo theme) => Add(theme);

            public IEnumerable<IThemeInfo> GetThemeInfos() => this;
        }
    }
}
