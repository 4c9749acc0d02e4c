/*
 * Sends each DataGrid cell edit start and end to one command as a CustomDataGridEditArgs that
 * carries an item, the column header, the cell text and whether the edit is starting. Setting the
 * command hooks BeginningEdit, CellEditEnding and SelectedCellsChanged; the last keeps
 * SelectedColumnIndex in step with the current column. The command may request a row commit
 * through the args while a static flag suppresses the nested edit-ending event. ManualUpdateView
 * lets a view model force a commit and refresh.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALMEZA.UI.Wpf.Models;
using Serilog;

namespace GALMEZA.UI.Wpf.AttachedProperties;

[Obsolete("Do not use this class as it is outdated and has some bugs")]
public class DataGridCellEditingLegacy
{
    public static readonly DependencyProperty
        CellStartEndEditCommandProperty = DependencyProperty.RegisterAttached(
            "CellStartEndEditCommand", typeof(ICommand),
            typeof(DataGridCellEditingLegacy), new PropertyMetadata(null, OnCommandChanged));

    /// <summary>
    /// Any new value commits the edit and refreshes the items, but only a DataView also replaces
    /// ItemsSource. Setting the same value again is no change and does nothing.
    /// </summary>
    public static readonly DependencyProperty
        ManualUpdateViewProperty = DependencyProperty.RegisterAttached(
            "ManualUpdateView", typeof(object),
            typeof(DataGridCellEditingLegacy), new PropertyMetadata(null, OnUpdateViewChanged));

    /// <summary>
    /// Written by the selection handler; -1 until a cell with a current column is selected. It has
    /// no change callback, so setting it does not move the selection.
    /// </summary>
    public static readonly DependencyProperty
        SelectedColumnIndexProperty = DependencyProperty.RegisterAttached(
            "SelectedColumnIndex", typeof(int),
            typeof(DataGridCellEditingLegacy), new PropertyMetadata(-1));

    public static ICommand? GetCellStartEndEditCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(CellStartEndEditCommandProperty);
    }

    public static void SetCellStartEndEditCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CellStartEndEditCommandProperty, value);
    }

    public static object? GetManualUpdateView(DependencyObject obj)
    {
        return obj.GetValue(ManualUpdateViewProperty);
    }

    public static void SetManualUpdateView(DependencyObject obj, object value)
    {
        obj.SetValue(ManualUpdateViewProperty, value);
    }

    public static int GetSelectedColumnIndex(DependencyObject obj)
    {
        return (int)obj.GetValue(SelectedColumnIndexProperty);
    }

    public static void SetSelectedColumnIndex(DependencyObject obj, int value)
    {
        obj.SetValue(SelectedColumnIndexProperty, value);
    }

    private static void OnUpdateViewChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid target)
        {
            return;
        }

        if (e.NewValue is DataView dview)
        {
            target.ItemsSource = dview;
        }

        // CommitEdit must come before Refresh, because Items.Refresh throws while an edit or a new
        // item is still pending.
        target.CommitEdit();
        target.Items.Refresh();
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid target)
        {
            return;
        }

        // Removing before adding keeps one set of handlers when the command changes, so every edit
        // invokes the command once.
        target.BeginningEdit -= Dgrid_BeginningEdit;
        target.BeginningEdit += Dgrid_BeginningEdit;
        target.CellEditEnding -= Dgrid_CellEditEnding;
        target.CellEditEnding += Dgrid_CellEditEnding;
        target.SelectedCellsChanged -= Dgrid_SelectedCellsChanged;
        target.SelectedCellsChanged += Dgrid_SelectedCellsChanged;
    }

    private static void Dgrid_SelectedCellsChanged(object? sender, SelectedCellsChangedEventArgs e)
    {
        if (sender is not DataGrid target)
        {
            return;
        }

        if (target.CurrentColumn == null)
        {
            return;
        }

        SetSelectedColumnIndex(target, target.CurrentColumn.DisplayIndex);
    }

    private static void Dgrid_CellEditEnding(object? sender, DataGridCellEditEndingEventArgs e) { InvokeCommand(sender, e); }

    private static void Dgrid_BeginningEdit(object? sender, DataGridBeginningEditEventArgs e) { InvokeCommand(sender, e); }

    /// <summary>
    /// True while a requested row commit runs; the cell edit ending that the commit raises again is
    /// not passed to the command.
    /// </summary>
    private static bool _committing;

    private static void InvokeCommand(object? sender, object? e)
    {
        if (sender is not DataGrid target || _committing)
        {
            return;
        }

        var cmd = GetCellStartEndEditCommand(target);
        object? item = null;


        object? header;
        // Starts empty, so an edit-ending element that is neither a TextBox nor a ContentPresenter
        // sends an empty string and a null item.
        string? data = "";
        switch (e)
        {
            case DataGridBeginningEditEventArgs beginning:
            {
                // EditingEventArgs is the input event that started the edit, and its Source is the
                // element that was hit. A TextBlock there sends its displayed text and the row
                // item.
                if (beginning.EditingEventArgs != null && beginning.EditingEventArgs.Source is TextBlock tbtarget)
                {
                    data = tbtarget.Text;
                    item = beginning.Row.Item;
                }
                else if (beginning.EditingEventArgs != null
                         && beginning.EditingEventArgs.Source is ContentPresenter cpe)
                {
                    data = cpe.Content.ToString();
                    item = cpe.Content;
                }
                else if (beginning.EditingEventArgs != null)
                {
                    // An unrecognised source is logged, and the raw input event args are sent as
                    // the item with empty text.
                    Log.Error("item: {Args}", beginning.EditingEventArgs);
                    item = beginning.EditingEventArgs;
                }
                else
                {
                    // Null EditingEventArgs means the edit was started in code, such as by
                    // BeginEdit(); the cell content is assumed to be a ContentPresenter, and the
                    // cast throws otherwise.
                    var cpc = (ContentPresenter)beginning.Column.GetCellContent(beginning.Row); // get cell content
                    item = cpc.DataContext;
                    data = cpc.Content.ToString();
                }

                header = beginning.Column.Header;
                break;
            }
            case DataGridCellEditEndingEventArgs ending:
            {
                // While a text column is being edited it shows a TextBox, so its Text is the new
                // value that is not yet committed.
                if (ending.EditingElement is TextBox tbtarget)
                {
                    data = tbtarget.Text;
                    item = ending.Row.Item;
                }
                else if (ending.EditingElement is ContentPresenter cpe)
                {
                    data = cpe.Content.ToString();
                    item = cpe.Content;
                }

                header = ending.Column.Header;
                break;
            }
            default:
                return;
        }

        // args.Commit is read back after the command runs, so the command asks for a row commit by
        // setting it.
        var args = new CustomDataGridEditArgs(item, header, data, e is DataGridBeginningEditEventArgs,
            false);
        if (cmd is RoutedCommand)
        {
            ((RoutedCommand)cmd).Execute(args, target);
        }
        else
        {
            cmd?.Execute(args);
        }

        if (!args.Commit)
        {
            return;
        }

        Log.Verbose("Commiting datagrid changes");
        try
        {
            _committing = true;
            // Committing the row raises CellEditEnding for the open cell. _committing makes
            // InvokeCommand return at once for that event, and the finally block clears the flag
            // even if the commit throws.
            target.CommitEdit(DataGridEditingUnit.Row, true);
            Log.Verbose("changes committed successfully");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Cannot commit changes");
        }
        finally
        {
            _committing = false;
        }
    }
}
