/*
 * Registers each dialog view with its view model in the Prism container, plus the shell window
 * that hosts them. Prism keys each dialog by its view's type name, and DialogServiceWrapper opens
 * dialogs by those same names taken with nameof, so this must run during container setup before
 * any dialog is raised.
 */
using GALMEZA.UI.Wpf.Dialogs;
using GALMEZA.UI.Wpf.ViewModels;
using GALMEZA.UI.Wpf.Views;
using Prism.Ioc;


namespace GALMEZA.UI.Wpf.Services
{
    public static class DialogContainerExtensions
    {
        /// <summary>
        /// Extension method so registration reads as one call on the container registry; a view
        /// whose registration is dropped here can no longer be opened by name.
        /// </summary>
        public static void RegisterGalmezaDialogs(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<SettingsDialog, SettingsDialogViewModel>();
            containerRegistry.RegisterDialog<EnumerableSelectionDialog, EnumerableSelectionDialogViewModel>();
            containerRegistry.RegisterDialog<AlertDialog, AlertDialogViewModel>();
            // Both login layouts share one view model type; only the view differs between the
            // horizontal and vertical variants.
            containerRegistry.RegisterDialog<HorizontalLoginDialog, LoginDialogViewModel>();
            containerRegistry.RegisterDialog<VerticalLoginDialog, LoginDialogViewModel>();
            containerRegistry.RegisterDialog<AskYesNoCancelDialog, AskYesNoCancelDialogViewModel>();
            containerRegistry.RegisterDialog<ProgressDialog, ProgressDialogViewModel>();
            containerRegistry.RegisterDialog<TaskDialog, TaskDialogViewModel>();
            containerRegistry.RegisterDialog<GenericInputDialog, GenericInputDialogViewModel>();
            containerRegistry.RegisterDialog<NewPasswordDialog, NewPasswordDialogViewModel>();
            containerRegistry.RegisterDialog<GenericOptionDialog, GenericOptionDialogViewModel>();
            containerRegistry.RegisterDialog<AutoClosingDialog, AutoClosingDialogViewModel>();
            containerRegistry.RegisterDialog<UnsavedChangesDialog, UnsavedChangesDialogViewModel>();
            containerRegistry.RegisterDialog<NameDescriptionDialog, NameDescriptionDialogViewModel>();
            containerRegistry.RegisterDialog<ExceptionDialog, ExceptionDialogViewModel>();
            containerRegistry.RegisterDialog<AboutDialog, AboutDialogViewModel>();
            containerRegistry.RegisterDialog<ProcessDialog, ProcessDialogViewModel>();

            // Sets the window type Prism wraps around each dialog view when it is shown, in place
            // of Prism's default dialog window.
            containerRegistry.RegisterDialogWindow<DialogWindowShell>();
        }
    }
}
