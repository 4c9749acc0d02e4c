/*
 * Turns the mouse wheel into horizontal scrolling while a chosen modifier key is held. Enabling
 * the attached flag subscribes to PreviewMouseWheel. On each wheel event the handler maps the
 * attached ZoomModifier to a ModifierKeys value, finds a ScrollViewer inside the element and
 * shifts its horizontal offset by the wheel delta. The modifier defaults to Shift.
 */
using System;
using GALMEZA.UI.Controls;
using GALMEZA.UI.Wpf.AttachedProperties;
using Serilog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.AttachedProperties;

public class MouseWheelHorizontalScrolling
{
    /// <summary>
    /// This value is read on every wheel event, so changing it needs no new subscription.
    /// </summary>
    public static readonly DependencyProperty ZoomModifierProperty =
        DependencyProperty.RegisterAttached("ZoomModifier", typeof(HorizontaZoomModifier), typeof(MouseWheelHorizontalScrolling), new PropertyMetadata(HorizontaZoomModifier.Shift));

    public static readonly DependencyProperty EnableHorizontalScrollingProperty =
        DependencyProperty.RegisterAttached("EnableHorizontalScrolling", typeof(bool), typeof(MouseWheelHorizontalScrolling), new PropertyMetadata(false, OnEnabledChanged));

    public static HorizontaZoomModifier GetZoomModifier(DependencyObject obj)
    {
        return (HorizontaZoomModifier)obj.GetValue(ZoomModifierProperty);
    }

    public static void SetZoomModifier(DependencyObject obj, HorizontaZoomModifier value)
    {
        obj.SetValue(ZoomModifierProperty, value);
    }

    public static bool GetEnableHorizontalScrolling(DependencyObject obj)
    {
        return (bool)obj.GetValue(EnableHorizontalScrollingProperty);
    }

    public static void SetEnableHorizontalScrolling(DependencyObject obj, bool value)
    {
        obj.SetValue(EnableHorizontalScrollingProperty, value);
    }

    private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not IInputElement element) { return; }

        // Turning the flag off leaves the element without the handler.
        element.PreviewMouseWheel -= InputElement_PreviewMouseWheel;
        if (e.NewValue is true)
            element.PreviewMouseWheel += InputElement_PreviewMouseWheel;
    }

    private static void InputElement_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is not DependencyObject senderControl) { return; }

        // An enum value outside the three mapped cases throws NotImplementedException from inside
        // the event handler.
        var mod = GetZoomModifier(senderControl) switch
        {
            HorizontaZoomModifier.Shift => ModifierKeys.Shift,
            HorizontaZoomModifier.Control => ModifierKeys.Control,
            HorizontaZoomModifier.Alt => ModifierKeys.Alt,
            _ => throw new NotImplementedException()
        };

        // The comparison is exact: with Shift selected, Shift+Ctrl does not match, so the event
        // falls through to normal vertical scrolling.
        if (Keyboard.Modifiers != mod)
        {
            return;
        }

        var scroller = TreeHelper.FindChild<ScrollViewer>(senderControl);

        if (scroller is null)
        {
            Log.Error("Unable to find scroller for dependency object of type: {Type}", senderControl.GetType());
            return;
        }

        // A forward wheel notch usually has a delta of +120, which lowers the offset by 120 and
        // moves the view toward the left edge. A backward notch moves it right. Marking the event
        // handled stops the default vertical scroll.
        scroller.ScrollToHorizontalOffset(scroller.HorizontalOffset + (-1 * e.Delta));
        e.Handled = true;
    }
}
