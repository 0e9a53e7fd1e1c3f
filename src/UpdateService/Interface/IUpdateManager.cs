using System;
using System.Threading.Tasks;
using Tobii.EyeX.Common.Events;
using Tobii.UpdateService.Interface.UpdateServer;

namespace Tobii.UpdateService.Interface
{

    /// <summary>
    /// Call Init before the other members. IsFaulted reports that Init could not create a client.
    /// </summary>
    public interface IUpdateManager : IDisposable
    {
        bool IsFaulted { get; }

        event EventHandler<GenericEventArgs<UpdateErrorCode>> UpdateCompleted;

        event EventHandler<GenericEventArgs<UpdateStatus>> GetAvailableUpdatesCompleted;

        /// <summary>
        /// Initiate the update process. If no updates are available the completed-event will be triggered
        /// with the corresponding error code.
        /// </summary>
        /// <exception cref="Exception"></exception>
        void Update();

        /// <summary>
        /// Returns false instead of throwing when no client can be created; calls after a success
        /// return true without doing anything.
        /// </summary>
        bool Init();
        
        /// <summary>
        /// Check if any updates are available. The callback method OnGetAvailableUpdatesCompleted
        /// will be called with the result.
        /// </summary>
        /// <exception cref="Exception"></exception>
        Task BeginGetAvailableUpdatesAsync();
    }
}
