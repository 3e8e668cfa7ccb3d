/*
 * Exercises RegistryMonitor and RegistryUtils against a key under HKCU that each test instance
 * names with a new GUID and deletes when it is disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using FollowerCore.Utilities;
using Microsoft.Win32;
using Xunit;

namespace FollowerCore.Tests
{
    public class RegistryMonitorTests : IDisposable
    {
        private readonly string _key = @"Software\FollowerTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // Passing false keeps the deletion from throwing when a test never created the key.
            Registry.CurrentUser.DeleteSubKeyTree(_key, false);
        }

        [Fact]
        public void MonitorReportsChangesUnlessPaused()
        {
            using (RegistryMonitor<int> monitor = new RegistryMonitor<int>(RegistryHive.CurrentUser, _key, "SspStatus", 1))
            {
                int value = 0;
                // The monitor's default of 1 is expected to be written when the value is missing.
                Assert.True(RegistryUtils.ReadInt32(RegistryHive.CurrentUser, _key, "SspStatus", ref value));
                Assert.Equal(1, value);

                BlockingCollection<RegistryMonitor<int>.RegistryValueEventArgs> changes = new BlockingCollection<RegistryMonitor<int>.RegistryValueEventArgs>();
                monitor.RegistryKeyChangedEvent += (sender, e) => changes.Add((RegistryMonitor<int>.RegistryValueEventArgs)e);
                Assert.True(monitor.Start());
                // Gives the monitor time to begin watching before the first write.
                Thread.Sleep(1000);

                RegistryUtils.WriteInt32(RegistryHive.CurrentUser, _key, "SspStatus", 2);
                RegistryMonitor<int>.RegistryValueEventArgs change;
                // Waits up to 5 s for the change event, which reports the value before and after
                // the write.
                Assert.True(changes.TryTake(out change, 5000));
                Assert.Equal(RegistryMonitor<int>.EventType.ValueModified, change.type);
                Assert.Equal(1, change.valueBefore);
                Assert.Equal(2, change.valueAfter);

                Thread.Sleep(500);
                // Paused after the first event, so the write of 3 must raise nothing within 1 s.
                monitor.PauseNotifications = true;
                RegistryUtils.WriteInt32(RegistryHive.CurrentUser, _key, "SspStatus", 3);
                Assert.False(changes.TryTake(out change, 1000));
            }
        }

        [Fact]
        public void MonitorRefusesTypesOtherThanIntAndString()
        {
            // double is neither int nor string, the only two types the registry helpers accept.
            Assert.Throws<ArgumentException>(() => new RegistryMonitor<double>(RegistryHive.CurrentUser, _key, "Level", 1.0));
        }

        [Fact]
        public void ReadOfMissingValueKeepsTheDefault()
        {
            // Creates the key, so Missing is absent as a value and not because the key is missing.
            RegistryUtils.WriteString(RegistryHive.CurrentUser, _key, "Name", "Follower");
            string value = "default";
            Assert.False(RegistryUtils.Read<string>(RegistryHive.CurrentUser, _key, "Missing", ref value));
            Assert.Equal("default", value);
            Assert.True(RegistryUtils.Read<string>(RegistryHive.CurrentUser, _key, "Name", ref value));
            Assert.Equal("Follower", value);
        }
    }
}
