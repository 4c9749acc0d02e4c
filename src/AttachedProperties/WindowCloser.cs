/*
 * Lets a view model close its window, and refuse a close, through the ICloseWindows interface on
 * the window's DataContext. Enabling the flag hooks Loaded and Closing. At load, the view model's
 * Close action is wired to Window.Close. On each Closing, the view model's CanClose decides
 * whether to cancel.
 */
using System.Windows;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class WindowCloser
{
    public static readonly DependencyProperty EnableWindowClosingProperty =
        DependencyProperty.RegisterAttached("EnableWindowClosing", typeof(bool), typeof(WindowCloser), new PropertyMetadata(false, OnEnableWindowClosingChanged));

    public static bool GetEnableWindowClosing(DependencyObject obj)
    {
        return (bool)obj.GetValue(EnableWindowClosingProperty);
    }

    public static void SetEnableWindowClosing(DependencyObject obj, bool value)
    {
        obj.SetValue(EnableWindowClosingProperty, value);
    }

    private static void OnEnableWindowClosingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Window wnd) return;

        // Removing first keeps one handler each; turning the flag off leaves none.
        wnd.Loaded -= Window_Loaded;
        wnd.Closing -= Window_Closing;
        if (e.NewValue is not true) return;
        wnd.Loaded += Window_Loaded;
        wnd.Closing += Window_Closing;
    }

    private static void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (sender is not Window wnd) return;
        if (wnd.DataContext is not Wpf.Interfaces.ICloseWindows vm) return;

        e.Cancel = !vm.CanClose;
    }

    private static void Window_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not Window wnd) return;
        // The DataContext must already implement ICloseWindows when the window loads. A view model
        // assigned later is never wired to Close, although Closing still consults whatever
        // DataContext is present at that moment.
        if (wnd.DataContext is not Wpf.Interfaces.ICloseWindows vm) return;

        vm.Close += () => wnd.Close();
    }
}
