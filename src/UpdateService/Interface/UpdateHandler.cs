/*
 * Receives the update server's callbacks, logs each outcome and passes results on through two
 * events. UpdateCompleted fires on every update completion, while UpdateFound fires only for a
 * successful check that listed at least one update.
 */
using System;
using Tobii.EyeX.Common.Extensions;
using Tobii.UpdateService.Interface.UpdateServer;
using System.Linq;

namespace Tobii.UpdateService.Interface
{
    internal class UpdateHandler : IUpdateServerCallback
    {
        public void OnUpdateCompleted(UpdateStatus status)
        {
            if (status.ErrorCode != UpdateErrorCode.NoError)
            {
                this.LogInfo("Software update failed: " + status.Message);
            }
            else
            {
                this.LogInfo("Software update check completed. Updates installed: ");
                foreach (Update update in status.Updates)
                {
                    this.LogInfo(update.Name + " " + update.Version);
                }
            }

            // This is raised for both failed and successful updates, so subscribers must read
            // ErrorCode themselves.
            UpdateCompleted(this, status);
        }

        public void OnGetAvailableUpdatesCompleted(UpdateStatus status)
        {
            // Failed checks and empty update lists are only logged; neither raises any event.
            if (status.ErrorCode != UpdateErrorCode.NoError)
            {
                this.LogInfo("OnGetAvailableUpdatesCompleted - Get update failed: " + status.Message);
                return;
            }

            if (!status.Updates.Any())
            {
                this.LogInfo("OnGetAvailableUpdatesCompleted - No updates available");
                return;
            }
            
            UpdateFound(this, status);
        }

        private static string UpdateToString(Update update)
        {
            return update.Name + " " + update.Version + ": " + update.Description;
        }

        /// <summary>
        /// Both events start with an empty delegate, so raising them needs no null check.
        /// </summary>
        public event EventHandler<UpdateStatus> UpdateFound = delegate { };
        public event EventHandler<UpdateStatus> UpdateCompleted = delegate { };
    }
}
