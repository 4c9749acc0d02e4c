/*
 * Runs an action either directly on the calling thread or synchronously through the WPF
 * application dispatcher, with an optional cancellation token and priority.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace GALMEZA.UI.Wpf.Utilities
{
    public class DispatcherUtilities
    {
        public static void RunConditionally(Action action, bool useDispatcher, CancellationToken? cancellationToken = default, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (action is null) return;
            if (useDispatcher)
                Invoke(action, cancellationToken, priority);
            else
                action();
        }

        public static void Invoke(Action action, CancellationToken? cancellationToken = default, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            var dispatcher = Application.Current?.Dispatcher;
            // When Application.Current is null, the action is dropped without running and without
            // an error.
            if (dispatcher is null) return;
            dispatcher.Invoke(() => action(), priority, cancellationToken ?? CancellationToken.None);
        }
    }
}
