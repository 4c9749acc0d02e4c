// Stand-in for UserNotification (UserNotification.Interfaces): a view model that asks its view to show a notification.
using UserNotification.Events;

namespace UserNotification.Interfaces
{
    public interface INotifyableViewModel
    {
        event ShowNotificationEventHandler ShowNotificationMessage;
    }
}
