/*
 * Gives any Control zoom on Ctrl plus mouse wheel and a zoom reset on Ctrl plus middle click, both
 * through a UIScaleService stored in an attached property. Setting the property hooks
 * PreviewMouseWheel and PreviewMouseDown on the control. The handlers read the service at event
 * time, so replacing or clearing it needs no new hooks.
 */
using GALMEZA.UI.Wpf.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Behaviors
{
    /// <summary>
    /// An attached behaviour that handles mouse scroll input while Ctrl is held
    /// in order to perform zoom in and zoom out on attached controls
    /// </summary>
    public class MouseWheelZoomBehavior
    {
        #region Attached Properties

        public static readonly DependencyProperty ScaleServiceProperty =
            DependencyProperty.RegisterAttached("ScaleService", typeof(UIScaleService), typeof(MouseWheelZoomBehavior), new PropertyMetadata(null, OnScaleServiceChanged));

        public static UIScaleService GetScaleService(DependencyObject obj)
        {
            return (UIScaleService)obj.GetValue(ScaleServiceProperty);
        }

        public static void SetScaleService(DependencyObject obj, UIScaleService value)
        {
            obj.SetValue(ScaleServiceProperty, value);
        }

        #endregion

        private static void OnScaleServiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not Control c)
            {
                return;
            }

            // Removing before adding keeps one subscription per control even when the service is
            // set repeatedly.
            c.PreviewMouseWheel -= PreviewMouseWheel;
            c.PreviewMouseWheel += PreviewMouseWheel;
            c.PreviewMouseDown -= PreviewMouseDown;
            c.PreviewMouseDown += PreviewMouseDown;
        }
        
        private static void PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl with Shift or Alt held does not count.
            bool isRelevantInput = Keyboard.Modifiers == ModifierKeys.Control &&
                                   e.ChangedButton == MouseButton.Middle &&
                                   e.ButtonState == MouseButtonState.Pressed;
            // Events already handled elsewhere are skipped. This handler does not mark the click
            // handled, so the middle click still reaches the control after the reset.
            if (sender is not Control c || !isRelevantInput || e.Handled)
            {
                return;
            }

            var scaleService = GetScaleService(c);
            if (scaleService == null)
            {
                return;
            }

            scaleService.ZoomReset();
        }

        private static void PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            bool isRelevantInput = Keyboard.Modifiers == ModifierKeys.Control;
            if (sender is not Control c || !isRelevantInput || e.Handled)
            {
                return;
            }

            var scaleService = GetScaleService(c);
            if (scaleService == null)
            {
                return;
            }

            // The event is marked handled only when zooming, so the control does not also scroll.
            // A positive delta zooms in, and a zero or negative delta zooms out.
            e.Handled = true;
            if (e.Delta > 0)
            {
                scaleService.ZoomIn();
            }
            else
            {
                scaleService.ZoomOut();
            }
        }
    }
}
