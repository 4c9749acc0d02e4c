using System.Windows;
using System.Windows.Controls;

using GALMEZA.UI.Wpf.Services;

namespace GALMEZA.UI.Wpf.TemplateSelectors;

public class DialogOptionsTemplateSelector : DataTemplateSelector {
    public override DataTemplate? SelectTemplate(object item, DependencyObject container) {
        var element = container as FrameworkElement;
        if (item is not ICustomDialogOption parameters) {
            return base.SelectTemplate(item, container);
        }

        var template = element!.FindResource(parameters.TemplateName) as DataTemplate;

        return template;
    }
}
