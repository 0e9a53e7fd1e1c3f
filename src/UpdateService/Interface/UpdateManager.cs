using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Tobii.EyeX.Common;
using Tobii.EyeX.Common.Events;
using Tobii.EyeX.Common.Extensions;
using Tobii.UpdateService.Interface.UpdateServer;

namespace Tobii.UpdateService.Interface
{
    /// <summary>
    /// Acts as its own callback target. Each server callback ends by aborting the client, and the
    /// next request builds a fresh one through RefreshClient.
    /// </summary>
    public class UpdateManager : DisposableBase, IUpdateManager, IUpdateServerCallback
    {
        private UpdateServerClient _updateClient;
        private bool _isInited;

        public bool IsFaulted { get; private set; }
        public event EventHandler<GenericEventArgs<UpdateErrorCode>> UpdateCompleted;
        public event EventHandler<GenericEventArgs<UpdateStatus>> GetAvailableUpdatesCompleted;

        /// <summary>
        /// Repeat calls after a success return true without creating another client. On failure
        /// IsFaulted is set and false is returned instead of throwing.
        /// </summary>
        public bool Init()
        {
            if (_isInited)
                return true;

            try
            {
                _updateClient = UpdateServerClientFactory.CreateClient(this);
                _isInited = true;
                return true;
            }
            catch (Exception e)
            {
                // Autoupdate functionality will be disabled.
                this.LogError("Autoupdate functionality disabled due to problems with creation of update server client", e);
                IsFaulted = true;
                return false;
            }
        }

        /// <summary>
        /// Initiate the update process. If no updates are available the completed-event will be triggered
        /// with the corresponding error code.
        /// </summary>
        /// <exception cref="TimeoutException"></exception>
        /// <exception cref="CommunicationException"></exception>
        public void Update()
        {
            try
            {
                // A closed or faulted channel cannot be reused, so the client is checked or
                // recreated before every call.
                RefreshClient();
                _updateClient.BeginUpdate();
            }
            catch (CommunicationException e)
            {
                // The broken channel is aborted and dropped so the next call reconnects, and the
                // exception still reaches the caller.
                DisposeUpdateClient();
                this.LogError("Update Manager error: " + e.Message);
                throw;
            }
            catch (TimeoutException e)
            {
                DisposeUpdateClient();
                this.LogError("Update Manager error: " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                this.LogError("Error communicating with update server", e);
                DisposeUpdateClient();
                throw;
            }
        }

        /// <summary>
        /// Check if any updates are available. The callback method OnGetAvailableUpdatesCompleted
        /// will be called with the result.
        /// </summary>
        /// <exception cref="TimeoutException"></exception>
        /// <exception cref="CommunicationException"></exception>
        public Task BeginGetAvailableUpdatesAsync()
        {
            try
            {
                RefreshClient();
                return _updateClient.BeginGetAvailableUpdatesAsync();
            }
            catch (Exception e)
            {
                this.LogError("Check for available updates error: " + e.Message);
                DisposeUpdateClient();
                throw;
            }
        }

        public void OnUpdateCompleted(UpdateStatus status)
        {
            // The client is taken out before the event is raised, so a handler's next request gets
            // a fresh one, and aborted after it, so handlers still run while the channel exists.
            UpdateServerClient client = _updateClient;
            _updateClient = null;
            UpdateCompleted.Raise(this, new GenericEventArgs<UpdateErrorCode>(status.ErrorCode));

            client?.Abort();
        }

        public void OnGetAvailableUpdatesCompleted(UpdateStatus status)
        {
            UpdateServerClient client = _updateClient;
            _updateClient = null;
            GetAvailableUpdatesCompleted.Raise(this, new GenericEventArgs<UpdateStatus>(status));

            client?.Abort();
        }

        protected override void Dispose(bool isDisposingManagedResources)
        {
            // Only explicit disposal aborts the client; the finalizer path does nothing.
            if (!isDisposingManagedResources)
                return;

            DisposeUpdateClient();
        }

        private void RefreshClient()
        {
            // Check the client state and refresh if needed
            if (_updateClient != null)
            {
                // Created and Opened clients can still carry calls; any other state gets a new
                // client.
                if (_updateClient.State == CommunicationState.Created || _updateClient.State == CommunicationState.Opened)
                    return;
            }

            DisposeUpdateClient();
            _updateClient = UpdateServerClientFactory.CreateClient(this);
        }

        private void DisposeUpdateClient()
        {
            if (_updateClient == null) return;

            // Abort tears the channel down without the graceful close exchange, so it also works
            // on a faulted channel.
            _updateClient.Abort();
            _updateClient = null;
        }
    }
}
