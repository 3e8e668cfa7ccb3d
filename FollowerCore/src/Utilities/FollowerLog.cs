/*
 * Keeps an application-wide log as an XML document held in memory and writes it to FollowerLog.xml
 * under the local application data folder. The static Log overloads all go through one shared
 * instance, created on first use. That instance loads the existing file or starts a new root
 * element, and it appends one element per entry while holding a lock on the document. A two-second
 * timer saves the document whenever entries were added, and SaveOnExit adds one last save when the
 * WPF application exits. INFORMATION entries are dropped unless LogLevel is DETAILED, and save
 * failures go to the Windows Application event log instead.
 */
using System;
using System.IO;
using System.Timers;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Windows;

namespace FollowerCore.Utilities
{
    public class FollowerLog
    {
        #region Class Data Members

        /// <summary>
        /// Starts at NORMAL, the first member of Level, so INFORMATION entries are dropped until
        /// this is set to DETAILED.
        /// </summary>
        private static Level _logLevel;
        /// <summary>
        /// Cached result of IsDebug, filled on the first read.
        /// </summary>
        private static bool? _isDebug = null;
        private static FollowerLog _log = null;
        /// <summary>
        /// Guards the creation of _log in TheLog, so two threads logging at once cannot create two
        /// instances that would overwrite each other's file.
        /// </summary>
        private static readonly object _logLock = new object();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the log level
        /// </summary>
        public static Level LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        public static bool IsDetailedLogging
        {
            get { return (_logLevel == Level.DETAILED); }
        }

        public static string LogFilePath
        {
            get { return (ApplicationFolder != null) ? ApplicationFolder + @"\" + "FollowerLog.xml" : null; }
        }

        public static string ApplicationFolder
        {
            get
            {
                // GetFolderPath returns an empty string when the folder cannot be resolved, and
                // the current directory is used instead in that case.
                string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine((localAppData.Length > 0) ? localAppData : Environment.CurrentDirectory, @"Callario\Flow");
            }
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// The first call to any of these overloads creates the shared instance, which reads the
        /// file and starts the save timer.
        /// </summary>
        public static void Log(string location, Severity severity, string message) {
            TheLog._Log(location, severity, message);
        }

        public static void Log(string location, Severity severity, Exception e) {
            TheLog._Log(location, severity, e);
        }

        public static void Log(string location, Severity severity, string message, Exception e) {
            TheLog._Log(location, severity, message, e);
        }

        /// <summary>
        /// Has the log saved when the WPF application exits
        /// </summary>
        public static void SaveOnExit() {
            // Application.Current is null outside a WPF application, and then only the timer
            // saves.
            if (Application.Current != null)
            {
                Application.Current.Exit += TheLog.Current_Exit;
            }
        }

        /// <summary>
        /// Gets the log that the static methods write to, created on first use
        /// </summary>
        private static FollowerLog TheLog
        {
            get
            {
                lock (_logLock)
                {
                    // The null check is inside the lock, so a thread that waited on the lock
                    // reuses the instance the first thread created.
                    if (_log == null)
                    {
                        _log = new FollowerLog(LogFilePath);
                    }
                    return _log;
                }
            }
        }

        #endregion

        #region Instance Data Members

        /// <summary>
        /// Milliseconds between timer checks for unsaved entries.
        /// </summary>
        private const double SaveInterval = 2000;

        private string _logFileName;
        private XmlDocument _xmlDoc;
        private Timer _timer;
        /// <summary>
        /// Set by _Log after each entry and cleared by Save, so the timer writes only when
        /// something changed.
        /// </summary>
        private bool _isDirty = false;

        #endregion

        #region Constructors

        public FollowerLog(string logFileName)
        {
            _logFileName = logFileName;
            _xmlDoc = new XmlDocument();
            // A missing, locked or unparsable file falls back to a new document with an empty
            // FollowerLog root, so AddElementNodes always has a DocumentElement to append to.
            try
            {
                using (FileStream stream = File.OpenRead(logFileName))
                {
                    _xmlDoc.Load(stream);
                }
            }
            catch (Exception)
            {
                _xmlDoc = new XmlDocument();
                _xmlDoc.AppendChild(_xmlDoc.CreateElement("FollowerLog"));
            }

            // System.Timers.Timer raises Elapsed on thread-pool threads, so Save can run alongside
            // _Log, and both lock on _xmlDoc for that reason.
            _timer = new Timer(SaveInterval);
            _timer.Elapsed += _timer_Elapsed;
            _timer.Start();
        }

		#endregion

		#region Event handlers

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // Saves on exit even when nothing is pending.
            Save();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_isDirty)
            {
                Save();
            }
        }

        #endregion

        private bool Save()
        {
            try
            {
                // Holding the same lock as _Log stops entries from being appended during the
                // write, so clearing _isDirty covers exactly what was written.
                lock (_xmlDoc)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_logFileName));
                    _xmlDoc.Save(_logFileName);
                    _isDirty = false;
                }
                return true;
            }
            catch (Exception e)
            {
                // When the write fails, _isDirty stays set, so the next timer tick tries again.
                LogToEvent(e, "FollowerLog::Save() could not write " + _logFileName);
                return false;
            }
        }

        protected void LogToEvent(Exception myError, string messageBody)
        {
            LogToEvent(messageBody + Environment.NewLine + myError.ToString());
        }

        protected void LogToEvent(string message)
        {
            try
            {
                // Any exception from writing to the event log is swallowed, so a failed save never
                // throws into the timer or the exit handler.
                EventLog.WriteEntry("Application", message, EventLogEntryType.Error);
            }
            catch (Exception)
            {
            }
        }

        #region Properties

        public static bool IsDebug
        {
            get
            {
                if (_isDebug == null)
                {
                    // Reads the DebuggableAttribute of the assembly that contains this class, and
                    // an assembly without one counts as debug.
                    object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(DebuggableAttribute), true);
                    if ((customAttributes == null) || (customAttributes.Length == 0))
                    {
                        _isDebug = true;
                    }
                    else
                    {
                        _isDebug = ((DebuggableAttribute)customAttributes[0]).IsJITTrackingEnabled;
                    }
                }
                return _isDebug.Value;
            }
        }

        #endregion

        #region Private methods

        private void _Log(string location, Severity severity, string message)
        {
            // WARNING and ERROR entries are always kept, and INFORMATION entries only at DETAILED.
            if (severity == Severity.INFORMATION && !IsDetailedLogging)
            {
                return;
            }

            lock (_xmlDoc)
            {
                XmlElement element = null;
                AddElementNodes(ref element, location, severity, "Message", message);
                _isDirty = true;
            }
         }

        private void _Log(string location, Severity severity, Exception e)
        {
            // The exception's own message becomes the entry text.
            _Log(location, severity, e.Message, e);
        }

        private void _Log(string location, Severity severity, string message, Exception e)
        {
            if (severity == Severity.INFORMATION && !IsDetailedLogging)
            {
                return;
            }

            lock (_xmlDoc)
            {
                XmlElement element = null;
                AddElementNodes(ref element, location, severity, "Exception", message);
                // The Details element is added after the entry is already in the document, while
                // the lock is still held.
                AddExceptionDetails(element, e);
                _isDirty = true;
            }
        }

        /// <summary>
        /// Adds an entry named elementName, holding value, with its time, location and severity
        /// </summary>
        private void AddElementNodes(ref XmlElement element, string location, Severity severity, string elementName, string value)
        {
            element = _xmlDoc.CreateElement(elementName);
            // Local time down to milliseconds, in year-month-day hour:minute:second.fraction form.
            element.SetAttribute("Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            element.SetAttribute("Location", location);
            element.SetAttribute("Severity", severity.ToString());
            element.AppendChild(_xmlDoc.CreateTextNode(value));
            // Entries are appended to the root in call order, and every save writes the whole
            // document, including entries loaded from earlier runs.
            _xmlDoc.DocumentElement.AppendChild(element);
        }

        /// <summary>
        /// Adds the type, message and stack trace of an exception and of its inner exceptions
        /// </summary>
        private void AddExceptionDetails(XmlElement parentElement, Exception e)
        {
            XmlElement details = _xmlDoc.CreateElement("Details");
            details.SetAttribute("Type", e.GetType().FullName);
            details.SetAttribute("Message", e.Message);
            // StackTrace is null for an exception that was never thrown, so an empty string is
            // stored in that case.
            details.SetAttribute("StackTrace", e.StackTrace ?? string.Empty);
            parentElement.AppendChild(details);
            if (e.InnerException != null)
            {
                // Each inner exception nests inside its outer exception's Details, so a chain of
                // three exceptions gives three nested Details elements.
                AddExceptionDetails(details, e.InnerException);
            }
        }
        #endregion
    }

    /// <summary>
    /// Severity of a log entry
    /// </summary>
    public enum Severity
    {
        INFORMATION,
        WARNING,
        ERROR,
    }

    /// <summary>
    /// Log level: INFORMATION entries are kept at DETAILED only
    /// </summary>
    public enum Level
    {
        NORMAL,
        DETAILED,
    }

}
