using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Tobii.UpdateService.Interface.UpdateServer;
using Xunit;

namespace UpdateService.Tests
{
    /// <summary>
    /// The stand-in service on a catalogue of the given lines, hosted in the test process at the
    /// library's fixed address, which makes the tests that use it one collection.
    /// </summary>
    public sealed class Service : IDisposable
    {
        private readonly string _catalogue = Path.GetTempFileName();
        private readonly ServiceHost _host;

        public Service(params string[] lines)
        {
            File.WriteAllLines(_catalogue, lines);
            _host = Stubs.UpdateServer.Open(_catalogue);
        }

        public void Dispose()
        {
            _host.Close();
            File.Delete(_catalogue);
        }

        public static string[] Names(UpdateStatus status)
        {
            return status.Updates.Select(u => u.Name + " " + u.Version).ToArray();
        }

        /// <summary>
        /// Waits for a callback's result. The library aborts its client just after raising the
        /// event, so the next request waits a moment, as a program acting on the result would.
        /// </summary>
        public static T Next<T>(BlockingCollection<T> results)
        {
            T result;
            Assert.True(results.TryTake(out result, 10000), "no callback");
            Thread.Sleep(500);
            return result;
        }
    }
}
