/*
 * Runs view-model commands when a Button is pressed and when it is released, apart from its Click.
 * Setting either attached property hooks the matching Preview mouse event. The handler reads the
 * current command from the button when the event fires and runs it with the button's
 * CommandParameter. Preview events tunnel, so they reach this code before the button's own
 * handling, and they do so for any mouse button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace GALMEZA.UI.Wpf.AttachedProperties;
public class ButtonClickCommands
{
    public static readonly DependencyProperty MouseDownCommandProperty =
        DependencyProperty.RegisterAttached("MouseDownCommand", typeof(ICommand),
            typeof(ButtonClickCommands), new PropertyMetadata(null, OnCommandDownSet));
    public static readonly DependencyProperty MouseUpCommandProperty =
        DependencyProperty.RegisterAttached("MouseUpCommand", typeof(ICommand),
            typeof(ButtonClickCommands), new PropertyMetadata(null, OnCommandUpSet));

    public static ICommand? GetMouseDownCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(MouseDownCommandProperty);
    }

    public static void SetMouseDownCommand(DependencyObject obj, ICommand? value)
    {
        obj.SetValue(MouseDownCommandProperty, value);
    }

    public static ICommand? GetMouseUpCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(MouseUpCommandProperty);
    }

    public static void SetMouseUpCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(MouseUpCommandProperty, value);
    }

    private static void OnCommandDownSet(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Button target)
        {
            return;
        }

        // Removing before adding keeps one subscription however often the command is set; setting
        // it to null leaves the handler attached, and the handler then finds no command and does
        // nothing.
        target.PreviewMouseDown -= OnMouseDown;
        target.PreviewMouseDown += OnMouseDown;
    }

    private static void OnCommandUpSet(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Button target)
        {
            return;
        }

        target.PreviewMouseUp -= OnMouseUp;
        target.PreviewMouseUp += OnMouseUp;
    }

    private static void OnMouseUp(object? sender, MouseButtonEventArgs e)
    {
        if (sender is not Button b)
        {
            return;
        }

        var cmd = GetMouseUpCommand(b);
        // CanExecute is not checked; a null command is skipped.
        cmd?.Execute(b.CommandParameter);
    }

    private static void OnMouseDown(object? sender, MouseButtonEventArgs e)
    {
        if (sender is not Button b)
        {
            return;
        }

        var cmd = GetMouseDownCommand(b);
        cmd?.Execute(b.CommandParameter);
    }
}
