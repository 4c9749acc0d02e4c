/*
 * Runs an attached command on every TextBox text change and passes it an attached custom
 * parameter. Setting the command hooks TextChanged once. The handler reads both the command and
 * the parameter when the event fires.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class TextboxTextChanged
{

    public static readonly DependencyProperty TextChangedCommandProperty =
        DependencyProperty.RegisterAttached("TextChangedCommand", typeof(ICommand), typeof(TextboxTextChanged), new PropertyMetadata(null, OnCommandChanged));

    public static readonly DependencyProperty CustomCommandParameterProperty =
            DependencyProperty.RegisterAttached("CustomCommandParameter", typeof(object), typeof(TextboxTextChanged), new PropertyMetadata(null));

    public static ICommand GetTextChangedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(TextChangedCommandProperty);
    }

    public static void SetTextChangedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(TextChangedCommandProperty, value);
    }

    public static object GetCustomCommandParameter(DependencyObject obj)
    {
        return obj.GetValue(CustomCommandParameterProperty);
    }

    public static void SetCustomCommandParameter(DependencyObject obj, object value)
    {
        obj.SetValue(CustomCommandParameterProperty, value);
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is TextBox tb)
        {
            // Removing before adding avoids running the command twice when its binding changes. If
            // the command later becomes null, the handler stays and simply does nothing.
            tb.TextChanged -= Tb_TextChanged;
            tb.TextChanged += Tb_TextChanged;
        }
    }

    private static void Tb_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender is not TextBox tb) return;

        ICommand cmd = GetTextChangedCommand(tb);

        // A RoutedCommand is executed with the box as its target, so command bindings on the box
        // or its ancestors can handle it. Any other command gets only the parameter. The parameter
        // is read per event, so its current value is used, and CanExecute is never consulted.
        if(cmd is RoutedCommand routed)
        {
            routed.Execute(GetCustomCommandParameter(tb), tb);
        }
        else
        {
            cmd?.Execute(GetCustomCommandParameter(tb));
        }
    }
}
