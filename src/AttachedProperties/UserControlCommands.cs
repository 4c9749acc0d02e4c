/*
 * Runs an attached command, with a null parameter, each time a UserControl raises Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public static class UserControlCommands
{

    public static readonly DependencyProperty LoadedCommandProperty =
        DependencyProperty.RegisterAttached("LoadedCommand", typeof(ICommand), typeof(UserControlCommands), new PropertyMetadata(null, OnCommandChanged));

    public static ICommand GetLoadedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(LoadedCommandProperty);
    }

    public static void SetLoadedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(LoadedCommandProperty, value);
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not UserControl ctrl) return;

        // Removing before adding keeps one handler across command changes. Loaded can fire more
        // than once, for example when the control is taken out of the visual tree and added again,
        // so the command may run several times.
        ctrl.Loaded -= UserControl_Loaded;
        ctrl.Loaded += UserControl_Loaded;
    }

    private static void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not UserControl ctrl) return;
        ICommand cmd = GetLoadedCommand(ctrl);
        cmd?.Execute(null);
    }


}
