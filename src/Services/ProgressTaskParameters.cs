/*
 * Adds no members to DialogParameters; only its type sets it apart.
 */
using Prism.Dialogs;

namespace GALMEZA.UI.Wpf.Services;

public class ProgressTaskParameters : DialogParameters
{
}
