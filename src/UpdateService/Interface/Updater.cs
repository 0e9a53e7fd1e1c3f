/*
 * Runs a background loop that asks the update server for available updates at most about once a
 * day. It records the time of the last check as a registry value under the local machine hive.
 * Results arrive on the UpdateHandler, and the constructor relays that handler's events as this
 * class's own. Start launches the loop, and Stop sets a flag that the loop reads between
 * iterations.
 */
using System;
using System.Globalization;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Tobii.EyeX.Common.Extensions;
using Tobii.UpdateService.Interface.UpdateServer;

namespace Tobii.UpdateService.Interface
{
    public class Updater
    {
        private const string LastUpdateRegKey = @"Software\Tobii\TobiiUpdater";
        private const string LastUpdateCheckName = "LastUpdateCheck";
        private const int DelayedStartTime = 2000; //ms
        /// <summary>
        /// 10*1000 gives 10,000 ms. This only sets how often the registry is examined, and a real
        /// check happens only when the one-day rule in UpdateTimeIntervalReached passes.
        /// </summary>
        private const int CheckInterval = 10*1000; //ms

        private UpdateHandler _handler;
        private bool _quit;
        /// <summary>
        /// The client is kept between iterations so that the previous check's client can be aborted
        /// before a new one is created.
        /// </summary>
        private UpdateServerClient _updateClient;

        public event EventHandler<UpdateStatus> UpdateFound = delegate { };
        public event EventHandler<UpdateStatus> UpdateCompleted = delegate { };

        public Updater()
        {
            _handler = new UpdateHandler();
            // Handler events are re-raised with the handler, not this Updater, as sender.
            _handler.UpdateFound += (sender, e) => UpdateFound.Raise(sender, e);
            _handler.UpdateCompleted += (sender, e) => UpdateCompleted.Raise(sender, e);
        }

        public void Stop()
        {
            _quit = true;
        }

        public void Start()
        {
            _quit = false;
            // Wait 2 seconds until starting update checker.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(DelayedStartTime);
                // The flag is read once per iteration, so a Stop takes effect after the current
                // check and sleep.
                while (!_quit)
                {
                    try
                    {
                        // Look for update
                        using (RegistryKey lastUpdateKey = Registry.LocalMachine.OpenSubKey(LastUpdateRegKey, true))
                        if (lastUpdateKey != null)
                        {
                            string dateTime = (string)lastUpdateKey.GetValue(LastUpdateCheckName);
                            // A missing value counts as due, so the first run checks at once, but
                            // if the key itself is missing nothing ever happens.
                            if (dateTime == null || UpdateTimeIntervalReached(lastUpdateKey, dateTime))
                            {
                                if (_updateClient != null)
                                {
                                    _updateClient.Abort();
                                    _updateClient = null;
                                }

                                _updateClient = UpdateServerClientFactory.CreateClient(_handler);

                                // Update registry with latest update check.
                                lastUpdateKey.SetValue(LastUpdateCheckName, DateTime.Now.ToString(CultureInfo.InvariantCulture));
                                lastUpdateKey.Close();
                                this.LogInfo("Start - Starting software update check...");
                                // The timestamp is written before this call, so a check that fails
                                // still counts as done for the next day, and its result comes
                                // later through the handler's callback.
                                _updateClient.BeginGetAvailableUpdates();
                            }
                        }
                    }
                    catch (System.Security.SecurityException e)
                    {
                        // Failures, including missing permission to open the key for writing, are
                        // logged and the loop keeps going.
                        this.LogInfo("Updater error: " + e.Message);
                    }
                    catch (Exception e)
                    {
                        this.LogInfo("Updater error: " + e.Message);
                    }
                    finally
                    {
                        // Skipping the sleep after a stop lets the loop exit without a further 10
                        // second wait.
                        if (!_quit)
                        {
                            Thread.Sleep(CheckInterval);
                        }
                    }
                }
            }, TaskCreationOptions.LongRunning);
        }

        private bool UpdateTimeIntervalReached(RegistryKey lastUpdateKey, string lastUpdate)
        {
            // Use a try just in case date is badly formed in registry.
            DateTime lastUpdateTime = DateTime.Now;
            try
            {
                // An unparseable value is reset to now and treated as current, so the difference
                // is about zero and no check is due.
                lastUpdateTime = DateTime.Parse(lastUpdate, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                this.LogError("UpdateTimeIntervalReached - " + e.Message);
                lastUpdateKey.SetValue(LastUpdateCheckName, DateTime.Now.ToString(CultureInfo.InvariantCulture));
            }

            TimeSpan difference = DateTime.Now - lastUpdateTime;
            // For example, a timestamp 25 hours old gives about 1.04 days and returns true, while
            // exactly 24 hours gives 1.0, which is not greater than 1.
            return difference.TotalDays > 1;
        }
    }
}
