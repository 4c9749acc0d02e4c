/*
 * Describes a dialog to raise: a title, plus an optional message and callback. It is modal by
 * default.
 */
using Prism.Dialogs;
using System;

namespace GALMEZA.UI.Wpf.Services;

public record DialogRaiseParameters(string Title, string Message = "", Action<IDialogResult> Callback = null, bool IsModal = true);
