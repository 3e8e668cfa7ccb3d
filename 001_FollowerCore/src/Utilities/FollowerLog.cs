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

        private static Level _logLevel;
        private static bool? _isDebug = null;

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
                string myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine((myDocuments.Length > 0) ? myDocuments : Environment.CurrentDirectory, @"Callario\Flow");
            }
        }

        #endregion

        #region Class Methods

        public static void Log(string location, Severity severity, string message) {
        }

        public static void Log(string location, Severity severity, Exception e) {
        }

        public static void Log(string location, Severity severity, string message, Exception e) {
        }

        public static void SaveOnExit() {
        }

        #endregion

        #region Instance Data Members


        #endregion

        #region Constructors

        public FollowerLog(string logFileName)
        {
        }

		#endregion

		#region Event handlers

        private void Current_Exit(object sender, ExitEventArgs e)
        {
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {

        }

        #endregion

        private bool Save()
        {
            return true;
        }

        protected void LogToEvent(Exception myError, string messageBody)
        {
        }

        protected void LogToEvent(string message)
        {
        }

        #region Properties

        public static bool IsDebug
        {
            get
            {
                if (_isDebug == null)
                {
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
         }

        private void _Log(string location, Severity severity, Exception e)
        {

        }

        private void _Log(string location, Severity severity, string Message, Exception e)
        {
        }

        private void AddElementNodes(ref XmlElement element, string location, Severity severity, string message, string value)
        {
        }

        private void AddExceptionDetails(XmlElement parentElement, Exception e)
        {
        }
        #endregion
    }

}
