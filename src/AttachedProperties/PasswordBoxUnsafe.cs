/*
 * Copies a PasswordBox's plain-text password into an attached string that a view model can bind,
 * and can also run a command after each change. Any change to the attached string hooks
 * PasswordChanged once. From then on, every edit writes the box's Password back into the attached
 * property and then executes the command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class PasswordBoxUnsafe
{
    public static readonly DependencyProperty UnsafePasswordProperty =
        DependencyProperty.RegisterAttached("UnsafePassword", typeof(string), typeof(PasswordBoxUnsafe), new PropertyMetadata(null, OnPasswordChanged));

    public static readonly DependencyProperty PasswordChangedCommandProperty =
        DependencyProperty.RegisterAttached("PasswordChangedCommand", typeof(ICommand), typeof(PasswordBoxUnsafe), new PropertyMetadata(null));

    public static string GetUnsafePassword(DependencyObject obj)
    {
        return (string)obj.GetValue(UnsafePasswordProperty);
    }

    public static void SetUnsafePassword(DependencyObject obj, string value)
    {
        obj.SetValue(UnsafePasswordProperty, value);
    }

    public static ICommand GetPasswordChangedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(PasswordChangedCommandProperty);
    }

    public static void SetPasswordChangedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(PasswordChangedCommandProperty, value);
    }



    private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is PasswordBox pb)
        {
            // Removing before adding keeps one handler, even though the write-back in the handler
            // changes this property again and re-enters this callback.
            pb.PasswordChanged -= Pb_PasswordChanged;
            pb.PasswordChanged += Pb_PasswordChanged;
        }
    }

    private static void Pb_PasswordChanged(object sender, RoutedEventArgs e)
    {
        if (sender is not PasswordBox pb) return;

        SetUnsafePassword(pb, pb.Password);

        ICommand? cmd = GetPasswordChangedCommand(pb);
        if (cmd is null)
        {
            return;
        }

        // A RoutedCommand is executed with the box as its target, so routing starts from the box.
        // Any other command gets a null parameter. CanExecute is not checked in either case.
        if (cmd is RoutedCommand routed)
        {
            routed.Execute(null, pb);
        }
        else
        {
            cmd.Execute(null);
        }

    }
}
