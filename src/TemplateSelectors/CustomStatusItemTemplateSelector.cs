/*
 * Chooses the status bar template for ICustomStatusItem objects; other objects get the base
 * selector's choice.
 */
using System.Windows;
using System.Windows.Controls;

using GALMEZA.UI.Wpf.Enums;
using GALMEZA.UI.Wpf.Interfaces;

namespace GALMEZA.UI.Wpf.TemplateSelectors;

public class CustomStatusItemTemplateSelector : DataTemplateSelector {
    public override DataTemplate? SelectTemplate(object item, DependencyObject container) {
        if (item is not ICustomStatusItem statusItem) {
            return base.SelectTemplate(item, container);
        }

        // Only IconLabel is matched explicitly, so Separator and any other type value get
        // SeparatorTemplate.
        return statusItem.ItemType switch {
            CustomStatusItemType.IconLabel => this.IconLabelTemplate,
            _ => this.SeparatorTemplate,
        };
    }

    public DataTemplate? IconLabelTemplate {
        get;
        set;
    }

    public DataTemplate? SeparatorTemplate {
        get;
        set;
    }
}
