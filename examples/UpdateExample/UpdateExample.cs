using System;
using System.Threading;
using Microsoft.Win32;
using Tobii.EyeX.Common.Events;
using Tobii.UpdateService.Interface;
using Tobii.UpdateService.Interface.UpdateServer;

namespace UpdateExample
{
    /// <summary>
    /// Runs Updater, then UpdateManager, against the update service, and prints what comes back.
    /// </summary>
    public static class Program
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        public static void Main()
        {
            // The installer makes the key that Updater reads; here the example does.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Tobii\TobiiUpdater"))
            {
                Console.WriteLine("Updater: LastUpdateCheck = " + (key.GetValue("LastUpdateCheck") ?? "(none)"));
            }

            var found = new ManualResetEvent(false);
            var updater = new Updater();
            updater.UpdateFound += (sender, status) =>
            {
                Print("Updater: update found", status.Updates);
                found.Set();
            };
            updater.Start();
            if (!found.WaitOne(Wait))
                Console.WriteLine("Updater: no update found: no check was due, or none available");
            updater.Stop();

            var done = new AutoResetEvent(false);
            using (var manager = new UpdateManager())
            {
                manager.GetAvailableUpdatesCompleted += (sender, e) =>
                {
                    Console.WriteLine("UpdateManager: check: " + e.Value.ErrorCode + " " + e.Value.Message);
                    Print("UpdateManager: available", e.Value.Updates);
                    done.Set();
                };
                manager.UpdateCompleted += (sender, e) =>
                {
                    Console.WriteLine("UpdateManager: update: " + e.Value);
                    done.Set();
                };

                Console.WriteLine("UpdateManager: Init: " + manager.Init());
                // Under Mono the returned Task is null: wait on the event.
                manager.BeginGetAvailableUpdatesAsync();
                done.WaitOne(Wait);
                // The library aborts its client just after raising the event; a program acts on
                // the result later, and so does this one.
                Thread.Sleep(500);
                manager.Update();
                done.WaitOne(Wait);
            }
        }

        private static void Print(string title, Update[] updates)
        {
            Console.WriteLine(title + ": " + updates.Length);
            foreach (Update update in updates)
                Console.WriteLine("  " + update.Name + " " + update.Version + ": " + update.Description);
        }
    }
}
