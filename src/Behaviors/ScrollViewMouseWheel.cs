/*
 * Replaces a ScrollViewer's wheel scrolling with a finer step, moving the vertical offset by one
 * tenth of the wheel delta.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Behaviors
{
    public class ScrollViewMouseWheel : Behavior<ScrollViewer>
    {
        #region Overrides

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
        }

        #endregion

        private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (sender is ScrollViewer scrollViewer)
            {
                // Integer division sets the step: a delta of 120 moves the offset up by 12 and
                // -120 moves it down by 12, while a delta under 10 in size moves nothing. Marking
                // the event handled stops the default scroll.
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta / 10);
                e.Handled = true;
            }
        }
    }
}
