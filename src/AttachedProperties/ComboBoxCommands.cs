/*
 * Runs a command when a ComboBox's selection changes, passing a separately attached
 * CustomCommandParameter rather than the selected item. Setting the command only subscribes to
 * Loaded, and SelectionChanged is hooked once the box has loaded. Selection changes before that
 * point, for example from initial binding, reach no command. Loaded can fire more than once, so
 * each hookup removes before adding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class ComboBoxCommands
{
    public static readonly DependencyProperty CustomCommandParameterProperty = DependencyProperty.RegisterAttached(
        "CustomCommandParameter", typeof(object), typeof(ComboBoxCommands));

    private static readonly DependencyProperty SelectionChangedCommandProperty =
        DependencyProperty.RegisterAttached("SelectionChangedCommand", typeof(ICommand),
            typeof(ComboBoxCommands), new PropertyMetadata(null, OnCommandChanged));

    public static ICommand? GetSelectionChangedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(SelectionChangedCommandProperty);
    }

    public static void SetSelectionChangedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(SelectionChangedCommandProperty, value);
    }


    public static object? GetCustomCommandParameter(DependencyObject obj)
    {
        return obj.GetValue(CustomCommandParameterProperty);
    }

    public static void SetCustomCommandParameter(DependencyObject obj, object value)
    {
        obj.SetValue(CustomCommandParameterProperty, value);
    }

    private static void OnCommandChanged(DependencyObject obj,
        DependencyPropertyChangedEventArgs e)
    {
        if (obj is not ComboBox target)
        {
            return;
        }

        target.Loaded -= Cbox_Loaded;
        target.Loaded += Cbox_Loaded;
    }


    private static void Cbox_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not ComboBox target)
        {
            return;
        }

        target.SelectionChanged -= OnSelectionChanged;
        target.SelectionChanged += OnSelectionChanged;
    }

    private static void OnSelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        if (sender is not ComboBox target)
        {
            return;
        }

        var cmd = GetSelectionChangedCommand(target);
        // An event where neither collection holds items carries no change and is dropped before
        // the command runs.
        if (e.AddedItems.Count == 0 && e.RemovedItems.Count == 0)
        {
            return;
        }

        // A RoutedCommand is executed with the combo box as target, so command bindings along its
        // element tree can handle it; any other ICommand gets only the parameter.
        if (cmd is RoutedCommand)
        {
            ((RoutedCommand)cmd).Execute(GetCustomCommandParameter(target), target);
        }
        else
        {
            cmd?.Execute(GetCustomCommandParameter(target));
        }
    }
}
