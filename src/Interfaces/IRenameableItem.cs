/*
 * Contract for a named item with a read-only flag and a context object, exposing edit-request and
 * notification events plus methods to enter edit mode and show a titled message.
 */
using InplaceEditBoxLib.Events;
using UserNotification.Events;

namespace GALMEZA.UI.Wpf.Interfaces;

public interface IRenameableItem
{
    event RequestEditEventHandler RequestEdit;
    event ShowNotificationEventHandler ShowNotificationMessage;

    string Name { get; set; }
    bool IsReadOnly { get; set; }
    object Context { get; }

    void RequestEditMode();
    
    void ShowMessage(string title, string message);

    string ToString();
}
