/*
 * Lets a view bind a command to a left mouse button press on any UIElement and pass an optional
 * attached parameter. Setting the command attaches a MouseLeftButtonDown handler once. The handler
 * reads both attached values at click time, so later changes to the command or parameter take
 * effect without hooking the event again.
 */
using System.Windows;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class MouseClickCommand
{
    public static readonly DependencyProperty OnMouseLeftClickCommandProperty =
        DependencyProperty.RegisterAttached("OnMouseLeftClickCommand", typeof(ICommand), typeof(MouseClickCommand), new PropertyMetadata(null, CommandChanged));

    public static readonly DependencyProperty CommandParameterProperty =
        DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(MouseClickCommand), new PropertyMetadata(null));

    public static ICommand GetOnMouseLeftClickCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(OnMouseLeftClickCommandProperty);
    }

    public static void SetOnMouseLeftClickCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(OnMouseLeftClickCommandProperty, value);
    }

    public static object GetCommandParameter(DependencyObject obj)
    {
        return obj.GetValue(CommandParameterProperty);
    }

    public static void SetCommandParameter(DependencyObject obj, object value)
    {
        obj.SetValue(CommandParameterProperty, value);
    }

    private static void CommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not UIElement con) return;

        // Unsubscribing first keeps a single handler across repeated command changes. Clearing the
        // command leaves the handler in place, and a null command then does nothing.
        con.MouseLeftButtonDown -= Control_MouseLeftButtonDown;
        con.MouseLeftButtonDown += Control_MouseLeftButtonDown;
    }

    private static void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is not UIElement con) return;
        ICommand? command = GetOnMouseLeftClickCommand(con);
        // CanExecute is not consulted, so the command runs on every press, and the event is not
        // marked handled.
        command?.Execute(GetCommandParameter(con));
    }
}
