/*
 * Holds the options for a name dialog: an optional starting name, extra user options, and a
 * validation rule that defaults to Any.
 */
using GALMEZA.UI.Wpf.Models.DialogOptions;
using GALMEZA.UI.Wpf.Rules;
using System.Collections.Generic;

namespace GALMEZA.UI.Wpf.Services;

public record NameDescriptionOptions(
    string Name = null,
    List<ICustomDialogOption> UserOptions = null,
    InputValidationRule Rule = InputValidationRule.Any
);
