/*
 * Runs a command whenever a DataGrid creates a new item for its blank new-item row, passing that
 * item so a view model can fill in defaults. Setting the command hooks InitializingNewItem once,
 * and the handler reads the current command when the event fires.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class DataGridInitializingItem
{
    public static readonly DependencyProperty InitializingItemCommandProperty =
        DependencyProperty.RegisterAttached("InitializingItemCommand", typeof(ICommand),
            typeof(DataGridInitializingItem), new PropertyMetadata(null, OnCommandChanged));

    public static ICommand? GetInitializingItemCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(InitializingItemCommandProperty);
    }

    public static void SetInitializingItemCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(InitializingItemCommandProperty, value);
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid target)
        {
            return;
        }

        target.InitializingNewItem -= Dgrid_InitializingNewItem;
        target.InitializingNewItem += Dgrid_InitializingNewItem;
    }

    private static void Dgrid_InitializingNewItem(object? sender, InitializingNewItemEventArgs e)
    {
        if (sender is not DataGrid target)
        {
            return;
        }

        var cmd = GetInitializingItemCommand(target);
        // e.NewItem is the object just created; CanExecute is not checked, and a null command is
        // skipped.
        cmd?.Execute(e.NewItem);
    }
}
