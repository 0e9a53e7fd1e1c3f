using System;

namespace Tobii.EyeX.Common
{
    /// <summary>
    /// Base for disposable classes: Dispose() calls Dispose(true), the finalizer Dispose(false).
    /// </summary>
    public abstract class DisposableBase : IDisposable
    {
        ~DisposableBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected abstract void Dispose(bool isDisposingManagedResources);
    }
}
