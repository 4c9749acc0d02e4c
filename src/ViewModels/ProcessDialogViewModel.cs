/*
 * Runs a Process passed in ProcessDialogOptions once a start delay has passed, and shows each
 * output or error line after the caller's formatter turns it into text. When the process exits,
 * the caller's exit handler runs, and the dialog closes with OK if AutoClose is set. Abort before
 * the start stops the timer, so the process never runs. Abort after the start kills the process
 * and waits for it to exit before closing.
 */
using GALMEZA.UI.Models;
using GALMEZA.UI.Wpf.Services;
using GALMEZA.UI.Wpf.ViewModels.Base;
using Prism.Dialogs;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using Serilog;

namespace GALMEZA.UI.Wpf.ViewModels;


public class ProcessDialogViewModel : DialogViewModelBase
{
    private Process Process;
    private ProcessDialogOptions Options;
    /// <summary>
    /// Used as a one-shot start delay: StartProcess stops it on its first tick.
    /// </summary>
    private readonly DispatcherTimer DispatcherTimer;


    private string _cliMessage;
    public string CliMessage
    {
        get => _cliMessage;
        set => SetProperty(ref _cliMessage, value);
    }

    public ProcessDialogViewModel():base("Dialog", "")
    {
        CliMessage = string.Empty;
        DispatcherTimer = new DispatcherTimer();
    }
        
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);
        Options = DialogServiceWrapper.GetPassedObject<ProcessDialogOptions>(parameters);
        Process = Options.Process;
        // With no process, nothing is hooked up and the timer never starts.
        if (Process == null) return;
        // Each handler is removed before it is added, so a Process passed again is not given a
        // second copy of it.
        Process.Exited -= Process_Exited;
        Process.Exited += Process_Exited;
        Process.OutputDataReceived -= CLIMessageHandler;
        Process.OutputDataReceived += CLIMessageHandler;
        Process.ErrorDataReceived -= CLIMessageHandler;
        Process.ErrorDataReceived += CLIMessageHandler;

            
            
        // The process starts on the first tick, StartDelayMs milliseconds after opening.
        DispatcherTimer.Interval = TimeSpan.FromMilliseconds(Options.StartDelayMs);
        DispatcherTimer.Tick += StartProcess;
        DispatcherTimer.Start();
    }

    public override void CloseDelegate(string param)
    {
        ButtonResult buttonResult = Enum.Parse<ButtonResult>(param);
        // Any button other than Abort is ignored, so the dialog stays open.
        if (buttonResult != ButtonResult.Abort)
            return;

        // Aborted before the start delay ran out: the timer is stopped, so the process never
        // starts, and the dialog closes.
        if (DispatcherTimer.IsEnabled)
        {
            DispatcherTimer.Stop();
            CanClose = true;
            Options.ProcessCanceledHandler?.Invoke();
            base.Close(new DialogResult(buttonResult));
            return;
        }
        
        // Exited is detached first, so killing the process does not also run the exit handler or
        // AutoClose.
        Process.Exited -= Process_Exited;
        try
        {
            Process.StandardInput.Close();
            Process.Kill();
            Process.WaitForExit();
            Options.ProcessCanceledHandler?.Invoke();
            base.Close(new DialogResult(buttonResult));
        }
        catch (Exception e)
        {
            // If the kill fails, the error is shown and the dialog stays open.
            Log.Error(e, "unable to kill process?");
            CliMessage = e.Message;
        }
    }

    private async void StartProcess(object sender, EventArgs e)
    {
        DispatcherTimer.Stop();
        try
        {
            // Closing is allowed once the start is tried, even if Start then throws.
            CanClose = true;
            Process.Start();
            // Both streams are read line by line asynchronously. Each line raises an event that
            // CLIMessageHandler handles.
            Process.BeginErrorReadLine();
            Process.BeginOutputReadLine();

            await Process.WaitForExitAsync();
        }
        catch (Exception exception)
        {
            Log.Error(exception,
                      "Cannot start process: {FileName}",
                      Process.StartInfo.FileName);
            CliMessage = exception.Message;
        }
    }

    private void Process_Exited(object sender, EventArgs e)
    {
        Options.ProcessExitedHandler?.Invoke(e);
        if (!Options.AutoClose)
            return;
        // Exited can be raised off the UI thread, so the close is invoked on the application
        // dispatcher.
        Application.Current.Dispatcher.Invoke(() => Close(ButtonResult.OK));
    }

    private void CLIMessageHandler(object sender, DataReceivedEventArgs e)
    {
        // A null Data marks the end of a stream and is skipped.
        if(e.Data == null) return;
        // Each line replaces the message rather than adding to it; with no formatter the message
        // becomes null.
        CliMessage = Options.DataReceivedEventHandler?.Invoke(e);
    }
}
