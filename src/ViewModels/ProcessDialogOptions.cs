/*
 * Bundles what a process dialog needs: the process, the output, exit and cancel handlers, the
 * auto-close flag and the start delay in milliseconds.
 */
using System;
using System.Diagnostics;

namespace GALMEZA.UI.Wpf.ViewModels;

public record ProcessDialogOptions(Process Process, Func<DataReceivedEventArgs, string> DataReceivedEventHandler, Action<EventArgs> ProcessExitedHandler, Action ProcessCanceledHandler = null, bool AutoClose = true, int StartDelayMs = 500);
