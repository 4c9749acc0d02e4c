/*
 * Scrolls tree view items into view. IsBroughtIntoViewWhenSelected subscribes an item to its own
 * Selected event and calls BringIntoView when that item, and not a descendant, becomes selected.
 * OnCustomProperty and OnCustomProperty2 share one callback, which brings the item into view each
 * time either flag changes to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class TreeViewItemBringIntoView
{
    public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
        DependencyProperty.RegisterAttached(
            "IsBroughtIntoViewWhenSelected",
            typeof(bool),
            typeof(TreeViewItemBringIntoView),
            new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

    public static readonly DependencyProperty OnCustomPropertyProperty =
        DependencyProperty.RegisterAttached("OnCustomProperty", typeof(bool), typeof(TreeViewItemBringIntoView), new PropertyMetadata(false, OnCustomPropertyChanged));

    /// <summary>
    /// Uses the same callback as OnCustomProperty, giving a second, independent trigger that
    /// behaves the same way.
    /// </summary>
    public static readonly DependencyProperty OnCustomProperty2Property =
        DependencyProperty.RegisterAttached("OnCustomProperty2", typeof(bool), typeof(TreeViewItemBringIntoView), new PropertyMetadata(false, OnCustomPropertyChanged));

    public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
    {
        return (bool)treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
    }

    public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
    {
        treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
    }

    private static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj,
                                                               DependencyPropertyChangedEventArgs e)
    {
        if (depObj is not TreeViewItem item)
            return;

        if (e.NewValue is not bool)
        {
            return;
        }

        // No removal is needed before adding, because the callback runs only on a real change. A
        // true value therefore always follows a false one, and this callback leaves the item with
        // at most one handler.
        if ((bool)e.NewValue)
        {
            // If the flag is turned on while the item is already selected, Selected is raised by
            // hand, so the item scrolls into view at once instead of waiting for the next
            // selection.
            item.Selected += OnTreeViewItemSelected;

            if (item.IsSelected)
            {
                item.RaiseEvent(new RoutedEventArgs(TreeViewItem.SelectedEvent));
            }
        }
        else
        {
            item.Selected -= OnTreeViewItemSelected;
        }
    }

    private static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
    {
        // Only react to the Selected event raised by the TreeViewItem
        // whose IsSelected property was modified.  Ignore all ancestors
        // who are merely reporting that a descendant's Selected fired.
        if (!ReferenceEquals(sender, e.OriginalSource))
            return;

        if (e.OriginalSource is TreeViewItem item)
            item.BringIntoView();
    }


    public static bool GetOnCustomProperty(DependencyObject obj)
    {
        return (bool)obj.GetValue(OnCustomPropertyProperty);
    }

    public static void SetOnCustomProperty(DependencyObject obj, bool value)
    {
        obj.SetValue(OnCustomPropertyProperty, value);
    }

    private static void OnCustomPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only a change to true scrolls. Because the callback needs a real change, the flag must
        // go back to false and then to true to bring the same item into view again.
        if (d is not TreeViewItem item || e.NewValue is not bool value || !value)
        {
            return;
        }

        item.BringIntoView();
    }

    public static bool GetOnCustomProperty2(DependencyObject obj)
    {
        return (bool)obj.GetValue(OnCustomProperty2Property);
    }

    public static void SetOnCustomProperty2(DependencyObject obj, bool value)
    {
        obj.SetValue(OnCustomProperty2Property, value);
    }
}
