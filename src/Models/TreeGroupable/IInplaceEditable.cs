/*
 * Joins the edit-box and notifiable view model contracts, then adds a settable rename command and
 * a handler taking a RequestEditEvent.
 */
using InplaceEditBoxLib.Events;
using InplaceEditBoxLib.Interfaces;
using Prism.Commands;
using UserNotification.Interfaces;

namespace GALMEZA.UI.Wpf.Models.TreeGroupable;

public interface IInplaceEditable : IEditBox, INotifyableViewModel
{
    DelegateCommand<object> OnRenameCommand { get; set; }

    void ItemRequestEdit(RequestEditEvent ev);
}
