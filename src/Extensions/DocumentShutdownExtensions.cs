/*
 * Wraps the Win32 shutdown-block-reason calls. CreateHandleAndShutdownReason forces the window to
 * get an HWND, even before it is shown, and registers the message Windows shows while shutdown is
 * blocked. On failure it shows the Win32 error text in a message box. The returned helper is what
 * Cleanup needs to remove that reason again.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GALMEZA.UI.Wpf.Extensions;

public static class DocumentShutdownExtensions
{
    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern bool ShutdownBlockReasonCreate([In] IntPtr hWnd, [In] string pwszReason);

    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool ShutdownBlockReasonDestroy([In] IntPtr hWnd);

    public static WindowInteropHelper CreateHandleAndShutdownReason(this Window window, string message)
    {
        WindowInteropHelper helper = new(window);

        helper.EnsureHandle();
        if (!ShutdownBlockReasonCreate(helper.Handle, message))
        {
            string errorMessage = Marshal.GetPInvokeErrorMessage(Marshal.GetLastWin32Error());
            MessageBox.Show($"Failed to create shutdown-block reason. Error: {errorMessage}");
        }

        return helper;
    }

    public static void Cleanup(this WindowInteropHelper helper)
    {
        // The result is discarded, so a failed removal goes unreported.
        _ = ShutdownBlockReasonDestroy(helper.Handle);
    }
}
