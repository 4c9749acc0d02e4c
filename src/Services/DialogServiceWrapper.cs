/*
 * Wraps Prism's dialog service behind methods that each pick a registered dialog name, pack title,
 * message and extra values into DialogParameters under shared key strings, and funnel into one
 * private CreateDialog. CreateDialog shows the dialog modally or modelessly and turns the button
 * result into a DialogInteractionResult. The name map built in the constructor is the only
 * instance state these methods share. RaiseProgressAsync queues a task dialog on the UI thread
 * while running a caller's task, then closes the reporter. Static helpers wrap the Win32 open and
 * save file dialogs and read back an object passed under the object key.
 */
using GALMEZA.CommonModels.Interfaces.Progress;
using GALMEZA.MVVM;
using GALMEZA.UI.Docking.Model;
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Dialogs;
using GALMEZA.UI.Wpf.Rules;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels;
using GALMEZA.UI.Wpf.Views;
using Microsoft.Win32;
using Prism.Dialogs;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GALMEZA.CommonModels;

namespace GALMEZA.UI.Wpf.Services
{
    public class DialogServiceWrapper : IDialogSaveChanges, IDialogServiceWrapper
    {
        private readonly DialogService _dialogService;
        private readonly Dictionary<SupportedDialogs, string> _dialogNames;

        public DialogServiceWrapper(DialogService dialogService)
        {
            _dialogService = dialogService;
            // Keys must match names registered with the container, since Prism looks dialogs up by
            // string. None is the plain alert.
            _dialogNames = new Dictionary<SupportedDialogs, string>()
            {
                { SupportedDialogs.None, nameof(AlertDialog) },
                { SupportedDialogs.Login, nameof(HorizontalLoginDialog) },
                { SupportedDialogs.LoginVertical, nameof(VerticalLoginDialog) },
                { SupportedDialogs.AskYesNoCancel, nameof(AskYesNoCancelDialog) },
                { SupportedDialogs.EnumerableSelection, nameof(EnumerableSelectionDialog) },
                { SupportedDialogs.Settings, nameof(SettingsDialog) },
                { SupportedDialogs.TaskDialog, nameof(TaskDialog) },
                { SupportedDialogs.NewLoginInfo, nameof(NewPasswordDialog) },
                { SupportedDialogs.Input, nameof(GenericInputDialog) },
                { SupportedDialogs.Option, nameof(GenericOptionDialog) },
                { SupportedDialogs.AutoClosing, nameof(AutoClosingDialog) },
                { SupportedDialogs.UnsavedChanges, nameof(UnsavedChangesDialog) },
                { SupportedDialogs.NameDescription, nameof(NameDescriptionDialog) },
                { SupportedDialogs.Exception, nameof(ExceptionDialog) },
                { SupportedDialogs.About, nameof(AboutDialog) },
                { SupportedDialogs.Process, nameof(ProcessDialog) }
            };
        }

        /// <summary>
        /// Opens the settings dialog with a localized title and an empty message; selectedType
        /// travels as the passed object and may be null, in which case the dialog receives null
        /// under the object key.
        /// </summary>
        public DialogInteractionResult RaiseSettings(Type selectedType = null)
        {
            return RaiseAndSendObject(SupportedDialogs.Settings, 
                new DialogRaiseParameters(Properties.Resource.Settings, "")
                , selectedType);
        }


        /// <summary>
        /// The process options reach the dialog as its passed object, readable there through
        /// GetPassedObject under the object key.
        /// </summary>
        public DialogInteractionResult RunProcessDialog(string title, ProcessDialogOptions processDialogOptions)
        {
            return RaiseAndSendObject(SupportedDialogs.Process,
                new DialogRaiseParameters(title, "")
                , processDialogOptions);
        }

        /// <summary>
        /// Passes both the exception's message and the exception object to the exception dialog, so
        /// ex must not be null because its Message is read here. The interaction result is
        /// discarded.
        /// </summary>
        public void ShowExceptionSimple(DialogRaiseParameters parameters, Exception ex)
        {
            string dialogName = _dialogNames[SupportedDialogs.Exception];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ExceptionMessage, ex.Message);
            dialogParameters.Add(DialogParameterStrings.ExceptionObject, ex);

            CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// Reuses the exception dialog without an exception object; the dialog sees only the
        /// details text under the exception message key, which defaults to an empty string.
        /// </summary>
        public void ShowError(DialogRaiseParameters parameters, string details = "")
        {
            string dialogName = _dialogNames[SupportedDialogs.Exception];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ExceptionMessage, details);

            CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// No extra parameters are given, so CreateDialog builds the title and message query string
        /// itself.
        /// </summary>
        public void AlertUser(DialogRaiseParameters parameters)
        {
            CreateDialog(_dialogNames[SupportedDialogs.None], parameters);            
        }

        /// <summary>
        /// Each flag toggles one button in the dialog. Accepted is true for Yes, so callers telling
        /// No from Cancel must look at ButtonResult rather than Accepted.
        /// </summary>
        public DialogInteractionResult AskYesNoCancel(DialogRaiseParameters parameters, bool showYes = true, bool showNo = true, bool showCancel = true)
        {
            string dialogName = _dialogNames[SupportedDialogs.AskYesNoCancel];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ShowYesParamName, showYes);
            dialogParameters.Add(DialogParameterStrings.ShowNoParamName, showNo);
            dialogParameters.Add(DialogParameterStrings.ShowCancelParamName, showCancel);

            return CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// Items of any type are handed over as objects, so one registered dialog serves every
        /// element type; multipleSelection is forwarded as a flag for the dialog to read.
        /// </summary>
        public DialogInteractionResult RaiseEnumerableSelection<T>(
            DialogRaiseParameters parameters, 
            IEnumerable<T> items, 
            bool multipleSelection = false)
        {
            string dialogName = _dialogNames[SupportedDialogs.EnumerableSelection];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            // Cast<object> hands the dialog a lazily evaluated sequence, so the source is enumerated
            // when the dialog reads it, not here.
            dialogParameters.Add(DialogParameterStrings.ListParamName, items.Cast<object>());
            dialogParameters.Add(DialogParameterStrings.MultipleSelectionParamName, multipleSelection);

            return CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// Queues the task dialog on the UI dispatcher and runs taskToRun concurrently, passing it
        /// the reporter, the parameters and the token. Returns the task's result. On failure the
        /// error is logged, optionally shown in the exception dialog, and rethrown unless
        /// throwOnErrorOrCancelled is false, in which case null is returned. Once the try block is
        /// entered, the reporter is closed on the UI thread whether the task succeeds or fails.
        /// </summary>
        public async Task<ProgressTaskParameters> RaiseProgressAsync(DialogRaiseParameters parameters,
                                                                     IProgressReporter reporter,
                                                                     Func<IProgressReporter, ProgressTaskParameters, CancellationToken, Task<ProgressTaskParameters>> taskToRun,
                                                                     CancellationTokenSource cancellationTokenSource,
                                                                     ProgressTaskParameters taskParameters = null,
                                                                     bool throwOnErrorOrCancelled = true,
                                                                     bool showErrorDialog = true)
        {
            if (taskToRun == null)
            {
                throw new ArgumentNullException(nameof(taskToRun));
            }

            // The same token goes to Task.Run and to the task. If it is already cancelled,
            // awaiting Task.Run throws TaskCanceledException here, outside the try, so neither the
            // task nor the reporter close runs.
            CancellationToken token = cancellationTokenSource.Token;

            await Task.Run(() =>
            {
                // InvokeAsync is not awaited, so the surrounding await completes once the dialog
                // is queued, not once it is shown. If the dialog is modal, its ShowDialog occupies
                // this dispatcher operation until it closes, and leaving it unawaited lets the
                // task start at once.
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    RaiseProgress(parameters, reporter, cancellationTokenSource);
                });
            }, token);

            ProgressTaskParameters taskResult = null;

            try
            {
                // The ??= pattern creates fresh parameters when none were passed and stores them
                // back, so the task never receives null.
                taskResult = await taskToRun(reporter, taskParameters ?? (taskParameters = new ProgressTaskParameters()), token);
            }
            catch (Exception ex)
            {
                // Every exception lands here, including an OperationCanceledException raised when
                // the token is cancelled.
                Log.Error(ex, "Cannot execute dialog task");
                if (showErrorDialog)
                {
                    // The error dialog gets a fixed title and an empty message; the text shown
                    // comes from the exception itself.
                    ShowExceptionSimple(new DialogRaiseParameters("ERROR", ""), ex);
                }

                if (throwOnErrorOrCancelled)
                {
                    // throw; keeps the original stack trace, and the finally block still closes
                    // the reporter before the exception leaves this method.
                    throw;
                }
            }
            finally
            {
                // Invoke is synchronous, so the reporter is closed on the UI thread before the
                // method returns or rethrows; Application.Current must still exist at this point.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    reporter.Close();
                });
            }

            return taskResult;
        }

        /// <summary>
        /// Hands the dialog the reporter and the cancellation source, so the dialog reaches the
        /// same source whose token the running task received.
        /// </summary>
        private DialogInteractionResult RaiseProgress(DialogRaiseParameters parameters,
                                                      IProgressReporter reporter,
                                                      CancellationTokenSource cancellationTokenSource)
        {
            string dialogName = _dialogNames[SupportedDialogs.TaskDialog];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ReporterParamName, reporter);
            dialogParameters.Add(DialogParameterStrings.CancelTokenSourceParamName, cancellationTokenSource);

            return CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// rule is forwarded for the dialog to validate the typed text; any text the dialog returns
        /// sits in the result's DialogResult parameters, which are filled only once the dialog's
        /// callback has run.
        /// </summary>
        public DialogInteractionResult RaiseUserTextInput(DialogRaiseParameters parameters, InputValidationRule rule = InputValidationRule.None)
        {
            string dialogName = _dialogNames[SupportedDialogs.Input];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ValidationRuleParamName, rule);

            return CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// selectedItem is sent alongside the list as the initial choice; unlike
        /// RaiseEnumerableSelection, the list is passed as given without casting its items.
        /// </summary>
        public DialogInteractionResult RaiseUserOptionInput(DialogRaiseParameters parameters, IEnumerable<ObjectWrapperModel> items, ObjectWrapperModel selectedItem)
        {
            string dialogName = _dialogNames[SupportedDialogs.Option];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ListParamName, items);
            dialogParameters.Add(DialogParameterStrings.SelectedItemParamName, selectedItem);            

            return CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// Forwards timeout, 2000 by default, for the dialog to use when closing itself.
        /// </summary>
        public DialogInteractionResult RaiseAutoClosing(DialogRaiseParameters parameters, int timeout = 2000)
        {
            string dialogName = _dialogNames[SupportedDialogs.AutoClosing];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.TimeoutParamName, timeout);            

            return CreateDialog(dialogName, parameters, dialogParameters);
        }

        /// <summary>
        /// No extra parameters, so title and message reach the dialog through the query-string
        /// fallback in CreateDialog.
        /// </summary>
        public DialogInteractionResult RaiseUnsavedChanges(DialogRaiseParameters parameters)
        {
            string dialogName = _dialogNames[SupportedDialogs.UnsavedChanges];

            return CreateDialog(dialogName, parameters);
        }

        /// <summary>
        /// Maps buttons onto save choices for IDialogSaveChanges: Yes gives Save, No gives Discard,
        /// and anything else, such as Cancel, None or a modeless dialog still open, gives Cancel.
        /// </summary>
        public DialogSaveChangesResult RaiseUnsavedChanges(string title, string message)
        {
            DialogInteractionResult dialogResult = RaiseUnsavedChanges(new DialogRaiseParameters(title, message));

            if (dialogResult.ButtonResult == ButtonResult.Yes)
            {
                return DialogSaveChangesResult.Save;
            }
            else if (dialogResult.ButtonResult == ButtonResult.No)
            {
                return DialogSaveChangesResult.Discard;
            }

            return DialogSaveChangesResult.Cancel;
        }

        /// <summary>
        /// Returns whether the user accepted plus the options read back from the dialog's result
        /// parameters. DialogResult is set only once the callback has run, so for a modeless dialog
        /// or a show that failed it is null and reading its Parameters throws
        /// NullReferenceException.
        /// </summary>
        public (bool, NameDescriptionOptions) RaiseNameDescriptionDialog(DialogRaiseParameters parameters, NameDescriptionOptions options)
        {
            string dialogName = _dialogNames[SupportedDialogs.NameDescription];

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.NameDescriptionOptions, options);

            DialogInteractionResult resultInter = CreateDialog(dialogName, parameters, dialogParameters);

            return (resultInter.Accepted, resultInter.DialogResult.Parameters.GetValue<NameDescriptionOptions>(DialogParameterStrings.NameDescriptionOptions));
        }

        /// <summary>
        /// Looks the name up in the map; an enum value without an entry makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public DialogInteractionResult Raise(SupportedDialogs dialog, DialogRaiseParameters parameters)
        {
            return CreateDialog(_dialogNames[dialog], parameters);
        }

        /// <summary>
        /// customName must match a name registered with the container, or Prism cannot resolve the
        /// dialog.
        /// </summary>
        public DialogInteractionResult Raise(string customName, DialogRaiseParameters parameters)
        {
            return CreateDialog(customName, parameters);
        }

        public DialogInteractionResult RaiseAndSendObject(SupportedDialogs dialog, DialogRaiseParameters parameters, object obj)
        {
            return RaiseAndSendObject( _dialogNames[dialog], parameters, obj);
        }

        /// <summary>
        /// obj may be any value, including null; the dialog reads it back with
        /// GetPassedObject&lt;T&gt;.
        /// </summary>
        public DialogInteractionResult RaiseAndSendObject(string customName, DialogRaiseParameters parameters, object obj)
        {

            var dialogParameters = new DialogParameters();
            dialogParameters.Add(DialogParameterStrings.TitleParamName, parameters.Title);
            dialogParameters.Add(DialogParameterStrings.MessageParamName, parameters.Message);
            dialogParameters.Add(DialogParameterStrings.ObjectParamName, obj);

            return CreateDialog(customName, parameters, dialogParameters);
        }

        /// <summary>
        /// Checks its inputs, picks the parameters, shows the dialog and converts the button into a
        /// result. Exceptions from showing are logged and swallowed, leaving the result at None and
        /// not accepted. Accepted is true only for OK or Yes: Yes gives (Yes, true, result), while
        /// No gives (No, false, result).
        /// </summary>
        private DialogInteractionResult CreateDialog(string name, DialogRaiseParameters raiseParameters, DialogParameters AdditionalParams = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException($"'{nameof(name)}' cannot be null or empty.", nameof(name));
            }

            if (raiseParameters is null)
            {
                throw new System.ArgumentNullException(nameof(raiseParameters));
            }

            // res and dialogResult are captured by the callbacks below and change only if a
            // callback runs before the return statement reads them.
            ButtonResult res = ButtonResult.None;

            DialogResult dialogResult = null;

            // When AdditionalParams is given, only it is passed. Callers must add the title and
            // message themselves. The fallback builds a query string, e.g.
            // "&Title=Save&Message=Done", with the texts escaped so an '&' or '=' in them survives.
            var rParameters = AdditionalParams ?? new DialogParameters($"&{nameof(raiseParameters.Title)}=" + Uri.EscapeDataString(raiseParameters.Title ?? "") +
                    $"&{nameof(raiseParameters.Message)}=" + Uri.EscapeDataString(raiseParameters.Message ?? ""));

            try
            {
                if (raiseParameters.IsModal)
                {
                    // ShowDialog blocks until the dialog closes, so the callback has already set
                    // res and dialogResult when the result is built; raiseParameters.Callback also
                    // receives Prism's raw result.
                    _dialogService.ShowDialog(name, rParameters, (callback) => { res = callback.Result;
                        dialogResult = new DialogResult(callback.Result) { Parameters = callback.Parameters };
                        raiseParameters.Callback?.Invoke(callback);
                    });
                    
                }
                else
                {
                    // Show returns at once, so for modeless dialogs the callback has usually not
                    // run yet. The result is then None, not accepted, with a null DialogResult;
                    // the dialog's result reaches raiseParameters.Callback when it closes.
                    _dialogService.Show(name, rParameters, (callback) => {
                        // Runs later, when the modeless dialog closes; the assignments then change
                        // only the captured locals, not the result already returned.
                        res = callback.Result;
                        dialogResult = new DialogResult(callback.Result) { Parameters = callback.Parameters };
                        raiseParameters.Callback?.Invoke(callback);
                    });
                }
            }
            catch (Exception ex)
            {
                // Swallowing here means an unregistered name or a view that fails to build
                // surfaces only as a None result and a log entry.
                Serilog.Log.Error(ex, "Cannot create dialog");
            }

            return new DialogInteractionResult(res, res == ButtonResult.OK || res == ButtonResult.Yes, dialogResult);
        }

        /// <summary>
        /// Reads the value stored under the object key, the same key RaiseAndSendObject writes.
        /// </summary>
        public static T GetPassedObject<T>(IDialogParameters parameters)
        {
            return parameters.GetValue<T>(DialogParameterStrings.ObjectParamName);
        }

        /// <summary>
        /// res.DialogResult is null unless the dialog's callback ran, so this works only with the
        /// result of a closed modal dialog.
        /// </summary>
        public static T GetPassedObject<T>(DialogInteractionResult res)
        {
            return GetPassedObject<T>(res.DialogResult.Parameters);
        }

        /// <summary>
        /// Single selection; returns the first chosen path, or null when the user cancels because
        /// FileNames is then empty.
        /// </summary>
        public static string RaiseOpenFileDialog(string title, string extension = null, bool checkFileExists = true, bool checkPathExists = true)
        {
            return OpenFiles(title, extension, false, checkFileExists, checkPathExists).FirstOrDefault();
        }

        /// <summary>
        /// defaultExtension must be non-empty, and fileDescription and extensions must be non-null,
        /// since the filter builder reads them directly.
        /// </summary>
        public static string RaiseOpenFileDialog(string title, string defaultExtension, IEnumerable<string> extensions, string fileDescription, bool checkFileExists = true, bool checkPathExists = true)
        {
            return OpenFileMultipleExtensions(title, defaultExtension, extensions, fileDescription, false, checkFileExists, checkPathExists).FirstOrDefault();
        }

        /// <summary>
        /// Multiple selection with both existence checks on; the returned array is empty when the
        /// user cancels.
        /// </summary>
        public static IEnumerable<string> RaiseOpenFilesDialog(string title, string extension = null)
        {
            return OpenFiles(title, extension, true, true, true);
        }

        public static IEnumerable<string> RaiseOpenFilesDialog(string title, string defaultExtension, IEnumerable<string> extensions, string fileDescription, bool checkFileExists = true, bool checkPathExists = true)
        {
            return OpenFileMultipleExtensions(title, defaultExtension, extensions, fileDescription, true, checkFileExists, checkPathExists);
        }

        /// <summary>
        /// Builds a single filter group. For description "Images" and extensions ".png" and "jpg"
        /// the filter is "Images|*.png;*.jpg;": dots are stripped from the description and from
        /// each extension, and every extension is followed by a semicolon. A description containing
        /// a dot loses it as well.
        /// </summary>
        private static IEnumerable<string> OpenFileMultipleExtensions(string title, string defaultExtension, IEnumerable<string> extensions, string fileDescription, bool multiselect, bool checkFileExists = true, bool checkPathExists = true)
        {
            if (string.IsNullOrEmpty(defaultExtension))
            {
                throw new ArgumentException($"'{nameof(defaultExtension)}' cannot be null or empty.", nameof(defaultExtension));
            }

            OpenFileDialog openFileDialog = GetDialog(title, multiselect, checkFileExists, checkPathExists);

            StringBuilder filterBuilder = new StringBuilder();
            filterBuilder.Append(fileDescription.Replace(".", string.Empty));
            filterBuilder.Append('|');

            foreach (var ext in extensions)
            {
                filterBuilder.Append($"*.");
                filterBuilder.Append($"{ext.Replace(".", string.Empty)}");
                filterBuilder.Append(';');
            }

            // DefaultExt is used as given, with or without a leading dot, unlike OpenFiles which
            // prepends one.
            openFileDialog.DefaultExt = defaultExtension;
            openFileDialog.Filter = filterBuilder.ToString();

            // The result of ShowDialog is ignored; after a cancel FileNames is simply empty.
            openFileDialog.ShowDialog();

            return openFileDialog.FileNames;
        }

        /// <summary>
        /// With extension "csv" the default becomes ".csv" and the filter "csv files (.csv)|*.csv";
        /// a null or empty extension leaves the dialog unfiltered.
        /// </summary>
        private static string[] OpenFiles(string title, string extension, bool multiselect, bool checkFileExists = true, bool checkPathExists = true)
        {
            OpenFileDialog openFileDialog = GetDialog(title, multiselect, checkFileExists, checkPathExists);

            if (!string.IsNullOrEmpty(extension))
            {
                openFileDialog.DefaultExt = ("." + extension); // Default file extension
                openFileDialog.Filter = ($"{extension} files (.{extension})|*.{extension}"); // Filter files by extension
            }

            openFileDialog.ShowDialog();

            return openFileDialog.FileNames;
        }

        /// <summary>
        /// ValidateNames is always on for open dialogs; the existence checks and multiple selection
        /// come from the caller.
        /// </summary>
        private static OpenFileDialog GetDialog(string title, bool multiselect, bool checkFileExists, bool checkPathExists)
        {
            return new OpenFileDialog
            {
                Title = title,
                ValidateNames = true,
                CheckPathExists = checkPathExists,
                CheckFileExists = checkFileExists,
                Multiselect = multiselect
            };
        }


        /// <summary>
        /// All three strings are required. For extension "txt" and filename "report" the dialog
        /// starts at "report.txt" with the filter "txt files (.txt)|*.txt". Returns the chosen
        /// path, or an empty string when cancelled.
        /// </summary>
        public static string RaiseSaveFileDialog(string title, string extension, string filename, bool checkPathExists = true)
        {
            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentException($"'{nameof(title)}' cannot be null or empty.", nameof(title));
            }

            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentException($"'{nameof(extension)}' cannot be null or empty.", nameof(extension));
            }

            if (string.IsNullOrEmpty(filename))
            {
                throw new ArgumentException($"'{nameof(filename)}' cannot be null or empty.", nameof(filename));
            }

            // Configure save file dialog box
            var saveFileDialog = new SaveFileDialog
            {
                Title = title,
                DefaultExt = extension,
                FileName = filename + "." + extension, // Default file name
                Filter = ($"{extension} files (.{extension})|*.{extension}"), // Filter files by extension
                CheckPathExists = checkPathExists,
                ValidateNames = true
            };

            // Show save file dialog box
            bool? result = saveFileDialog.ShowDialog();

            // Process save file dialog box results
            if (result == false)
            {
                // A cancelled save gives an empty string, whereas the single-file open helpers
                // give null.
                return string.Empty;
            }

            return saveFileDialog.FileName;
        }


    }

    
}
