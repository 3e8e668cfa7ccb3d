/*
 * Declares the advapi32 calls that RegistryUtils uses to watch a key: open it with notify access,
 * ask for an event to be set on a change, and close the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// advapi32's registry change-notification calls
    /// </summary>
    internal static class NativeMethods
    {
        #region advapi32

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern int RegOpenKeyEx(IntPtr hKey, string subKey, int options, int samDesired, out IntPtr phkResult);

        /// <summary>
        /// With fAsynchronous true the call returns at once and sets the event later.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern int RegNotifyChangeKeyValue(IntPtr hKey, bool bWatchSubtree, int dwNotifyFilter, SafeHandle hEvent, bool fAsynchronous);

        [DllImport("advapi32.dll")]
        internal static extern int RegCloseKey(IntPtr hKey);

        #endregion
    }
}
