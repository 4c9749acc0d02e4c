/*
 * Keeps a TextBox scrolled to its last line by scrolling to the end after every text change.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class TextBoxAutoScrollBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.TextChanged += ScrollToBottom;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.TextChanged -= ScrollToBottom;
        }

        private void ScrollToBottom(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox tb)
            {
                // Updating the layout first lets the scroll extent include the newly added text
                // before ScrollToEnd uses it.
                tb.UpdateLayout();
                tb.ScrollToEnd();
            }
        }
    }
}
