/*
 * Exercises UpdateManager against the test service. Handlers push each callback result into a
 * blocking collection, and Service.Next takes them in order, so every request pairs with one
 * result. The shared collection name keeps these tests from running in parallel with UpdaterTests
 * on the service's fixed address.
 */
using System;
using System.Collections.Concurrent;
using Tobii.UpdateService.Interface;
using Tobii.UpdateService.Interface.UpdateServer;
using Xunit;

namespace UpdateService.Tests
{
    [Collection("Update service")]
    public class UpdateManagerTests
    {
        private readonly BlockingCollection<UpdateStatus> _checks = new BlockingCollection<UpdateStatus>();
        private readonly BlockingCollection<UpdateErrorCode> _updates = new BlockingCollection<UpdateErrorCode>();

        /// <summary>
        /// Handlers are attached before Init, so every result from this manager lands in _checks or
        /// _updates.
        /// </summary>
        private UpdateManager NewManager()
        {
            var manager = new UpdateManager();
            manager.GetAvailableUpdatesCompleted += (sender, e) => _checks.Add(e.Value);
            manager.UpdateCompleted += (sender, e) => _updates.Add(e.Value);
            Assert.True(manager.Init());
            return manager;
        }

        [Fact]
        public void ChecksUpdatesAndChecksAgain()
        {
            using (new Service("A|1.0|first", "B|2.0|second"))
            using (UpdateManager manager = NewManager())
            {
                manager.BeginGetAvailableUpdatesAsync();
                Assert.Equal(new[] { "A 1.0", "B 2.0" }, Service.Names(Service.Next(_checks)));

                manager.Update();
                Assert.Equal(UpdateErrorCode.NoError, Service.Next(_updates));

                // This second check expects no updates, because Update made the service record A
                // 1.0 and B 2.0 as installed.
                manager.BeginGetAvailableUpdatesAsync();
                UpdateStatus again = Service.Next(_checks);
                Assert.Equal(UpdateErrorCode.NoError, again.ErrorCode);
                Assert.Empty(again.Updates);
            }
        }

        [Fact]
        public void UpdatesFromTheCheckHandler()
        {
            using (new Service("A|1.0|first"))
            using (UpdateManager manager = NewManager())
            {
                // Update is called from inside the check handler, and its result must still arrive
                // in _updates.
                manager.GetAvailableUpdatesCompleted += (sender, e) => manager.Update();
                manager.BeginGetAvailableUpdatesAsync();
                Assert.Equal(UpdateErrorCode.NoError, Service.Next(_updates));
            }
        }

        [Fact]
        public void UpdateThrowsWithoutServiceAndReconnectsOnceItIsUp()
        {
            using (UpdateManager manager = NewManager())
            {
                // Mono fails to connect with a SocketException, not a CommunicationException.
                Assert.ThrowsAny<Exception>(() => manager.Update());

                // The same manager must succeed once the service is up, without a new Init.
                using (new Service("A|1.0|first"))
                {
                    manager.Update();
                    Assert.Equal(UpdateErrorCode.NoError, Service.Next(_updates));
                }
            }
        }
    }
}
