/*
 * Prism IDialogAware extended with a string-parameter close command, message text, a CanClose flag
 * and a casing setting.
 */
using Prism.Commands;
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.ViewModels.Base;

public interface IDialogViewModel : IDialogAware
{
	DelegateCommand<string> CloseDialogCommand { get; set; }
	string Message { get; set; }
	bool CanClose { get; set; }
	CharacterCasingWrapper CharacterCasing { get; set; }
}
