/*
 * Focuses a TextBox with the caret at the end of its text when it loads and whenever its
 * visibility changes. Optionally selects all of its text each time it gains focus. Both actions
 * are queued on the dispatcher rather than run inside the triggering event.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class TextBoxAutoFocusBehavior : Behavior<TextBox>
    {
        public bool SelectAllTextOnFocus { get; set; } = true;

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += FocusObject;
            AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
        }

        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // FocusObject ignores its event args, so passing none is harmless.
            FocusObject(sender, null!);
        }

        private void FocusObject(object sender, RoutedEventArgs e)
        {
            if (sender is not TextBox tb)
            {
                return;
            }

            // Focus() raises GotFocus synchronously, and that handler queues SelectAll to run
            // after this lambda. So when SelectAllTextOnFocus is true, the selection replaces the
            // caret placed at the end.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                // Set focus on the text box to automatically start keyboard input
                tb.CaretIndex = tb.Text.Length;
                tb.Focus();
            });
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Loaded -= FocusObject;
            AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
            AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
        }

        private void AssociatedObject_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is not TextBox tb || !SelectAllTextOnFocus)
            {
                return;
            }

            // Deferred, so the selection is applied after the focus change has finished.
            Application.Current.Dispatcher.BeginInvoke(tb.SelectAll);
        }
    }
}
