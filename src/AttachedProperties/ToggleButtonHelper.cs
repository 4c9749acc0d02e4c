using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

/// <summary>
/// Runs one command for both Checked and Unchecked with a null parameter, so the command is not
/// told which state was entered. Entering the indeterminate state of a three-state button does not
/// run it.
/// </summary>
public class ToggleButtonHelper
{
    public static readonly DependencyProperty OnStateChangedCommandProperty =
        DependencyProperty.RegisterAttached("OnStateChangedCommand", typeof(ICommand), typeof(ToggleButtonHelper), new PropertyMetadata(null, OnCommandChanged));

    public static ICommand GetOnStateChangedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(OnStateChangedCommandProperty);
    }

    public static void SetOnStateChangedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(OnStateChangedCommandProperty, value);
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ToggleButton ton) { return; }

        ton.Checked -= AssociatedObject_Checked;
        ton.Checked += AssociatedObject_Checked;
        ton.Unchecked -= AssociatedObject_Unchecked;
        ton.Unchecked += AssociatedObject_Unchecked;
    }

    private static void AssociatedObject_Unchecked(object sender, RoutedEventArgs e)
    {
        InvokeCommand(sender);
    }

    private static void AssociatedObject_Checked(object sender, RoutedEventArgs e)
    {
        InvokeCommand(sender);
    }

    private static void InvokeCommand(object sender)
    {
        if (sender is not ToggleButton ton) { return; }

        ICommand? cmd = GetOnStateChangedCommand(ton);

        cmd?.Execute(null);
    }
}
