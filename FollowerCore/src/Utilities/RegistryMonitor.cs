/*
 * Watches one registry value of type T on a background thread and reports changes through
 * RegistryKeyChangedEvent. The constructor checks T against the default value and writes that
 * default when the key is missing. Start launches a thread that opens the key and reads a baseline
 * value. The thread then loops: it registers for key-change notification, waits for either that
 * signal or the terminate event, rereads the value, and raises the event with the old and new
 * values when the value or its presence differs. Stop signals the thread and joins it, Dispose
 * calls Stop, and after disposal the guarded members throw ObjectDisposedException.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Threading;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// Watches one registry value and raises RegistryKeyChangedEvent when it changes.
    /// </summary>
    public class RegistryMonitor<T> : IDisposable
    {
        #region Events

        /// <summary>
        /// Occurs when a the specified registry key or value has changed.
        /// </summary>
        public event EventHandler RegistryKeyChangedEvent;

        /// <summary>
        /// Raises the <see cref="RegistryKeyChangedEvent"/> event.
        /// </summary>
        /// <param name="args">
        /// The values before and after the change
        /// </param>
        protected virtual void OnRegistryKeyChanged(RegistryValueEventArgs args)
        {
            // Every detected change is logged, even while notifications are paused, but
            // FollowerLog keeps these INFORMATION entries only at DETAILED level.
            FollowerLog.Log("RegistryMonitor::OnRegistryKeyChanged()", Severity.INFORMATION, RegistryUtils.GetKeyAndValueAsString<T>(_registryHive, _registryKey, _registryValueName, _defaultValue) + " Before: " + args.valueBefore.ToString() + " After: " + args.valueAfter.ToString());

            // While paused, the thread still moves its baseline to the new value, so a change made
            // during the pause is not reported after resuming.
            if (!_pausedNotifying)
            {
                if (RegistryKeyChangedEvent != null)
                    RegistryKeyChangedEvent(this, args);
            }
        }

        /// <summary>
        /// Occurs when an exception is thrown on the internal thread
        /// </summary>
        public event ErrorEventHandler ErrorEvent;

        /// <summary>
        /// Raises the <see cref="ErrorEvent"/> event.
        /// </summary>
        /// <param name="e">
        /// The exception that was thrown
        /// </param>
        protected virtual void OnError(Exception e)
        {
            // Errors are suppressed while paused as well.
            if (!_pausedNotifying)
            {
                if (ErrorEvent != null)
                    ErrorEvent(this, new ErrorEventArgs(e));
            }
        }

        #endregion

        #region Event Types

        #region EventType enumeration

        /// <summary>
        /// Enumeration of the different events that can occur with a registry key.
        /// </summary>
        public enum EventType
        {
            /// <summary>
            /// GetEventType picks the type from whether the value was present before and after, not
            /// from the values themselves.
            /// </summary>
            ValueAdded,
            ValueDeleted,
            ValueModified,
            NoChange,
        }

        #endregion // EventType enumeration

        #region RegistryValueEventArgs class

        /// <summary>
        /// Event datum for the RegistryKeyChangedEvent
        /// </summary>
        public class RegistryValueEventArgs : EventArgs
        {
            public EventType       type;
            public T               valueBefore;
            public T               valueAfter;

            public RegistryValueEventArgs(EventType type, T valueBefore, T valueAfter)
            {
                this.type         = type;
                this.valueBefore  = valueBefore;
                this.valueAfter   = valueAfter;
            }
        }

        #endregion // RegistryValueEventArgs class

        #endregion // Event Types

        #region Data Members

        private RegistryHive _registryHive;
        private string _registryKey=null;
        public string _registryValueName=null;
        private T _defaultValue;
        /// <summary>
        /// Cleared again by Stop.
        /// </summary>
        private bool _pausedNotifying = false;
        private bool _disposed = false;

        /// <summary>
        /// Serializes Start and Stop, so at most one monitoring thread exists at a time.
        /// </summary>
        private object _threadLock;
        private Thread _thread = null;
        /// <summary>
        /// A manual-reset event stays signalled until Start resets it, which lets the loop both
        /// wait on it and poll it.
        /// </summary>
        private ManualResetEvent _eventTerminate;

        #endregion // Data Members

        #region Constructors


        public RegistryMonitor(RegistryHive registryHive, string keyPath, string valueName, T defaultValue)
        {
            this._registryHive = registryHive;
            this._registryKey = keyPath;
            this._registryValueName = valueName;
            this._defaultValue = defaultValue;
            this._eventTerminate = new ManualResetEvent(false);
            this._threadLock = new object();

            // A plain ArgumentException is thrown before anything is written to the registry when
            // RegistryUtils.CheckType rejects the default.
            if (RegistryUtils.CheckType<T>(defaultValue) == false)
            {
                throw new ArgumentException();
            }


            // make sure the key exists. create it if it doesn't
            if (!RegistryUtils.KeyExists(registryHive, keyPath))
            {
                // Writes happen only when the key is missing. A string default is written as a
                // string, and any other type goes through Convert.ToInt32, so a default of true is
                // written as 1.
                if (_defaultValue.GetType() == typeof(string))
                {
                    RegistryUtils.WriteString(registryHive, keyPath, valueName, defaultValue.ToString());
                }
                else
                {
                    RegistryUtils.WriteInt32(registryHive, keyPath, valueName, Convert.ToInt32(defaultValue));
                }
            }
        }

        #endregion // Constructors

        #region Instance Methods

        #region Close

        /// <summary>
        /// Frees the resources associated with this object. 
        /// </summary>
        public void Dispose()
        {
            // Stop runs while _disposed is still false, since Stop throws after disposal, so a
            // second Dispose call throws from Stop.
            Stop();
            _disposed = true;
            GC.SuppressFinalize(this);
        }

        #endregion // Close

        #region IsMonitoring

        /// <summary>
        /// Gets a value indicating whether the class is currently monitoring for
        /// registry events.
        /// </summary>
        public bool IsMonitoring
        {
            // MonitorThread clears _thread itself when its loop ends, so this also turns false
            // after an error stops monitoring.
            get { return (_thread != null); }
        }

        #endregion // IsMonitoring

        #region PauseNotifications

        public bool PauseNotifications
        {
            get
            {
               if (_disposed)
                {
                    throw new ObjectDisposedException(null, "This instance is already disposed");
                }

                return _pausedNotifying;
            }
            set
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(null, "This instance is already disposed");
                }

                _pausedNotifying = value;
            }
        }

        #endregion

        #region MonitorKey

        public bool Start()
        {
            FollowerLog.Log("RegistryMonitor::Start()", Severity.INFORMATION, RegistryUtils.GetKeyAndValueNameAsString(this._registryHive, this._registryKey, this._registryValueName, this._defaultValue.GetType()));
            if (_disposed)
            {
                throw new ObjectDisposedException(null, "This instance is already disposed");
            }

            // Check if key exists
            if (!RegistryUtils.KeyExists(_registryHive, _registryKey))
                return false;


            lock (_threadLock)
            {
                if (!IsMonitoring)
                {
                    // Resets the signal that an earlier Stop left set, which would otherwise end
                    // the new loop at once.
                    _eventTerminate.Reset();
                    _thread =
                        new Thread(new ThreadStart(MonitorThread));
                    // A background thread does not keep the process alive.
                    _thread.IsBackground = true;
                    _thread.Start();
                }
            }

            // Also true when monitoring was already running, so false means only that the key was
            // absent.
            return true;
        }

        public void Stop()
        {
            FollowerLog.Log("RegistryMonitor::Stop()", Severity.INFORMATION, RegistryUtils.GetKeyAndValueNameAsString(this._registryHive, this._registryKey, this._registryValueName, this._defaultValue.GetType()));
            if (_disposed)
            {
                throw new ObjectDisposedException(null, "This instance is already disposed");
            }

            // Clears the pause so that notifications flow after the next Start.
            _pausedNotifying = false;

            lock (_threadLock)
            {
                Thread thread = _thread;
                if (thread != null)
                {
                    _eventTerminate.Set();
                    // Blocks while holding _threadLock until the loop sees the terminate event.
                    // Handlers of RegistryKeyChangedEvent and ErrorEvent run on that thread, so
                    // they must not call Stop.
                    thread.Join();
                }
            }
        }

        #endregion // MonitorKey

        #region Private instance methods

        private void MonitorThread()
        {
            try
            {
                // Any exception, including a Win32Exception from opening or registering the key,
                // ends monitoring and goes to ErrorEvent on this thread.
                ThreadLoop();

            }
            catch (Exception e)
            {
                OnError(e);
            }

            // Runs on both normal and error exits, so Start can create a new thread afterwards.
            _thread = null;
        }

        private void ThreadLoop()
        {
            IntPtr hKey = IntPtr.Zero;

            // Open the registry key
            int retVal = RegistryUtils.OpenKeyForNotification(_registryHive, _registryKey, ref hKey);
            // A nonzero Win32 error code becomes a Win32Exception that carries the system message.
            if (retVal != 0)
            {
                throw new Win32Exception(retVal);
            }

            T myValue = _defaultValue;
            // The baseline for comparison, and keyExists records what Read returned.
            bool keyExists = RegistryUtils.Read<T>(_registryHive, _registryKey, _registryValueName, ref myValue);

            try
            {

                // An auto-reset event rearms itself after waking a single wait.
                AutoResetEvent eventNotify = new AutoResetEvent(false);
                WaitHandle[] handles = new WaitHandle[] { eventNotify, _eventTerminate };

                // WaitOne with zero only polls, so the loop ends on the pass after Stop signals.
                while (!_eventTerminate.WaitOne(0, true))
                {
                    SafeHandle waitHandle = eventNotify.SafeWaitHandle;
                    // Registration is repeated before every wait, so the handle is armed again
                    // after each signal.
                    retVal = RegistryUtils.RegisterForKeyNotification(hKey, waitHandle);
                    if (retVal != 0)
                    {
                        throw new Win32Exception(retVal);
                    }

                    // Index 1 means the terminate event, which skips the reread and lets the while
                    // condition end the loop.
                    if (WaitHandle.WaitAny(handles) == 0)
                    {
                        // get the current value
                        T myNewValue = _defaultValue;
                        // The signal can come from any change under the key, so the value is
                        // reread and compared, and a change to an unrelated value raises nothing.
                        bool keyExistsNow = RegistryUtils.Read<T>(_registryHive, _registryKey, _registryValueName, ref myNewValue);

                        // notify if anything changed
                        EventType type = GetEventType(keyExists, keyExistsNow);
                        // If the value goes from 5 to 7 and is present both times, the event is
                        // ValueModified with 5 and 7. The baseline moves only when a change is
                        // reported.
                        if (keyExists != keyExistsNow || !EqualityComparer<T>.Default.Equals(myValue, myNewValue))
                        {
                            RegistryValueEventArgs args = new RegistryValueEventArgs(type, myValue, myNewValue);
                            OnRegistryKeyChanged(args);
                            keyExists = keyExistsNow;
                            myValue = myNewValue;
                        } // if
                    } // if
                } // while
            }
            finally
            {
                // The key is closed on every exit, including exceptions thrown inside the loop.
                if (hKey != IntPtr.Zero)
                {
                    RegistryUtils.CloseKey(hKey);
                }
            }
        }

        private EventType GetEventType(bool before, bool after)
        {
            // With bools, & gives the same result as &&.
            if (before & after)
                return EventType.ValueModified;

            if (before && !after)
                return EventType.ValueDeleted;

            if (!before && after)
                return EventType.ValueAdded;

            // Reached only when the value was absent both before and after.
            return EventType.NoChange;
        }

        #endregion

        #endregion // Instance Methods
    }

}
