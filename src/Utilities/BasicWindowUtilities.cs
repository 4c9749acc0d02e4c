/*
 * Brings a window to the front from any thread, restoring it if it is minimized.
 */
using System;
using System.Windows;

namespace GALMEZA.UI.Wpf.Utilities
{
    public static class BasicWindowUtilities
    {
        public static void ActivateAndBringToView(Window window)
        {
            // The null check runs on the calling thread; the window calls then run synchronously
            // on the application's dispatcher.
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                window.Activate();
                window.BringIntoView();

                if (window.WindowState == WindowState.Minimized)
                {
                    System.Windows.SystemCommands.RestoreWindow(window);
                }
            });
        }
    }
}
