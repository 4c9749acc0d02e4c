using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class RichTextBoxAutoScrollBehavior : Behavior<RichTextBox>
    {
        #region Attached Properties

        /// <summary>
        /// Defaults to true, so a new log starts following appended text. Each RichTextBox keeps its
        /// own value, which is its auto-scroll state.
        /// </summary>
        public static readonly DependencyProperty AutoScrollEnabledProperty =
            DependencyProperty.RegisterAttached("AutoScrollEnabled", typeof(bool), typeof(RichTextBoxAutoScrollBehavior), new PropertyMetadata(true, ScrollChanged));

        public static bool GetAutoScrollEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoScrollEnabledProperty);
        }

        public static void SetAutoScrollEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoScrollEnabledProperty, value);
        }

        #endregion

        #region Overrides

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        #endregion

        /// <summary>
        /// Callback when the property is changed and the value is a bool
        /// Scrolls to the end of the richtextbox if we need to auto scroll
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ScrollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RichTextBox richTextBox && e.NewValue is bool value)
            {
                // Jumps to the end only on a switch from off to on, not when re-enabling while
                // already on.
                if (value && !(bool)e.OldValue)
                {
                    richTextBox.ScrollToEnd();
                }
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is not RichTextBox richTextBox)
            {
                return;
            }

            // Before the template is applied there is no inner ScrollViewer to hook.
            if (VisualTreeHelper.GetChildrenCount(richTextBox) == 0)
            {
                return;
            }

            ScrollViewer? scrollViewer = GALMEZA.UI.MWindowLib.Controls.TreeHelper.FindChild<ScrollViewer>(richTextBox, null);
            if (scrollViewer == null)
            {
                return;
            }

            // Removing before adding keeps one subscription when the box is loaded again.
            scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
            scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.Source is not ScrollViewer scrollViewer)
            {
                return;
            }

            // Scroll view has not grown, the changed event may be triggered by us recieving user input
            // We check if the scroll bar is close to the bottom (physical view) and then tell the control to reactivate auto scroll 
            // The box's own AutoScrollEnabled value is the state, so boxes do not affect each other
            if (e.ExtentHeightChange == 0)
            {
                if (scrollViewer.VerticalOffset == scrollViewer.ScrollableHeight)
                {
                    // An off-to-on change scrolls to the end in ScrollChanged; it then stays true.
                    SetAutoScrollEnabled(AssociatedObject, true);
                }
                else
                {
                    // Scrolling away from the bottom turns following off until the user returns
                    // there.
                    SetAutoScrollEnabled(AssociatedObject, false);
                }
            }

            // New content grew the extent, so follow it to the bottom while auto-scroll is on.
            // The value is reset if the user scrolls away from the bottom.
            if (GetAutoScrollEnabled(AssociatedObject) && e.ExtentHeightChange != 0)
            {
                scrollViewer.ScrollToVerticalOffset(scrollViewer.ExtentHeight);
            }
        }
    }
}
