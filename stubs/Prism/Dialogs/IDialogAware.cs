// Stand-in for Prism (Prism.Dialogs): the dialog view model contract, its close listener and the dialog result.
namespace Prism.Dialogs
{
    public interface IDialogAware
    {
        /// <summary>
        /// False keeps the dialog open when it is asked to close.
        /// </summary>
        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);

        /// <summary>
        /// Filled by the dialog service when the dialog window has loaded; invoking it closes the dialog.
        /// </summary>
        DialogCloseListener RequestClose { get; }
    }

    public readonly struct DialogCloseListener
    {
        private readonly Action<IDialogResult> _callback;

        public DialogCloseListener(Action<IDialogResult> callback) => _callback = callback;

        public void Invoke(IDialogResult result) => _callback?.Invoke(result);
    }

    public enum ButtonResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Yes = 6,
        No = 7
    }

    public interface IDialogResult
    {
        ButtonResult Result { get; }

        IDialogParameters Parameters { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult()
        {
        }

        public DialogResult(ButtonResult result) => Result = result;

        public ButtonResult Result { get; }

        public IDialogParameters Parameters { get; set; } = new DialogParameters();
    }
}
