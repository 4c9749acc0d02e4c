/*
 * Bundles the pressed button, an accepted flag and the raw dialog result.
 */
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.Services;

public record DialogInteractionResult(ButtonResult ButtonResult, bool Accepted, IDialogResult DialogResult);
