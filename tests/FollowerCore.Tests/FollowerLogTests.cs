/*
 * Checks that log entries reach the XML log file, filtered by level and in order, with exception
 * details nested for inner exceptions. The entries are found by polling the file for this run's
 * location.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using FollowerCore.Utilities;
using Xunit;

namespace FollowerCore.Tests
{
    public class FollowerLogTests
    {
        [Fact]
        public void EntriesReachTheLogFile()
        {
            // A fresh GUID location keeps entries from other runs out of the XPath match, and its
            // hex digits need no quoting there.
            string location = "FollowerLogTests::" + Guid.NewGuid().ToString("N");
            Exception error;
            try
            {
                // Thrown rather than just constructed, so the exception carries a stack trace that
                // names this method.
                throw new InvalidOperationException("outer", new ArgumentException("inner"));
            }
            catch (Exception e)
            {
                error = e;
            }

            // At NORMAL the INFORMATION entry is dropped and at DETAILED it is kept, so exactly
            // three entries are expected.
            FollowerLog.LogLevel = Level.NORMAL;
            FollowerLog.Log(location, Severity.INFORMATION, "dropped");
            FollowerLog.Log(location, Severity.WARNING, "kept");
            FollowerLog.Log(location, Severity.ERROR, "failed", error);
            FollowerLog.LogLevel = Level.DETAILED;
            FollowerLog.Log(location, Severity.INFORMATION, "detailed");
            FollowerLog.LogLevel = Level.NORMAL;

            XmlNodeList entries = null;
            // Up to 100 tries 100 ms apart, about 10 s, until three entries appear.
            for (int i = 0; i < 100 && (entries == null || entries.Count < 3); i++)
            {
                Thread.Sleep(100);
                entries = ReadEntries(location);
            }

            Assert.Equal(3, entries.Count);
            Assert.Equal(new[] { "WARNING", "ERROR", "INFORMATION" }, new[] { entries[0].Attributes["Severity"].Value, entries[1].Attributes["Severity"].Value, entries[2].Attributes["Severity"].Value });
            Assert.Equal("kept", entries[0].InnerText);
            Assert.Equal("detailed", entries[2].InnerText);

            // Details holds the outer exception, and a nested Details child holds the inner one.
            XmlElement details = (XmlElement)entries[1].SelectSingleNode("Details");
            Assert.Equal("failed", entries[1].FirstChild.Value);
            Assert.Equal(typeof(InvalidOperationException).FullName, details.GetAttribute("Type"));
            Assert.Equal("outer", details.GetAttribute("Message"));
            Assert.Contains("EntriesReachTheLogFile", details.GetAttribute("StackTrace"));
            XmlElement inner = (XmlElement)details.SelectSingleNode("Details");
            Assert.Equal(typeof(ArgumentException).FullName, inner.GetAttribute("Type"));
            Assert.Equal("inner", inner.GetAttribute("Message"));
        }

        private static XmlNodeList ReadEntries(string location)
        {
            if (!File.Exists(FollowerLog.LogFilePath))
            {
                return null;
            }

            XmlDocument log = new XmlDocument();
            try
            {
                using (FileStream stream = File.OpenRead(FollowerLog.LogFilePath))
                {
                    log.Load(stream);
                }
            }
            catch (IOException)
            {
                // The file may be locked or half written while it is being saved; null makes the
                // caller try again.
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
            return log.SelectNodes("/FollowerLog/*[@Location='" + location + "']");
        }
    }
}
