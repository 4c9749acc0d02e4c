// Stand-in for MWindowLib's window (GALMEZA.UI.MWindowLib.Controls): a Window whose title thumb drags it, maximizes/restores it and opens its system menu
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GALMEZA.UI.MWindowLib.Controls
{
    /// <summary>
    /// The title thumb a subclass wires to the handlers of <see cref="MetroWindow"/>.
    /// </summary>
    public interface IMetroThumb
    {
        event MouseButtonEventHandler PreviewMouseLeftButtonUp;
        event DragDeltaEventHandler DragDelta;
        event MouseButtonEventHandler MouseDoubleClick;
        event MouseButtonEventHandler MouseRightButtonUp;
    }

    public class MetroWindow : Window
    {
        public MetroWindow()
        {
            SetResourceReference(BackgroundProperty, "WindowBackgroundBrush");
            SetResourceReference(ForegroundProperty, "WindowForegroundBrush");
        }

        protected void WindowTitleThumbOnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends the drag.
            Mouse.Capture(null);
        }

        protected void WindowTitleThumbMoveOnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (WindowState != WindowState.Normal)
                return;
            Left += e.HorizontalChange;
            Top += e.VerticalChange;
        }

        protected void WindowTitleThumbChangeWindowStateOnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip)
                WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            e.Handled = true;
        }

        protected void WindowTitleThumbSystemMenuOnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // ShowSystemMenu takes device-independent screen units; PointToScreen gives pixels.
            var toDip = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
            SystemCommands.ShowSystemMenu(this, toDip.Transform(PointToScreen(e.GetPosition(this))));
            e.Handled = true;
        }
    }
}
