/*
 * Clears a PasswordBox whenever its attached ClearText value changes, in either direction.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class PasswordBoxClear
{
    public static readonly DependencyProperty ClearTextProperty =
        DependencyProperty.RegisterAttached("ClearText", typeof(bool), typeof(PasswordBoxClear), new PropertyMetadata(false, OnClearTextChanged));


    public static bool GetClearText(DependencyObject obj)
    {
        return (bool)obj.GetValue(ClearTextProperty);
    }

    public static void SetClearText(DependencyObject obj, bool value)
    {
        obj.SetValue(ClearTextProperty, value);
    }

    private static void OnClearTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not PasswordBox pb) return;

        // Only a real change of value reaches this point, so setting true again does nothing. A
        // change from false to true and a change from true to false both clear the box.
        pb.Clear();
    }
}
