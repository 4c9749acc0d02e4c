/*
 * Chooses a dialog option's template by resource lookup: the option's TemplateName is used as the
 * key, searched from the container element through WPF resource scope.
 */
using System.Windows;
using System.Windows.Controls;

using GALMEZA.UI.Wpf.Services;

namespace GALMEZA.UI.Wpf.TemplateSelectors;

public class DialogOptionsTemplateSelector : DataTemplateSelector {
    public override DataTemplate? SelectTemplate(object item, DependencyObject container) {
        var element = container as FrameworkElement;
        if (item is not ICustomDialogOption option) {
            return base.SelectTemplate(item, container);
        }

        // FindResource throws when the key is absent, and the as-cast yields null when the
        // resource is not a DataTemplate.
        return element!.FindResource(option.TemplateName) as DataTemplate;
    }
}
