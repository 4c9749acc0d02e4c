using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALMEZA.CommonModels.Interfaces;
using GALMEZA.UI.Wpf.Models;

namespace GALMEZA.UI.Wpf.AttachedProperties;
public class DataGridEditCommands
{
    public static readonly DependencyProperty
        CellEditCanceledCommandProperty = DependencyProperty.RegisterAttached(
            "CellEditCanceledCommand", typeof(ICommand),
            typeof(DataGridEditCommands), new PropertyMetadata(null, OnEndEditCommandChanged));

    public static readonly DependencyProperty
        CellStartEditCommandProperty = DependencyProperty.RegisterAttached(
            "CellStartEditCommand", typeof(ICommand),
            typeof(DataGridEditCommands), new PropertyMetadata(null, OnStartEditCommandChanged));

    public static readonly DependencyProperty
        CellEndEditCommandProperty = DependencyProperty.RegisterAttached("CellEndEditCommand",
            typeof(ICommand), typeof(DataGridEditCommands),
            new PropertyMetadata(null, OnEndEditCommandChanged));

    /// <summary>
    /// Assumes a current column exists; otherwise the null column throws. A selected item that is
    /// not a DataRowView, such as the new-item placeholder, gives null. The column's place in
    /// Columns, which reordering on screen leaves alone, is used as the ItemArray index.
    /// </summary>
    private static IEditorItem? GetCurrentCell(DataGrid dataGrid)
    {
        if (dataGrid == null)
        {
            throw new ArgumentNullException(nameof(dataGrid));
        }

        // Selected row
        if (dataGrid.SelectedItem is not DataRowView row)
            return null;
        // Selected column
        var columnIndex = dataGrid.Columns.IndexOf(dataGrid.CurrentCell.Column);
        // Current cell
        var cellValue = row.Row.ItemArray[columnIndex];
        // Returns null when the cell value is not an IEditorItem.
        return cellValue as IEditorItem;
    }


    public static ICommand? GetCellEditCanceledCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(CellEditCanceledCommandProperty);
    }

    public static void SetCellEditCanceledCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CellEditCanceledCommandProperty, value);
    }


    public static ICommand? GetCellStartEditCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(CellStartEditCommandProperty);
    }

    public static void SetCellStartEditCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CellStartEditCommandProperty, value);
    }

    private static void OnStartEditCommandChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid target)
        {
            return;
        }

        target.BeginningEdit -= Dgrid_BeginningEdit;
        target.BeginningEdit += Dgrid_BeginningEdit;
    }

    private static void Dgrid_BeginningEdit(object? sender, DataGridBeginningEditEventArgs e)
    {
        if (sender is not DataGrid target)
        {
            return;
        }

        var cmd = GetCellStartEditCommand(target);
        // The command receives the cell behind the selected row and current column, not the cell
        // the event refers to.
        cmd?.Execute(GetCurrentCell(target));
    }


    public static ICommand? GetCellEndEditCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(CellEndEditCommandProperty);
    }

    public static void SetCellEndEditCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CellEndEditCommandProperty, value);
    }

    private static void OnEndEditCommandChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid target)
        {
            return;
        }

        // Remove-then-add keeps one handler when the command is reassigned.
        target.CellEditEnding -= Dgrid_CellEditEnding;
        target.CellEditEnding += Dgrid_CellEditEnding;
    }

    private static void Dgrid_CellEditEnding(object? sender, DataGridCellEditEndingEventArgs e)
    {
        if (sender is not DataGrid target)
        {
            return;
        }

        // Selected row
        var row = (DataRowView)e.Row.Item;
        // Selected column
        var columnIndex = target.Columns.IndexOf(e.Column);
        //Current cell
        var cellValue = row.Row.ItemArray[columnIndex];
        // A cancelled edit goes only to the cancel command; the end-edit command is not run. The
        // cancel command wires the grid as the end command does, so it also fires on its own.
        if (e.EditAction == DataGridEditAction.Cancel)
        {
            var cmdCancel = GetCellEditCanceledCommand(target);
            cmdCancel?.Execute(cellValue);
            return;
        }

        var cmd = GetCellEndEditCommand(target);
        cmd?.Execute(cellValue);
    }
}
