/*
 * Lets a CheckBox run a bound command on each click, passing either a custom parameter or its
 * checked state. Setting OnChangedCommand hooks the box's Click event. The click handler reads
 * both attached properties at click time, so a later change to either takes effect on the next
 * click without hooking again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public static class CheckboxOnChanged
    {
        private static readonly DependencyProperty OnChangedCommandProperty =
           DependencyProperty.RegisterAttached("OnChangedCommand",
                                              typeof(ICommand),
                                              typeof(CheckboxOnChanged),
                                              new PropertyMetadata(null, OnCommandChanged));

        /// <summary>
        /// When non-null, this value is passed to the command in place of IsChecked.
        /// </summary>
        public static readonly DependencyProperty CustomCommandParameterProperty =
            DependencyProperty.RegisterAttached("CustomCommandParameter",
                                                typeof(object),
                                                typeof(CheckboxOnChanged),
                                                new PropertyMetadata(null));

        static void OnCommandChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is CheckBox element)
            {
                // Removing before adding keeps one subscription when the command is replaced,
                // since the static handler is the same delegate each time; after the command is
                // cleared to null the handler stays attached but returns early.
                element.Click -= HandleOnClick;
                element.Click += HandleOnClick;
            }
        }

        public static ICommand GetOnChangedCommand(DependencyObject obj)
        {
            return obj.GetValue(OnChangedCommandProperty) as ICommand;
        }

        public static void SetOnChangedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(OnChangedCommandProperty, value);
        }

        static void HandleOnClick(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox == null)
                return;

            var command = GetOnChangedCommand(checkbox);
            if (command == null)
                return;

            // A RoutedCommand gets the box as its target so it can route from it; other commands
            // take only the parameter. For example, with no custom parameter a ticked box executes
            // with true, and a three-state box in its middle state passes null.
            if (command is RoutedCommand)
                ((RoutedCommand)command).Execute(GetCustomCommandParameter(checkbox) ?? checkbox.IsChecked, checkbox);
            else
                command.Execute(GetCustomCommandParameter(checkbox) ?? checkbox.IsChecked);
        }

        public static object GetCustomCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CustomCommandParameterProperty);
        }

        public static void SetCustomCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CustomCommandParameterProperty, value);
        }
    }
}
