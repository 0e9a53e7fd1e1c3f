using System;

namespace Tobii.EyeX.Common.Extensions
{
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Invokes the handler when it has subscribers; a null handler does nothing.
        /// </summary>
        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            if (handler != null)
                handler(sender, e);
        }
    }
}
