/*
 * Attaches two commands to a Window: one runs with a null parameter on Loaded, and the other runs
 * on Closing with the CancelEventArgs as its parameter. Each property hooks its own event once
 * when set, and each handler reads the current command when its event fires.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public static class WindowLoadedCommands
{

    public static readonly DependencyProperty WindowLoadedCommandProperty =
        DependencyProperty.RegisterAttached("WindowLoadedCommand", typeof(ICommand), typeof(WindowLoadedCommands), new PropertyMetadata(null, OnCommandChanged));

    public static readonly DependencyProperty WindowClosingCommandProperty =
        DependencyProperty.RegisterAttached("WindowClosingCommand", typeof(ICommand), typeof(WindowLoadedCommands), new PropertyMetadata(null, OnClosingChanged));

    public static ICommand GetWindowLoadedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(WindowLoadedCommandProperty);
    }

    public static void SetWindowLoadedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(WindowLoadedCommandProperty, value);
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Window wnd) return;

        // Removing before adding keeps one Loaded handler however often the command binding
        // changes.
        wnd.Loaded -= Window_Loaded;
        wnd.Loaded += Window_Loaded;
    }

    private static void Window_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not Window wnd) return;

        var cmd = GetWindowLoadedCommand(wnd);
        cmd?.Execute(null);
    }



    public static ICommand GetWindowClosingCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(WindowClosingCommandProperty);
    }

    public static void SetWindowClosingCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(WindowClosingCommandProperty, value);
    }

    private static void OnClosingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not Window wnd) return;

        wnd.Closing -= Window_Closing;
        wnd.Closing += Window_Closing;
    }

    private static void Window_Closing(object sender, CancelEventArgs e)
    {
        if (sender is not Window wnd) return;

        ICommand cmd = GetWindowClosingCommand(wnd);
        // Passing the CancelEventArgs lets the command set Cancel to true and keep the window
        // open, because the closing sequence reads Cancel after this handler returns. CanExecute
        // is not checked, and a null command leaves closing unaffected.
        cmd?.Execute(e);
    }

}
