/*
 * Mirrors the DataGrid's current column position into an attached SelectedColumnIndex. Only a
 * change of the property hooks SelectedCellsChanged, so it must first be set to something other
 * than -1 before tracking starts.
 */
using System.Windows;
using System.Windows.Controls;
using Serilog;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class DataGridSelectedIndex
{
    public static readonly DependencyProperty SelectedColumnIndexProperty =
        DependencyProperty.RegisterAttached("SelectedColumnIndex", typeof(int), typeof(DataGridSelectedIndex),
            new PropertyMetadata(-1, OnSelectedColumnIndexChanged));

    public static int GetSelectedColumnIndex(DependencyObject obj)
    {
        return (int)obj.GetValue(SelectedColumnIndexProperty);
    }

    public static void SetSelectedColumnIndex(DependencyObject obj, int value)
    {
        obj.SetValue(SelectedColumnIndexProperty, value);
    }

    private static void OnSelectedColumnIndexChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid target)
        {
            return;
        }

        // Writing the index from the handler re-enters this callback, which just removes and
        // re-adds the same handler.
        target.SelectedCellsChanged -= Dgrid_SelectedCellsChanged;
        target.SelectedCellsChanged += Dgrid_SelectedCellsChanged;
    }

    private static void Dgrid_SelectedCellsChanged(object? sender, SelectedCellsChangedEventArgs e)
    {
        if (sender is not DataGrid target)
        {
            return;
        }

        // Selection changes raised before the grid has loaded are ignored.
        if (!target.IsLoaded)
        {
            return;
        }

        if (target.CurrentColumn == null)
        {
            return;
        }

        SetSelectedColumnIndex(target, target.CurrentColumn.DisplayIndex);
    }
}
