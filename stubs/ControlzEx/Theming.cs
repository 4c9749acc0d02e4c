// Stand-in for ControlzEx's theming (ControlzEx.Theming): runtime themes of a base scheme and an accent, put into the application's resources
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ControlzEx.Theming
{
    public class Theme
    {
        public Theme(string name, ResourceDictionary resources)
        {
            Name = name;
            Resources = resources;
        }

        public string Name { get; }
        public ResourceDictionary Resources { get; }
    }

    public class RuntimeThemeGenerator
    {
        public static RuntimeThemeGenerator Current { get; } = new();

        /// <summary>
        /// Builds a theme of the base scheme ("Dark" or "Light") with the accent colour and brush.
        /// </summary>
        public Theme GenerateRuntimeTheme(string baseColorScheme, Color accentColor)
        {
            var name = $"{baseColorScheme}.Runtime_{accentColor}";
            return new Theme(name, new ResourceDictionary
            {
                [ThemeManager.ThemeNameKey] = name,
                ["ControlzEx.Colors.Accent"] = accentColor,
                ["ControlzEx.Brushes.Accent"] = new SolidColorBrush(accentColor)
            });
        }
    }

    public class ThemeManager
    {
        internal const string ThemeNameKey = "ControlzEx.Theme.Name";
        private readonly List<Theme> _themes = new();

        public static ThemeManager Current { get; } = new();

        /// <summary>
        /// Returns the known theme of the same name, or adds this one.
        /// </summary>
        public Theme AddTheme(Theme theme)
        {
            var known = _themes.FirstOrDefault(t => t.Name == theme.Name);
            if (known != null)
                return known;
            _themes.Add(theme);
            return theme;
        }

        /// <summary>
        /// Replaces the theme dictionary in the application's merged dictionaries.
        /// </summary>
        public void ChangeTheme(Application app, Theme theme)
        {
            var merged = app.Resources.MergedDictionaries;
            foreach (var dictionary in merged.Where(d => d.Contains(ThemeNameKey)).ToList())
                merged.Remove(dictionary);
            merged.Add(theme.Resources);
        }
    }
}
