/*
 * Chooses the data template for a custom dialog item from its ItemType, with one settable template
 * property per supported control kind.
 */
using System.Windows;
using System.Windows.Controls;

using GALMEZA.UI.Models.Dialog.CustomItems;

namespace GALMEZA.UI.Wpf.TemplateSelectors;

public class CustomDialogItemTemplateSelector : DataTemplateSelector {
    public override DataTemplate SelectTemplate(object item, DependencyObject container) {
        // Objects that are not ICustomDialogItem get the base selector's choice.
        if (item is not ICustomDialogItem dialogItem) {
            return base.SelectTemplate(item, container);
        }

        // An unlisted ItemType also falls back to the base selector, but a listed type whose
        // template property was never set returns null rather than the base choice.
        return dialogItem.ItemType switch {
            CustomDialogItemType.ToggleSwitch => ToggleSwitchTemplate,
            CustomDialogItemType.CheckBox => CheckBoxTemplate,
            CustomDialogItemType.TextBox => TextBoxTemplate,
            CustomDialogItemType.ComboBox => ComboboxTemplate,
            CustomDialogItemType.Button => ButtonTemplate,
            CustomDialogItemType.Label => LabelTemplate,
            _ => base.SelectTemplate(item, container),
        };
    }

    public DataTemplate? ToggleSwitchTemplate {
        get;
        set;
    }

    public DataTemplate? CheckBoxTemplate {
        get;
        set;
    }

    public DataTemplate? TextBoxTemplate {
        get;
        set;
    }

    public DataTemplate? ComboboxTemplate {
        get;
        set;
    }

    public DataTemplate? ButtonTemplate {
        get;
        set;
    }

    public DataTemplate? LabelTemplate {
        get;
        set;
    }
}
