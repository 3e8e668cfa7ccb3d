// Stand-in for advapi32's registry change-notification calls (FollowerCore/src/Utilities/NativeMethods.cs),
// built in their place where there is no advapi32 (Mono on Linux). Managed, with the same signatures: it watches
// the key in Mono's registry, sets the caller's event once when a value under the key changes, as Windows does
// for each RegNotifyChangeKeyValue call, and stops watching when the key is closed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// Managed stand-in for advapi32's registry change-notification calls
    /// </summary>
    internal static class NativeMethods
    {
        #region Constants

        private const int ERROR_SUCCESS = 0;
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_INVALID_HANDLE = 6;

        /// <summary>
        /// How often a watched key is read, in ms
        /// </summary>
        private const int PollInterval = 50;

        #endregion

        #region Variables

        /// <summary>
        /// A key opened for notification, and the watch running on it
        /// </summary>
        private class OpenKey
        {
            public RegistryHive Hive;
            public string Path;
            public Timer Watch;
        }

        private static readonly Dictionary<IntPtr, OpenKey> _openKeys = new Dictionary<IntPtr, OpenKey>();
        private static int _lastHandle = 0;

        #endregion

        #region advapi32 stand-ins

        /// <summary>
        /// options and samDesired are ignored here. Windows checks the requested access.
        /// </summary>
        internal static int RegOpenKeyEx(IntPtr hKey, string subKey, int options, int samDesired, out IntPtr phkResult)
        {
            RegistryHive hive = (RegistryHive)hKey.ToInt32();
            phkResult = IntPtr.Zero;
            if (!RegistryUtils.KeyExists(hive, subKey))
            {
                return ERROR_FILE_NOT_FOUND;
            }

            lock (_openKeys)
            {
                phkResult = new IntPtr(++_lastHandle);
                _openKeys.Add(phkResult, new OpenKey { Hive = hive, Path = subKey });
            }
            return ERROR_SUCCESS;
        }

        /// <summary>
        /// bWatchSubtree, dwNotifyFilter and fAsynchronous are ignored. Only the key's own values
        /// are compared, so subkey changes never set the event, unlike Windows.
        /// </summary>
        internal static int RegNotifyChangeKeyValue(IntPtr hKey, bool bWatchSubtree, int dwNotifyFilter, SafeHandle hEvent, bool fAsynchronous)
        {
            lock (_openKeys)
            {
                OpenKey key;
                if (!_openKeys.TryGetValue(hKey, out key))
                {
                    return ERROR_INVALID_HANDLE;
                }

                EventWaitHandle notify = new EventWaitHandle(false, EventResetMode.AutoReset);
                notify.SafeWaitHandle = (SafeWaitHandle)hEvent;
                string before = ReadValues(key);
                if (key.Watch != null)
                {
                    key.Watch.Dispose();
                }

                Timer watch = null;
                watch = new Timer(delegate
                {
                    lock (_openKeys)
                    {
                        if (key.Watch == watch && ReadValues(key) != before)
                        {
                            key.Watch = null;
                            watch.Dispose();
                            notify.Set();
                        }
                    }
                }, null, PollInterval, PollInterval);
                key.Watch = watch;
            }
            return ERROR_SUCCESS;
        }

        internal static int RegCloseKey(IntPtr hKey)
        {
            lock (_openKeys)
            {
                OpenKey key;
                if (!_openKeys.TryGetValue(hKey, out key))
                {
                    return ERROR_INVALID_HANDLE;
                }

                if (key.Watch != null)
                {
                    key.Watch.Dispose();
                    key.Watch = null;
                }
                _openKeys.Remove(hKey);
            }
            return ERROR_SUCCESS;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The names and contents of the key's values; empty when the key is gone
        /// </summary>
        private static string ReadValues(OpenKey openKey)
        {
            StringBuilder values = new StringBuilder();
            using (RegistryKey key = RegistryKey.OpenBaseKey(openKey.Hive, RegistryView.Default).OpenSubKey(openKey.Path))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        values.Append(name).Append('=').Append(key.GetValue(name)).Append('\n');
                    }
                }
            }
            return values.ToString();
        }

        #endregion
    }
}
