/*
 * Chooses the result template for navigable search items, first by item kind for panes, settings
 * and commands, then by the view type the item opens.
 */
using System.Windows;
using System.Windows.Controls;

using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Interfaces;

namespace GALMEZA.UI.Wpf.TemplateSelectors;

public class SearchItemTemplateSelector : DataTemplateSelector {
    public DataTemplate? ScriptTemplate {
        get;
        set;
    }

    public DataTemplate? StateTemplate {
        get;
        set;
    }

    public DataTemplate? DataTableTemplate {
        get;
        set;
    }

    public DataTemplate? MethodTemplate {
        get;
        set;
    }

    public DataTemplate? VisionScriptTemplate {
        get;
        set;
    }

    public DataTemplate? PaneTemplate {
        get;
        set;
    }

    public DataTemplate? SettingsTemplate {
        get;
        set;
    }

    public DataTemplate? CameraTemplate {
        get;
        set;
    }

    public DataTemplate? PresetTemplate {
        get;
        set;
    }

    public DataTemplate? ColorTemplate {
        get;
        set;
    }

    public DataTemplate? CommandTemplate {
        get;
        set;
    }

    public DataTemplate? LightingControllerTemplate {
        get;
        set;
    }

    public DataTemplate? SceneTemplate {
        get;
        set;
    }

    public DataTemplate? PatternTemplate {
        get;
        set;
    }

    public override DataTemplate? SelectTemplate(object item, DependencyObject container) {
        // Objects that are not INavigatableSearchItem get the base selector's choice.
        if (item is not INavigatableSearchItem data) {
            return base.SelectTemplate(item, container);
        }

        // These three kind checks run before ViewType, so a Command item whose ViewType is Script
        // still gets CommandTemplate, not ScriptTemplate.
        if (data.ItemType == SearchItemType.Pane) {
            return this.PaneTemplate;
        }

        if (data.ItemType == SearchItemType.Settings) {
            return this.SettingsTemplate;
        }

        if (data.ItemType == SearchItemType.Command) {
            return this.CommandTemplate;
        }

        // Unmatched view types fall back to the base selector, while a matched type whose template
        // property is unset returns null.
        return data.ViewType switch {
            KnownViewTypes.Script => this.ScriptTemplate,
            KnownViewTypes.State => this.StateTemplate,
            KnownViewTypes.DataTable => this.DataTableTemplate,
            KnownViewTypes.Method => this.MethodTemplate,
            KnownViewTypes.VisionScriptTable => this.VisionScriptTemplate,
            KnownViewTypes.Camera => this.CameraTemplate,
            KnownViewTypes.Preset => this.PresetTemplate,
            KnownViewTypes.Color => this.ColorTemplate,
            KnownViewTypes.LightingController => this.LightingControllerTemplate,
            KnownViewTypes.Scene => this.SceneTemplate,
            KnownViewTypes.Pattern => this.PatternTemplate,
            _ => base.SelectTemplate(item, container),
        };
    }
}
