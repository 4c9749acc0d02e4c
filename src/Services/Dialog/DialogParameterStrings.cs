/*
 * Gives one key name for each dialog parameter, so the code that opens a dialog and the dialog
 * that reads it look up the same entry. The keys are static readonly rather than const, so they
 * cannot appear in attribute arguments or switch case labels.
 */
namespace GALMEZA.UI.Wpf.Services.Dialog;

/// <summary>
/// Class to standardize the <see cref="Prism.Dialogs.DialogParameters"/>
/// used in the application.
/// </summary>
public static class DialogParameterStrings
{
    public static readonly string TitleParamName = "Title";
    public static readonly string MessageParamName = "Message";
    public static readonly string ShowYesParamName = "ShowYes";
    public static readonly string ShowNoParamName = "ShowNo";
    public static readonly string ShowCancelParamName = "ShowCancel";
    public static readonly string ListParamName = "ItemsList";
    public static readonly string MultipleSelectionParamName = "AllowMultipleSelection";
    public static readonly string SelectedItemParamName = "SelectedItem";
    public static readonly string ReporterParamName = "Reporter";
    public static readonly string CancelTokenSourceParamName = "CancellationTokenSource";
    public static readonly string ObjectParamName = "Object";
    public static readonly string ValidationRuleParamName = "Rule";
    public static readonly string NewPasswordParamName = "NewPassword";
    public static readonly string TimeoutParamName = "Timeout";
    /// <summary>
    /// Lookups use the string, which here differs from the field name.
    /// </summary>
    public static readonly string UnsavedParamName = "DocName";
    public static readonly string NameDescriptionOptions = "NameDescOptions";
    public static readonly string ExceptionMessage = "ExceptionMsg";
    public static readonly string ExceptionObject = "ExceptionObj";
    public static readonly string SelectedSettingType = "SelectedSettingsType";
}
