/*
 * Casing choices Normal, Lower and Upper, used by IDialogViewModel.CharacterCasing.
 */
namespace GALMEZA.UI.Wpf.ViewModels.Base;

public enum CharacterCasingWrapper
{
    Normal,
    Lower,
    Upper
}
