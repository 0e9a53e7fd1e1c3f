// Stand-in for the update service, which can't be had here. It hosts the duplex contract of
// src/UpdateService/Interface/UpdateServer at the library's address and answers from a catalogue
// file: one update a line, "name|version|description". "Installing" an update only records it,
// so later checks no longer list it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Tobii.UpdateService.Interface;
using Tobii.UpdateService.Interface.UpdateServer;

namespace Stubs
{
    /// <summary>
    /// One untyped operation serves both the synchronous requests and the Task-returning ones,
    /// which Mono's client sends under the same Action with another body element name.
    /// </summary>
    [ServiceContract(Namespace = UpdateServer.Namespace, CallbackContract = typeof(IUpdateServerCallback))]
    public interface IUntypedUpdateServer
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Process(Message request);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UpdateServer : IUntypedUpdateServer
    {
        internal const string Namespace = "http://Tobii.UpdateService";
        private const string ActionPrefix = Namespace + "/IUpdateServer/";
        private const int ReplyDelay = 200; //ms

        private readonly string _cataloguePath;
        private readonly HashSet<string> _installed = new HashSet<string>();

        public UpdateServer(string cataloguePath)
        {
            _cataloguePath = cataloguePath;
        }

        /// <summary>
        /// Opens a host for a new service on the catalogue; Close() on the host stops it.
        /// </summary>
        public static ServiceHost Open(string cataloguePath)
        {
            var host = new ServiceHost(new UpdateServer(cataloguePath));
            host.AddServiceEndpoint(typeof(IUntypedUpdateServer), new NetTcpBinding(), UpdateServerClientFactory.EndpointAddress.Uri);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <catalogue file>");
                Environment.Exit(2);
            }

            Open(args[0]);
            Console.WriteLine("Update service stand-in listening at " + UpdateServerClientFactory.EndpointAddress.Uri);
            Thread.Sleep(Timeout.Infinite);
        }

        public Message Process(Message request)
        {
            string action = request.Headers.Action;
            string body = request.GetReaderAtBodyContents().LocalName;
            var callback = OperationContext.Current.GetCallbackChannel<IUpdateServerCallback>();

            // The library's callbacks abort its client, so they may only go after the reply. Mono
            // raises no OperationCompleted, so a short delay stands for the reply's send.
            Task.Delay(ReplyDelay).ContinueWith(sent =>
            {
                if (action == ActionPrefix + "BeginGetAvailableUpdates")
                    callback.OnGetAvailableUpdatesCompleted(Check(false));
                else if (action == ActionPrefix + "BeginUpdate")
                    callback.OnUpdateCompleted(Check(true));
            });

            XmlReader empty = XmlReader.Create(new StringReader("<" + body + "Response xmlns=\"" + Namespace + "\"/>"));
            Message reply = Message.CreateMessage(request.Version, action + "Response", empty);
            reply.Headers.RelatesTo = request.Headers.MessageId;
            return reply;
        }

        /// <summary>
        /// Reads the catalogue and returns the updates not installed yet; install records them.
        /// </summary>
        private UpdateStatus Check(bool install)
        {
            var updates = new List<Update>();
            try
            {
                string[] lines = File.ReadAllLines(_cataloguePath);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Trim().Length == 0)
                        continue;
                    string[] fields = lines[i].Split('|');
                    if (fields.Length != 3)
                        return Error(_cataloguePath + " line " + (i + 1) + ": expected name|version|description");
                    updates.Add(new Update { Name = fields[0], Version = fields[1], Description = fields[2] });
                }
            }
            catch (Exception e)
            {
                return Error("Cannot read " + _cataloguePath + ": " + e.Message);
            }

            lock (_installed)
            {
                updates.RemoveAll(u => _installed.Contains(u.Name + " " + u.Version));
                if (install)
                    _installed.UnionWith(updates.Select(u => u.Name + " " + u.Version));
            }
            return new UpdateStatus { ErrorCode = UpdateErrorCode.NoError, Updates = updates.ToArray() };
        }

        private static UpdateStatus Error(string message)
        {
            return new UpdateStatus { ErrorCode = UpdateErrorCode.TransferError, Message = message, Updates = new Update[0] };
        }
    }
}
