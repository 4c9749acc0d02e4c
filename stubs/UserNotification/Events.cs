// Stand-in for UserNotification (UserNotification.Events): the notification an item asks its view to show.
using System;

namespace UserNotification.Events
{
    public delegate void ShowNotificationEventHandler(object sender, ShowNotificationEvent e);

    public class ShowNotificationEvent : EventArgs
    {
        /// <summary>
        /// The icon is held as object (a BitmapImage in WPF callers) so that this type needs no WPF.
        /// </summary>
        public ShowNotificationEvent(string title, string message, object imageIcon)
        {
            Title = title;
            Message = message;
            ImageIcon = imageIcon;
        }

        public string Title { get; }

        public string Message { get; }

        public object ImageIcon { get; }
    }
}
