/*
 * Runs one attached command whenever a ToggleButton becomes checked or unchecked. Setting the
 * command hooks both events once. Each handler passes control to InvokeCommand, which reads the
 * command when the event fires and executes it.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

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
        if (d is not ToggleButton toggleButton) { return; }

        // Each event gets its own remove-then-add pair, so repeated command changes never double
        // the calls. The indeterminate state raises neither event, so moving into it runs nothing.
        toggleButton.Checked -= ToggleButton_Checked;
        toggleButton.Checked += ToggleButton_Checked;
        toggleButton.Unchecked -= ToggleButton_Unchecked;
        toggleButton.Unchecked += ToggleButton_Unchecked;
    }

    private static void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
    {
        InvokeCommand(sender);
    }

    private static void ToggleButton_Checked(object sender, RoutedEventArgs e)
    {
        InvokeCommand(sender);
    }

    private static void InvokeCommand(object sender)
    {
        if (sender is not ToggleButton toggleButton) { return; }

        ICommand? cmd = GetOnStateChangedCommand(toggleButton);

        // The parameter is null, so the command gets no sign of whether the button was checked or
        // unchecked.
        cmd?.Execute(null);
    }
}
