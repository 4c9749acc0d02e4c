/*
 * When a TabControl loads, selects the first tab whose item is a UserControl of exactly the
 * attached type.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class TabControlSelectType
{
    public static readonly DependencyProperty SelectByTypeProperty =
        DependencyProperty.RegisterAttached("SelectByType", typeof(System.Type), typeof(TabControlSelectType), new PropertyMetadata(null, OnTypeChanged));

    public static System.Type GetSelectByType(DependencyObject obj)
    {
        return (System.Type)obj.GetValue(SelectByTypeProperty);
    }

    public static void SetSelectByType(DependencyObject obj, System.Type value)
    {
        obj.SetValue(SelectByTypeProperty, value);
    }

    private static void OnTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TabControl tab) return;

        // Selection happens only in Loaded, so changing the type after the control has loaded
        // takes effect at the next Loaded event.
        tab.Loaded -= TabControl_Loaded;
        tab.Loaded += TabControl_Loaded;
    }

    private static void TabControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not TabControl tab) return;

        var type = GetSelectByType(tab);
        if (type is null) { return; }

        // The type must match exactly, so a subclass of the attached type is not chosen. Items
        // that are not UserControls, such as TabItems wrapping content, are skipped.
        var ctrl = tab.Items.OfType<UserControl>().FirstOrDefault(x => x.GetType() == type);

        if (ctrl is null) return;

        tab.SelectedIndex = tab.Items.IndexOf(ctrl);
    }
}
