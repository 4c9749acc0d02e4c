// Stand-in for the maker's UI events (GALMEZA.UI.Events): the app-wide closing event a host raises when its main window closes.
using System;
using System.ComponentModel;

namespace GALMEZA.UI.Events
{
    public class AppClosingEvent
    {
        private event Action<CancelEventArgs> Closing;

        public static AppClosingEvent Instance { get; } = new();

        public void Subscribe(Action<CancelEventArgs> handler) => Closing += handler;

        /// <summary>
        /// Calls the subscribers in order; one may set Cancel for the later ones to see.
        /// </summary>
        public void Publish(CancelEventArgs e) => Closing?.Invoke(e);
    }
}
