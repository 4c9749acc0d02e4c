/*
 * Wraps a context object of any type with an editable name, a read-only flag and two events, so a
 * view can rename the item in place and show notifications for it. RequestEditMode raises
 * RequestEdit to ask a bound edit box to enter edit mode, and ShowMessage raises
 * ShowNotificationMessage with a title and message. The context is exposed both typed and, through
 * the interface member, as object.
 */
using InplaceEditBoxLib.Events;
using GALMEZA.CommonModels.Interfaces;
using Prism.Mvvm;
using UserNotification.Events;
using InplaceEditBoxLib.Interfaces;
using UserNotification.Interfaces;
using GALMEZA.UI.Wpf.Interfaces;

namespace GALMEZA.UI.Wpf.Models
{
    /// <summary>
    /// Represents an item with a string property which can be set to be renamed.
    /// </summary>
    public class RenameableItem<T> : BindableBase, IEditBox, INotifyableViewModel, INameData, IRenameableItem
    {
        #region -------------------- EVENTS --------------------

        public event RequestEditEventHandler RequestEdit;
        public event ShowNotificationEventHandler ShowNotificationMessage;

        #endregion
        #region -------------------- PROPERTIES --------------------

        public T Context
        {
            get => _context;
            set => SetProperty(ref _context, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => SetProperty(ref _isReadOnly, value);
        }

        /// <summary>
        /// Lets code that only holds the non-generic interface reach the context without knowing T.
        /// </summary>
        object IRenameableItem.Context => _context;

        #endregion
        #region -------------------- FIELDS --------------------

        private T _context;
        private string _name;
        private bool _isReadOnly;

        #endregion

        /// <summary>
        ///     Initializes a new instance of our <see cref="RenameableItem{T}"/> class.
        /// </summary>
        /// <param name="context">context item</param>
        public RenameableItem(T context)
        {
            // The name is copied once from the context when it implements INameData, otherwise it
            // starts empty.
            Name = context is INameData data ? data.Name : "";
            Context = context;
            IsReadOnly = false;
        }

        /// <summary>
        /// Returns Name, so controls that show items by their string form display the current name.
        /// </summary>
        public override string ToString() => Name;
        public void RequestEditMode()
        {
            RequestEdit?.Invoke(this, new RequestEdit(InplaceEditBoxLib.Events.RequestEditEvent.StartEditMode));
        }

        public void ShowMessage(string title, string message)
        {
            ShowNotificationMessage?.Invoke(this, new ShowNotificationEvent(title, message, null));
        }
    }
}
