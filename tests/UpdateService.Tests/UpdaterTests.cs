/*
 * Exercises Updater's once-a-day check through the LastUpdateCheck value under
 * HKLM\Software\Tobii\TobiiUpdater, which each test sets before starting and reads after stopping.
 * Run hosts a test service for the given catalogue, waits for the first UpdateFound or the time
 * limit, and returns what was raised. The tests expect a check when no time is stored or it is
 * over a day old, and none within a day. They also expect an unreadable time to be replaced with
 * the current one, and the time to be rewritten whenever a check is made.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using Tobii.UpdateService.Interface;
using Tobii.UpdateService.Interface.UpdateServer;
using Xunit;

namespace UpdateService.Tests
{
    [Collection("Update service")]
    public class UpdaterTests
    {
        private const string KeyName = @"Software\Tobii\TobiiUpdater";
        private const string ValueName = "LastUpdateCheck";

        /// <summary>
        /// Sets the timestamp (none when null), runs an Updater against the service for at most
        /// the given time, and returns the updates it found.
        /// </summary>
        private static List<UpdateStatus> Run(string lastUpdateCheck, int milliseconds, params string[] catalogue)
        {
            SetLastUpdateCheck(lastUpdateCheck);
            var found = new List<UpdateStatus>();
            var raised = new ManualResetEvent(false);
            using (new Service(catalogue))
            {
                var updater = new Updater();
                updater.UpdateFound += (sender, status) =>
                {
                    found.Add(status);
                    raised.Set();
                };
                updater.Start();
                // The wait is bounded, so tests that expect no event spend the whole limit, 4
                // seconds in most of them.
                raised.WaitOne(milliseconds);
                updater.Stop();
            }
            return found;
        }

        private static void SetLastUpdateCheck(string lastUpdateCheck)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyName))
            {
                // DeleteValue with false does nothing when the value is absent, so clearing twice
                // is harmless.
                if (lastUpdateCheck == null)
                    key.DeleteValue(ValueName, false);
                else
                    key.SetValue(ValueName, lastUpdateCheck);
            }
        }

        private static string LastUpdateCheck()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                return (string)key.GetValue(ValueName);
            }
        }

        private static void AssertRecent(string timestamp)
        {
            // The stored time is parsed with the invariant culture, as the tests write it, and
            // must be between 0 and 1 minute old.
            DateTime time = DateTime.Parse(timestamp, CultureInfo.InvariantCulture);
            Assert.InRange(DateTime.Now - time, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void ChecksWhenNeverCheckedAndWritesTheTime()
        {
            List<UpdateStatus> found = Run(null, 10000, "A|1.0|first", "B|2.0|second");

            Assert.Equal(new[] { "A 1.0", "B 2.0" }, Service.Names(Assert.Single(found)));
            AssertRecent(LastUpdateCheck());
        }

        [Fact]
        public void MakesNoCheckWithinADay()
        {
            // One hour ago is within a day, so the stored string must come back unchanged.
            string hourAgo = DateTime.Now.AddHours(-1).ToString(CultureInfo.InvariantCulture);

            Assert.Empty(Run(hourAgo, 4000, "A|1.0|first"));
            Assert.Equal(hourAgo, LastUpdateCheck());
        }

        [Fact]
        public void ReplacesAnUnreadableTimeAndMakesNoCheck()
        {
            Assert.Empty(Run("not a time", 4000, "A|1.0|first"));
            AssertRecent(LastUpdateCheck());
        }

        [Fact]
        public void ChecksAgainADayLaterAfterTheServiceRestarted()
        {
            SetLastUpdateCheck(null);
            var found = new BlockingCollection<UpdateStatus>();
            // One Updater spans both services, so the second check must come from its own schedule
            // after the stored time is moved two days back, not from a new Start.
            var updater = new Updater();
            updater.UpdateFound += (sender, status) => found.Add(status);
            using (new Service("A|1.0|first"))
            {
                updater.Start();
                Service.Next(found);
            }

            SetLastUpdateCheck(DateTime.Now.AddDays(-2).ToString(CultureInfo.InvariantCulture));
            using (new Service("B|2.0|second"))
            {
                UpdateStatus status;
                // This waits twice as long as Next's 10-second limit.
                Assert.True(found.TryTake(out status, 20000), "no check a day later");
                Assert.Equal(new[] { "B 2.0" }, Service.Names(status));
            }
            updater.Stop();
        }

        [Theory]
        [InlineData(new object[] { new string[0] })]
        [InlineData(new object[] { new[] { "A|1.0|first", "no fields" } })]
        public void RaisesNothingForNoUpdatesOrAFailedCheck(string[] catalogue)
        {
            // In the second case one line lacks three fields, so the service answers
            // TransferError, and neither case may raise UpdateFound.
            Assert.Empty(Run(null, 4000, catalogue));
            // The time is written as the check is made, so the check was made.
            AssertRecent(LastUpdateCheck());
        }
    }
}
