/*
 * Copies a SecureString into an unmanaged Unicode buffer and reads it back as a managed string.
 * The buffer is zeroed and freed in finally, even if reading throws. Null input gives an empty
 * string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace GALMEZA.UI.Wpf.Helpers;

public static class SecurePasswordDecoder
{
    public static string ToUnsecureString(SecureString securePassword)
    {
        if (securePassword is null)
        {
            return string.Empty;
        }

        IntPtr unmanagedString = IntPtr.Zero;

        try
        {
            unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
            return Marshal.PtrToStringUni(unmanagedString);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
        }
    }
}
