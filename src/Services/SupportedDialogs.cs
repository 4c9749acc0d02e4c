namespace GALMEZA.UI.Wpf.Services
{
    /// <summary>
    /// Dialogs that DialogServiceWrapper maps to registered dialog names.
    /// </summary>
    public enum SupportedDialogs
    {
        None,
        Login,
        LoginVertical,
        AskYesNoCancel,
        EnumerableSelection,
        Settings,
        TaskDialog,
        NewLoginInfo,
        Input,
        Option,
        AutoClosing,
        UnsavedChanges,
        NameDescription,
        Exception,
        About,
        Process
    }
}
