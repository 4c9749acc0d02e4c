/*
 * Describes one selectable theme as a bindable object: a key name, a display name, a dark flag and
 * the list of resource URIs that make up the theme. Every constructor first runs the protected
 * one, so DisplayName starts empty and ThemeSources is a fresh empty list that the public
 * constructors and AddResources then append to.
 */
using GALMEZA.MVVM;
using GALMEZA.UI.MLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALMEZA.UI.Wpf.Themes
{
    public class ThemeDefinition : BindableBase, IThemeInfo
    {
        private bool _isSelected;
        private bool _isDark;
        private string _themeName;
        private string _displayName;
        private List<Uri> _themeSources;

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsDark
        {
            get => _isDark;
            set => SetProperty(ref _isDark, value);
        }

        public string ThemeName
        {
            get => _themeName;
            set => SetProperty(ref _themeName, value);
        }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        public List<Uri> ThemeSources
        {
            get => _themeSources;
            set => SetProperty(ref _themeSources, value);
        }

        /// <summary>
        /// Each source is rebuilt from its OriginalString as a relative Uri, so a source whose
        /// string is absolute makes the Uri constructor throw UriFormatException; a null list
        /// leaves ThemeSources empty.
        /// </summary>
        public ThemeDefinition(string themeName, string localizedName, List<Uri> themeSources, bool isDark = false)
            : this()
        {
            ThemeName = themeName;
            DisplayName = localizedName;
            if (themeSources != null)
                foreach (var s in themeSources)
                {
                    ThemeSources.Add(new Uri(s.OriginalString, UriKind.Relative));
                }
            IsDark = isDark;
        }
        /// <summary>
        /// Copies only DisplayName and a new list of the sources; ThemeName stays null and IsDark
        /// stays false.
        /// </summary>
        public ThemeDefinition(IThemeInfo theme)
            : this()
        {
            DisplayName = theme.DisplayName;
            ThemeSources = theme.ThemeSources.ToList();
        }
        protected ThemeDefinition()
        {
            DisplayName = string.Empty;
            ThemeSources = new List<Uri>();
        }

        /// <summary>
        /// Appends the URIs unchanged, without the relative conversion the constructor does; a null
        /// list throws when enumerated.
        /// </summary>
        public void AddResources(List<Uri> additionalResource)
        {
            foreach (Uri res in additionalResource)
            {
                ThemeSources.Add(res);
            }
        }

        public override string ToString()
        {
            return DisplayName ?? base.ToString();
        }
    }
}
