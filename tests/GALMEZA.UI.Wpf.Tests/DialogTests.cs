/*
 * Tests DialogServiceWrapper against Host, a DialogService that opens no window. For a modal
 * dialog, Host records the dialog name and parameters, passes the parameters to the test's view
 * model through OnDialogOpened, and at once calls back with whatever the test's User function
 * returns. The view models subclass the real dialog view models and capture the result in Close. A
 * typical test therefore sets _host.Vm, then sets _host.User to a lambda that executes
 * CloseDialogCommand with a button name and returns the captured result. It then calls the wrapper
 * and checks both the view model and the returned result.
 */
using GALMEZA.MVVM;
using GALMEZA.UI.Wpf.Models.DialogOptions;
using GALMEZA.UI.Wpf.Properties;
using GALMEZA.UI.Wpf.Rules;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.Services.Dialog;
using GALMEZA.UI.Wpf.ViewModels;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;
using Xunit;

namespace GALMEZA.UI.Wpf.Tests
{
    public class DialogTests
    {
        /// <summary>Does the dialog service's part without a window: opens the view model with the sent parameters, lets the user act, calls back with the result.</summary>
        private class Host : DialogService
        {
            /// <summary>
            /// Name of the last dialog opened modally; Show leaves it unchanged.
            /// </summary>
            public string Name;
            /// <summary>
            /// Parameters of the last modal dialog, read by tests that leave Vm null.
            /// </summary>
            public IDialogParameters Sent;
            /// <summary>
            /// May stay null when the view model cannot open without WPF; OnDialogOpened is then
            /// skipped.
            /// </summary>
            public IDialogAware Vm;
            /// <summary>
            /// When null, or when it returns null, the callback gets an empty DialogResult instead.
            /// </summary>
            public Func<IDialogResult> User;

            public Host() : base(null) { }

            public override void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                Name = name;
                Sent = parameters;
                Vm?.OnDialogOpened(parameters);
                // The callback runs before ShowDialog returns, so the wrapper's modal call already
                // has the answer. An exception thrown by User leaves ShowDialog here without
                // reaching the callback.
                callback(User?.Invoke() ?? new DialogResult());
            }

            /// <summary>A modeless dialog opens at once and closes when the test calls CloseModeless.</summary>
            public Action CloseModeless;

            public override void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback)
            {
                Vm?.OnDialogOpened(parameters);
                // The answer is only produced when the test calls CloseModeless. User is invoked
                // without a null check, so it must be set before then.
                CloseModeless = () => callback(User());
            }
        }

        // View models whose Close is captured instead of reaching the window.
        private class AskVm : AskYesNoCancelDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        /// <summary>
        /// Each subclass keeps the IDialogResult that Close received, so a User lambda can return
        /// it to the host.
        /// </summary>
        private class UnsavedVm : UnsavedChangesDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class InputVm : GenericInputDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class OptionVm : GenericOptionDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class ListVm : EnumerableSelectionDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class NameVm : NameDescriptionDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class PasswordVm : NewPasswordDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class TaskVm : TaskDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }
        private class AutoVm : AutoClosingDialogViewModel { public IDialogResult Result; public override void Close(IDialogResult r) => Result = r; }

        /// <summary>
        /// xUnit builds a new DialogTests for each test, so every test starts with a fresh Host and
        /// wrapper.
        /// </summary>
        private readonly Host _host = new();
        private readonly DialogServiceWrapper _wrapper;

        public DialogTests() => _wrapper = new DialogServiceWrapper(_host);

        [Fact]
        public void AlertUserOpensTheAlertWithTitleAndMessage()
        {
            // No User is set, so the callback gets an empty result; only the opened view model's
            // fields are checked.
            var vm = new AlertDialogViewModel();
            _host.Vm = vm;

            _wrapper.AlertUser(new DialogRaiseParameters("Error", "Not found"));

            Assert.Equal("AlertDialog", _host.Name);
            Assert.Equal("Error", vm.Title);
            Assert.Equal("Not found", vm.Message);
        }

        [Fact]
        public void AskYesNoCancelShowsTheAskedButtonsAndYesIsAccepted()
        {
            var vm = new AskVm();
            _host.Vm = vm;
            // Executing "Yes" makes the view model call Close, which stores the result that this
            // lambda then hands back.
            _host.User = () => { vm.CloseDialogCommand.Execute("Yes"); return vm.Result; };

            // showNo: false hides only the No button; Yes and Cancel stay visible, as the next two
            // asserts check.
            var res = _wrapper.AskYesNoCancel(new DialogRaiseParameters("Delete", "Sure?"), showNo: false);

            Assert.True(vm.ShowYes && vm.ShowCancel);
            Assert.False(vm.ShowNo);
            Assert.Equal(ButtonResult.Yes, res.ButtonResult);
            Assert.True(res.Accepted);

            // Raised modelessly, the call returns at once and the answer reaches the callback on close.
            IDialogResult answer = null;
            // IsModal: false goes through Show, so the wrapper returns at once with
            // ButtonResult.None. The Yes answer only arrives in the callback when CloseModeless
            // runs User on the same view model.
            res = _wrapper.AskYesNoCancel(new DialogRaiseParameters("Delete", "Sure?", r => answer = r, IsModal: false));
            Assert.Equal(ButtonResult.None, res.ButtonResult);
            _host.CloseModeless();
            Assert.Equal(ButtonResult.Yes, answer.Result);
        }

        /// <summary>
        /// The three buttons map in order: Yes to Save, No to Discard, Cancel to Cancel.
        /// </summary>
        [Theory]
        [InlineData("Yes", DialogSaveChangesResult.Save)]
        [InlineData("No", DialogSaveChangesResult.Discard)]
        [InlineData("Cancel", DialogSaveChangesResult.Cancel)]
        public void UnsavedChangesAsksForTheDocumentAndMapsTheButton(string button, DialogSaveChangesResult expected)
        {
            var vm = new UnsavedVm();
            _host.Vm = vm;
            _host.User = () => { vm.CloseDialogCommand.Execute(button); return vm.Result; };

            Assert.Equal(expected, _wrapper.RaiseUnsavedChanges("Close", "Report1"));
            // The question is the document name in quotes, followed by the resource text.
            Assert.Equal($"\"Report1\" {Resource.UnsavedQuestion}", vm.Question);
        }

        [Fact]
        public void TextInputAppliesTheRuleAndReturnsTheTypedText()
        {
            var vm = new InputVm();
            _host.Vm = vm;
            // The typed text is set before OK, so it is the value carried back in the result.
            _host.User = () => { vm.Input = "report"; vm.CloseDialogCommand.Execute("OK"); return vm.Result; };

            var res = _wrapper.RaiseUserTextInput(new DialogRaiseParameters("Name", ""), InputValidationRule.FileName);

            Assert.Equal(InputValidationRule.FileName, vm.Rule);
            Assert.True(res.Accepted);
            // GetPassedObject pulls the typed value out of the result's parameters as the
            // requested type.
            Assert.Equal("report", DialogServiceWrapper.GetPassedObject<string>(res));
        }

        [Fact]
        public void OptionInputPreselectsByContextAndReturnsTheChosenItem()
        {
            var items = new[] { new ObjectWrapperModel("One", 1), new ObjectWrapperModel("Two", 2) };
            var vm = new OptionVm();
            _host.Vm = vm;
            _host.User = () =>
            {
                // The context passed below is a separate ObjectWrapperModel("Two", 2).
                // Preselection still lands on the list's own instance items[1], so it matches by
                // content and not by reference.
                Assert.Same(items[1], vm.SelectedItem);
                vm.SelectedItem = vm.Items[0];
                vm.CloseDialogCommand.Execute("OK");
                return vm.Result;
            };

            var res = _wrapper.RaiseUserOptionInput(new DialogRaiseParameters("Pick"), items, new ObjectWrapperModel("Two", 2));

            // The returned item is the same instance as items[0] that was sent in, not a copy.
            Assert.Same(items[0], res.DialogResult.Parameters.GetValue<ObjectWrapperModel>(DialogParameterStrings.SelectedItemParamName));
        }

        [Fact]
        public void EnumerableSelectionSendsAnyItemsAsObjectsAndReturnsTheSelection()
        {
            var vm = new ListVm();
            // Vm is left unset because this view model's OnDialogOpened needs WPF. The selection
            // is therefore written straight into its ObjColBinder.
            _host.User = () => { vm.ObjColBinder.SelectedItem = 2; vm.CloseDialogCommand.Execute("OK"); return vm.Result; };

            var res = _wrapper.RaiseEnumerableSelection(new DialogRaiseParameters("Pick"), new[] { 1, 2, 3 }, true);

            // Read as the view model's OnDialogOpened reads them (its list view needs WPF).
            Assert.Equal(new object[] { 1, 2, 3 }, _host.Sent.GetValue<IEnumerable<object>>(DialogParameterStrings.ListParamName));
            Assert.True(_host.Sent.GetValue<bool>(DialogParameterStrings.MultipleSelectionParamName));
            // The selected value 2 comes back as an object.
            Assert.Equal(2, DialogServiceWrapper.GetPassedObject<object>(res));
        }

        [Fact]
        public void NameDescriptionShowsNameAndOptionsAndReturnsTheEdits()
        {
            var option = new DialogBoolOption("Public", false);
            var vm = new NameVm();
            _host.Vm = vm;
            _host.User = () =>
            {
                vm.Name = "New";
                ((DialogBoolOption)vm.Options.Single()).Value = true;
                vm.CloseDialogCommand.Execute("OK");
                return vm.Result;
            };

            // The result is a tuple of whether OK was pressed and the edited options.
            var (accepted, options) = _wrapper.RaiseNameDescriptionDialog(new DialogRaiseParameters("Item"),
                new NameDescriptionOptions("Old", [option], InputValidationRule.NotEmpty));

            Assert.Equal(InputValidationRule.NotEmpty, vm.Rule);
            Assert.True(accepted);
            Assert.Equal("New", options.Name);
            Assert.True(((DialogBoolOption)options.UserOptions.Single()).Value);
        }

        [Fact]
        public void NewPasswordIsCheckedAndReturnedOnOkOnly()
        {
            var vm = new PasswordVm();
            _host.Vm = vm;
            var button = "OK";
            _host.User = () => { vm.CloseDialogCommand.Execute(button); return vm.Result; };

            // Two whitespace-only entries are equal, so they match, yet they count as no valid
            // password.
            vm.NewPassword1 = vm.NewPassword2 = "  ";
            vm.UpdatePasswordsStatesCommand.Execute();
            Assert.False(vm.IsPasswordValid);
            Assert.True(vm.NewPasswordsMatch);
            // Changing only the first entry gives a non-blank password that no longer matches "
            // ". The states change only when UpdatePasswordsStatesCommand runs.
            vm.NewPassword1 = "secret";
            vm.UpdatePasswordsStatesCommand.Execute();
            Assert.True(vm.IsPasswordValid);
            Assert.False(vm.NewPasswordsMatch);

            // SupportedDialogs.NewLoginInfo opens the dialog registered as "NewPasswordDialog".
            var ok = _wrapper.Raise(SupportedDialogs.NewLoginInfo, new DialogRaiseParameters("Password"));
            Assert.Equal("NewPasswordDialog", _host.Name);
            Assert.Equal("secret", ok.DialogResult.Parameters.GetValue<string>(DialogParameterStrings.NewPasswordParamName));

            // The lambda reads button when it runs, so the next dialog is answered with Cancel.
            button = "Cancel";
            var cancel = _wrapper.Raise(SupportedDialogs.NewLoginInfo, new DialogRaiseParameters("Password"));
            Assert.False(cancel.Accepted);
            // On Cancel the result carries no password key at all.
            Assert.False(cancel.DialogResult.Parameters.ContainsKey(DialogParameterStrings.NewPasswordParamName));
        }

        [Fact]
        public void ExceptionDialogShowsTheErrorTextAndFallsBackToTheGenericMessage()
        {
            var vm = new ExceptionDialogViewModel();
            _host.Vm = vm;

            // ErrorText comes from the exception's message and Message from the raise parameters.
            _wrapper.ShowExceptionSimple(new DialogRaiseParameters("ERROR", "Saving failed"), new InvalidOperationException("boom"));
            Assert.Equal(("boom", "Saving failed"), (vm.ErrorText, vm.Message));

            // Without a message in the parameters, Message falls back to
            // Resource.ErrorSomethingBroke.
            _wrapper.ShowError(new DialogRaiseParameters("ERROR"), "details");
            Assert.Equal(("details", Resource.ErrorSomethingBroke), (vm.ErrorText, vm.Message));
        }

        /// <summary>A zero timeout closes through the dispatcher, which needs WPF: checked by reading.</summary>
        [Fact]
        public void AutoClosingStaysOpenUntilItsTimeout()
        {
            var vm = new AutoVm();
            _host.Vm = vm;
            // Nothing closes the dialog, so vm.Result is null and the host substitutes an empty
            // DialogResult with ButtonResult.None.
            _host.User = () => vm.Result;

            // A timeout of int.MaxValue keeps the timer from closing the dialog during the test.
            var res = _wrapper.RaiseAutoClosing(new DialogRaiseParameters("Saved"), int.MaxValue);

            Assert.Equal(ButtonResult.None, res.ButtonResult);
            Assert.False(vm.CanClose);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TaskDialogCancelsOnlyWhenAllowedAndClosesWhenTheReporterCloses(bool canCancel)
        {
            // No host is involved here: the view model is opened directly with the reporter and
            // the token source in its parameters.
            var reporter = new ProgressReporter(canCancel);
            var source = new CancellationTokenSource();
            var vm = new TaskVm();
            var parameters = new DialogParameters();
            parameters.Add(DialogParameterStrings.ReporterParamName, reporter);
            parameters.Add(DialogParameterStrings.CancelTokenSourceParamName, source);
            vm.OnDialogOpened(parameters);

            // Cancel only signals the token source, and only allows closing, when the reporter was
            // created with canCancel.
            vm.CancelCommand.Execute();
            Assert.Equal(canCancel, source.IsCancellationRequested);
            Assert.Equal(canCancel, vm.CanCloseDialog());

            // Closing the reporter sets a result and lets the dialog close whether or not
            // cancelling was allowed.
            reporter.Close();
            Assert.NotNull(vm.Result);
            Assert.True(vm.CanCloseDialog());
        }

        [Fact]
        public void DeterminateAutoScalesTheCountToPercent()
        {
            var reporter = new ProgressReporter(total: 200);

            reporter.DeterminateAuto("Copying", 37);

            // 37 of a total of 200 is 18.5 percent, which is stored as 18. The status gets
            // "37/200" appended, and determinate mode clears IsIndeterminate.
            Assert.Equal(("Copying 37/200", 18, false), (reporter.StatusMessage, reporter.Percentage, reporter.IsIndeterminate));
        }

        [Fact]
        public void ADialogThatFailsToOpenGivesNoResult()
        {
            // The exception escapes ShowDialog before any callback; the wrapper still returns
            // ButtonResult.None, not accepted, with no dialog result.
            _host.User = () => throw new InvalidOperationException("no view");

            var res = _wrapper.AskYesNoCancel(new DialogRaiseParameters("Delete"));

            Assert.Equal(new DialogInteractionResult(ButtonResult.None, false, null), res);
        }
    }
}
