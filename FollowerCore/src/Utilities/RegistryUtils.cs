using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// Reads, writes and watches registry values
    /// </summary>
    public static class RegistryUtils
    {
        #region Constants

        /// <summary>
        /// KEY_NOTIFY is the only access right requested, so a key opened by OpenKeyForNotification
        /// can be watched but not read or written.
        /// </summary>
        private const int KEY_NOTIFY = 0x0010;
        private const int REG_NOTIFY_CHANGE_NAME = 0x0001;
        private const int REG_NOTIFY_CHANGE_LAST_SET = 0x0004;

        #endregion

        #region Read and write

        /// <summary>
        /// Gets a value indicating whether the key exists
        /// </summary>
        public static bool KeyExists(RegistryHive hive, string keyPath)
        {
            // A missing subkey makes OpenSubKey return null rather than throw, and a using block
            // skips Dispose on null.
            using (RegistryKey key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(keyPath))
            {
                return (key != null);
            }
        }

        /// <summary>
        /// Reads a value; returns false, leaving value as it was, when the value is absent
        /// </summary>
        public static bool Read<T>(RegistryHive hive, string keyPath, string valueName, ref T value)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(keyPath))
            {
                // A missing key and a missing value both end in false. Value is then left
                // unchanged, so callers preload it with their default.
                object data = (key != null) ? key.GetValue(valueName) : null;
                if (data == null)
                {
                    return false;
                }
                // Convert.ChangeType throws when the stored data cannot convert to T, e.g. a
                // non-numeric string read as int.
                value = (T)Convert.ChangeType(data, typeof(T));
                return true;
            }
        }

        /// <summary>
        /// Reads a DWORD value; returns false, leaving value as it was, when the value is absent
        /// </summary>
        public static bool ReadInt32(RegistryHive hive, string keyPath, string valueName, ref int value)
        {
            return Read<int>(hive, keyPath, valueName, ref value);
        }

        /// <summary>
        /// Writes a DWORD value, creating the key when it is missing
        /// </summary>
        public static void WriteInt32(RegistryHive hive, string keyPath, string valueName, int value)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).CreateSubKey(keyPath))
            {
                key.SetValue(valueName, value, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Writes a string value, creating the key when it is missing
        /// </summary>
        public static void WriteString(RegistryHive hive, string keyPath, string valueName, string value)
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).CreateSubKey(keyPath))
            {
                key.SetValue(valueName, value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Gets a value indicating whether a value of this type can be kept in the registry: int or string
        /// </summary>
        public static bool CheckType<T>(T value)
        {
            // Decides by the static type T only. Value is never looked at, so a null string
            // passes.
            return (typeof(T) == typeof(int) || typeof(T) == typeof(string));
        }

        /// <summary>
        /// Describes a value and its current content, for the log
        /// </summary>
        public static string GetKeyAndValueAsString<T>(RegistryHive hive, string keyPath, string valueName, T defaultValue)
        {
            T value = defaultValue;
            Read<T>(hive, keyPath, valueName, ref value);
            return GetKeyAndValueNameAsString(hive, keyPath, valueName, typeof(T)) + " = " + value;
        }

        /// <summary>
        /// Describes a value, for the log
        /// </summary>
        public static string GetKeyAndValueNameAsString(RegistryHive hive, string keyPath, string valueName, Type type)
        {
            return hive + @"\" + keyPath + @"\" + valueName + " (" + type.Name + ")";
        }

        #endregion

        #region Change notification

        /// <summary>
        /// Opens the key for change notification; returns 0 or a Win32 error code
        /// </summary>
        public static int OpenKeyForNotification(RegistryHive hive, string keyPath, ref IntPtr hKey)
        {
            // RegistryHive values are the predefined root handle values, so the cast yields the
            // root key handle. The handle returned in hKey must be released with CloseKey.
            return NativeMethods.RegOpenKeyEx(new IntPtr((int)hive), keyPath, 0, KEY_NOTIFY, out hKey);
        }

        /// <summary>
        /// Has the event set once when a value under the key changes; returns 0 or a Win32 error code
        /// </summary>
        public static int RegisterForKeyNotification(IntPtr hKey, SafeHandle waitHandle)
        {
            // Watches the key and all its subkeys for added or removed subkeys and changed values.
            // Because the call is asynchronous, it returns at once and sets waitHandle a single
            // time. Call it again after each signal to keep watching.
            return NativeMethods.RegNotifyChangeKeyValue(hKey, true, REG_NOTIFY_CHANGE_NAME | REG_NOTIFY_CHANGE_LAST_SET, waitHandle, true);
        }

        /// <summary>
        /// Closes a key opened for change notification
        /// </summary>
        public static void CloseKey(IntPtr hKey)
        {
            NativeMethods.RegCloseKey(hKey);
        }

        #endregion
    }
}
