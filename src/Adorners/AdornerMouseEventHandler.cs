/*
 * Bundles five callbacks (mouse wheel, left button down, right button down, button up and key
 * down) into one object whose get-only properties are fixed at construction.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace GALMEZA.UI.Wpf.Adorners
{
    public class AdornerMouseEventHandler
    {
        public Action<MouseWheelEventArgs> MouseWheel { get; }
        public Action<MouseButtonEventArgs> MouseLeftDown { get; }
        public Action<MouseButtonEventArgs> MouseRightDown { get; }
        public Action<MouseButtonEventArgs> MouseUp { get; }
        public Action<RoutedEventArgs> KeyDown { get; }

        /// <summary>
        /// Each delegate is stored as given without a null check, so a caller should test a
        /// property before invoking it.
        /// </summary>
        public AdornerMouseEventHandler(
            Action<MouseWheelEventArgs> mouseWheel,
            Action<MouseButtonEventArgs> mouseLeftDown,
            Action<MouseButtonEventArgs> mouseRightDown,
            Action<MouseButtonEventArgs> mouseUp,
            Action<RoutedEventArgs> keyDown)
        {
            MouseWheel = mouseWheel;
            MouseLeftDown = mouseLeftDown;
            MouseRightDown = mouseRightDown;
            MouseUp = mouseUp;
            KeyDown = keyDown;
        }
    }
}
