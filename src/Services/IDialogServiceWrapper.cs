/*
 * Dialog contracts: a yes/no/cancel question whose three buttons can each be hidden, and an
 * unsaved-changes prompt that answers save, discard or cancel.
 */
namespace GALMEZA.UI.Wpf.Services
{
    public interface IDialogServiceWrapper
    {
        DialogInteractionResult AskYesNoCancel(DialogRaiseParameters parameters, bool showYes = true, bool showNo = true, bool showCancel = true);
    }

    public enum DialogSaveChangesResult
    {
        Save,
        Discard,
        Cancel
    }

    public interface IDialogSaveChanges
    {
        DialogSaveChangesResult RaiseUnsavedChanges(string title, string message);
    }
}
