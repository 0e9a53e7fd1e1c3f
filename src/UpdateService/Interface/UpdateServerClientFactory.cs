/*
 * Builds a duplex client on a TCP binding to a fixed local endpoint. The given callback object is
 * wrapped in an InstanceContext so that the server's replies are delivered to it.
 */
using System;
using System.ServiceModel;
using Tobii.EyeX.Common.Extensions;
using Tobii.UpdateService.Interface.UpdateServer;

namespace Tobii.UpdateService.Interface
{
    public static class UpdateServerClientFactory
    {
        public static readonly EndpointAddress EndpointAddress = new EndpointAddress("net.tcp://localhost:12444/UpdateService/service");

        public static UpdateServerClient CreateClient(IUpdateServerCallback handler)
        {
            try
            {
                // TimeSpan(0, 0, 5) is zero hours, zero minutes and five seconds, so each of the
                // three timeouts is 5 seconds.
                NetTcpBinding binding = new NetTcpBinding()
                {
                    OpenTimeout = new TimeSpan(0, 0, 5),
                    ReceiveTimeout = new TimeSpan(0, 0, 5),
                    SendTimeout = new TimeSpan(0, 0, 5)
                };

                return new UpdateServerClient(new InstanceContext(handler), binding, EndpointAddress);
            }
            catch (Exception e)
            {
                // The failure is logged and rethrown unchanged, so callers still get the original
                // exception type.
                typeof(Updater).LogError("Failed to connect to Tobii Updater Service.", e);
                throw;
            }
        }
    }
}
