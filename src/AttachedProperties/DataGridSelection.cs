/*
 * Copies a DataGrid's selected items into a bound IList. Setting the attached list hooks
 * SelectionChanged once, and each selection change rebuilds the list from the grid's
 * SelectedItems.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class DataGridSelection
{
    public static readonly DependencyProperty SelectedItemsListProperty =
        DependencyProperty.RegisterAttached("SelectedItemsList", typeof(IList), typeof(DataGridSelection),
            new PropertyMetadata(null, OnListChanged));

    public static IList GetSelectedItemsList(DependencyObject obj)
    {
        return (IList)obj.GetValue(SelectedItemsListProperty);
    }

    public static void SetSelectedItemsList(DependencyObject obj, IList value)
    {
        obj.SetValue(SelectedItemsListProperty, value);
    }

    private static void OnListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid dgrid) return;

        // Removing before adding keeps one handler however often the list is replaced. Setting the
        // list to null leaves the handler attached, and it then returns early.
        dgrid.SelectionChanged -= Dgrid_SelectionChanged;
        dgrid.SelectionChanged += Dgrid_SelectionChanged;
    }

    private static void Dgrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is not DataGrid dgrid || GetSelectedItemsList(dgrid) is not IList list) return;

        // Clearing and then re-adding means the list holds only the items selected now, not
        // earlier selections.
        list.Clear();
        foreach (var item in dgrid.SelectedItems) list.Add(item);
    }
}
