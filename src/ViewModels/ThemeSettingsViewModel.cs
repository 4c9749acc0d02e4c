/*
 * Backs the appearance settings page and supplies two fixed palettes of suggested accent colors.
 * The view model edits the theme settings object taken from the shared settings manager. Choosing
 * a theme writes its name there, and choosing an accent color converts the WPF color into the
 * stored drawing color. The themes come from the theme service, and the initial selection matches
 * the current theme by name. Each palette color appears twice, once in an ordered list and once in
 * a color-to-name map, and the two must be kept in step by hand.
 */
using GALMEZA.Settings.Models;
using GALMEZA.UI.Wpf.Extensions;
using GALMEZA.UI.Wpf.Themes;
using GALMEZA.UI.Wpf.ViewModels.Base;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.Settings.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace GALMEZA.UI.Wpf.ViewModels;

/// <summary>
/// Nineteen colors, each parsed from a six-digit hex string when the type initializer runs.
/// </summary>
public static class MaterialColors
{
    /// <summary>
    /// Six hex digits carry no alpha, so the result is opaque: "#C62828" gives A=255, R=198, G=40,
    /// B=40.
    /// </summary>
    public static Color Red = (Color)ColorConverter.ConvertFromString("#C62828");
    public static Color Pink = (Color)ColorConverter.ConvertFromString("#AD1457");
    public static Color Purple = (Color)ColorConverter.ConvertFromString("#6A1B9A");
    public static Color DeepPurple = (Color)ColorConverter.ConvertFromString("#4527A0");
    public static Color Indigo = (Color)ColorConverter.ConvertFromString("#283593");
    public static Color Blue = (Color)ColorConverter.ConvertFromString("#1565C0");
    public static Color LightBlue = (Color)ColorConverter.ConvertFromString("#0277BD");
    public static Color Cyan = (Color)ColorConverter.ConvertFromString("#00838F");
    public static Color Teal = (Color)ColorConverter.ConvertFromString("#00695C");
    public static Color Green = (Color)ColorConverter.ConvertFromString("#2E7D32");
    public static Color LightGreen = (Color)ColorConverter.ConvertFromString("#558B2F");
    public static Color Lime = (Color)ColorConverter.ConvertFromString("#9E9D24");
    public static Color Yellow = (Color)ColorConverter.ConvertFromString("#F9A825");
    public static Color Amber = (Color)ColorConverter.ConvertFromString("#FF8F00");
    public static Color Orange = (Color)ColorConverter.ConvertFromString("#EF6C00");
    public static Color DeepOrange = (Color)ColorConverter.ConvertFromString("#D84315");
    public static Color Brown = (Color)ColorConverter.ConvertFromString("#4E342E");
    public static Color Grey = (Color)ColorConverter.ConvertFromString("#424242");
    public static Color BlueGrey = (Color)ColorConverter.ConvertFromString("#37474F");
}

/// <summary>
/// Twenty more colors built the same way. None of their values repeats a MaterialColors value,
/// which the dictionary below relies on because duplicate keys throw.
/// </summary>
public static class FlatColors
{
    public static Color Turquoise = (Color)ColorConverter.ConvertFromString("#1ABC9C");
    public static Color Emerland  = (Color)ColorConverter.ConvertFromString("#2ECC71");
    public static Color Peterriver = (Color)ColorConverter.ConvertFromString("#3498DB");
    public static Color Amethyst = (Color)ColorConverter.ConvertFromString("#9B59B6");
    public static Color Wetasphalt = (Color)ColorConverter.ConvertFromString("#34495E");
    public static Color Greensea = (Color)ColorConverter.ConvertFromString("#16A085");
    public static Color Nephritis = (Color)ColorConverter.ConvertFromString("#27AE60");
    public static Color Belizehole = (Color)ColorConverter.ConvertFromString("#2980B9");
    public static Color Wisteria = (Color)ColorConverter.ConvertFromString("#8E44AD");
    public static Color MidnightBlue = (Color)ColorConverter.ConvertFromString("#2C3E50");
    public static Color Sunflower = (Color)ColorConverter.ConvertFromString("#F1C40F");
    public static Color Carrot = (Color)ColorConverter.ConvertFromString("#E67E22");
    public static Color Alizarin = (Color)ColorConverter.ConvertFromString("#E74C3C");
    public static Color Clouds = (Color)ColorConverter.ConvertFromString("#ECF0F1");
    public static Color Concrete  = (Color)ColorConverter.ConvertFromString("#95A5A6");
    public static Color Orange = (Color)ColorConverter.ConvertFromString("#F39C12");
    public static Color Pumpkin = (Color)ColorConverter.ConvertFromString("#D35400");
    public static Color Pomegranate = (Color)ColorConverter.ConvertFromString("#C0392B");
    public static Color Silver  = (Color)ColorConverter.ConvertFromString("#BDC3C7");
    public static Color Asbestos  = (Color)ColorConverter.ConvertFromString("#7F8C8D");
}

/// <summary>
/// Reads and writes the theme settings held by the shared settings manager.
/// </summary>
public class ThemeSettingsViewModel : SettingsModuleBase
{
    private readonly ThemeService _themeService;
    /// <summary>
    /// The object edited by SelectedTheme and SelectedAccentColor; the constructor takes it from
    /// SettingsManager.ThemeSettings.
    /// </summary>
    private ThemeSettings _themeSettings;
    private ThemeDefinition _selectedTheme;
    private List<ThemeDefinition> _themes;

    public SettingsManager SettingsManager { get; set; }

    public ThemeSettings ThemeSettings
    {
        get => _themeSettings;
        set => SetProperty(ref _themeSettings, value);
    }

    public ThemeDefinition SelectedTheme
    {
        get => _selectedTheme;
        set
        {
            // The first assignment, made in the constructor while the field is still null, writes
            // no name. Each later selection stores the new theme name in ThemeSettings before
            // raising the change.
            if (_selectedTheme != null)
            {
                ThemeSettings.Name = value.ThemeName;
            }
            SetProperty(ref _selectedTheme, value);
        }
    }

    /// <summary>
    /// A change is raised only when the whole list is replaced; List&lt;T&gt; itself does not
    /// notify when items change.
    /// </summary>
    public List<ThemeDefinition> Themes
    {
        get => _themes;
        set => SetProperty(ref _themes, value);
    }

    /// <summary>
    /// Maps each suggested color to a display name. Color compares by value, so a color built
    /// elsewhere with the same channels finds its name.
    /// </summary>
    public Dictionary<Color, string> SuggestedColorsNames { get; set; }

    /// <summary>
    /// Holds the same 39 colors as the dictionary in the order listed, since a Dictionary does not
    /// promise an enumeration order.
    /// </summary>
    public List<Color> SuggestedColors { get; set; }

    public Color SelectedAccentColor
    {
        // Converts the stored drawing color to a WPF color on every read.
        get => ThemeSettings.AccentColor.ToMediaColor();
        // Converts the value back and stores it in ThemeSettings, so the color lives there and not
        // in this view model.
        set => ThemeSettings.AccentColor = value.ToDrawingColor();
    }

    public ThemeSettingsViewModel(ThemeService themeService) : base(Resource.AppearanceSettingTitle)
    {
        _themeService = themeService;
        // Must be set before the next line, which reads ThemeSettings from it.
        SettingsManager = SettingsManager.Instance;
        // Must be set before any binding reads SelectedAccentColor, whose getter dereferences it.
        ThemeSettings = SettingsManager.ThemeSettings;
        // Builds a new list from the service's theme infos; the cast throws if an item has another
        // type.
        Themes = new List<ThemeDefinition>(themeService.Themes.GetThemeInfos().Cast<ThemeDefinition>());
        // Uses an ordinal, case-sensitive match on the current theme name and yields null when no
        // theme matches.
        SelectedTheme = Themes.FirstOrDefault(x => x.ThemeName.Equals(themeService.CurrentTheme.ThemeName, StringComparison.Ordinal));
        // The collection initializer calls Add for each pair, which throws on a repeated key. All
        // values here are distinct, though the Material and Flat oranges share the name "Orange".
        SuggestedColorsNames = new Dictionary<Color, string>
        {
            // Material Colors
            { MaterialColors.Red,         "Red"             },
            { MaterialColors.Pink,        "Pink"            },
            { MaterialColors.Purple,      "Purple"          },
            { MaterialColors.DeepPurple,  "DeepPurple"      },
            { MaterialColors.Indigo,      "Indigo"          },
            { MaterialColors.Blue,        "Blue"            },
            { MaterialColors.LightBlue,   "LightBlue"       },
            { MaterialColors.Cyan,        "Cyan"            },
            { MaterialColors.Teal,        "Teal"            },
            { MaterialColors.Green,       "Green"           },
            { MaterialColors.LightGreen,  "LightGreen"      },
            { MaterialColors.Lime,        "Lime"            },
            { MaterialColors.Yellow,      "Yellow"          },
            { MaterialColors.Amber,       "Amber"           },
            { MaterialColors.Orange,      "Orange"          },
            { MaterialColors.DeepOrange,  "DeepOrange"      },
            { MaterialColors.Brown,       "Brown"           },
            { MaterialColors.Grey,        "Grey"            },
            { MaterialColors.BlueGrey,    "BlueGrey"        },
            //Flat colors
            { FlatColors.Turquoise,       "Turquoise"       },
            { FlatColors.Emerland,        "Emerland"        },
            { FlatColors.Peterriver,      "Peterriver"      },
            { FlatColors.Amethyst,        "Amethyst"        },
            { FlatColors.Wetasphalt,      "Wetasphalt"      },
            { FlatColors.Greensea,        "Greensea"        },
            { FlatColors.Nephritis,       "Nephritis"       },
            { FlatColors.Belizehole,      "Belizehole"      },
            { FlatColors.Wisteria,        "Wisteria"        },
            { FlatColors.MidnightBlue,    "MidnightBlue"    },
            { FlatColors.Sunflower,       "Sunflower"       },
            { FlatColors.Carrot,          "Carrot"          },
            { FlatColors.Alizarin,        "Alizarin"        },
            { FlatColors.Clouds,          "Clouds"          },
            { FlatColors.Concrete,        "Concrete"        },
            { FlatColors.Orange,          "Orange"          },
            { FlatColors.Pumpkin,         "Pumpkin"         },
            { FlatColors.Pomegranate,     "Pomegranate"     },
            { FlatColors.Silver,          "Silver"          },
            { FlatColors.Asbestos,        "Asbestos"        },
        };

        // Must list the same colors as SuggestedColorsNames so that every entry has a name.
        SuggestedColors = new List<Color>()
	    {
    		// Material Colors
            MaterialColors.Red,
            MaterialColors.Pink,
            MaterialColors.Purple,
            MaterialColors.DeepPurple,
            MaterialColors.Indigo,
            MaterialColors.Blue,
            MaterialColors.LightBlue,
            MaterialColors.Cyan,
            MaterialColors.Teal,
            MaterialColors.Green,
            MaterialColors.LightGreen,
            MaterialColors.Lime,
            MaterialColors.Yellow,
            MaterialColors.Amber,
            MaterialColors.Orange,
            MaterialColors.DeepOrange,
            MaterialColors.Brown,
            MaterialColors.Grey,
            MaterialColors.BlueGrey,
            //Flat colors
            FlatColors.Turquoise,
            FlatColors.Emerland,
            FlatColors.Peterriver,
            FlatColors.Amethyst,
            FlatColors.Wetasphalt,
            FlatColors.Greensea,
            FlatColors.Nephritis,
            FlatColors.Belizehole,
            FlatColors.Wisteria,
            FlatColors.MidnightBlue,
            FlatColors.Sunflower,
            FlatColors.Carrot,
            FlatColors.Alizarin,
            FlatColors.Clouds,
            FlatColors.Concrete,
            FlatColors.Orange,
            FlatColors.Pumpkin,
            FlatColors.Pomegranate,
            FlatColors.Silver,
            FlatColors.Asbestos
        };
    }
}
