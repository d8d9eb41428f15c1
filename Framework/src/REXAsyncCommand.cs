using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// What a command server tells its clients.
    /// </summary>
    [Serializable]
    public class REXAsyncCommandEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A client of a command server; the server runs it (across processes) when it runs a command.
    /// </summary>
    public abstract class REXAsyncCommandClient : MarshalByRefObject
    {
        public abstract void Run(REXAsyncCommandEventArgs eventArgs);

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// A command server: RunCmd runs each client added.
    /// </summary>
    public class REXAsyncCommand : MarshalByRefObject
    {
        private readonly List<REXAsyncCommandClient> clients = new List<REXAsyncCommandClient>();

        public void AddClient(REXAsyncCommandClient Client)
        {
            lock (clients)
                clients.Add(Client);
        }

        public void RemoveClient(REXAsyncCommandClient Client)
        {
            lock (clients)
                clients.Remove(Client);
        }

        public void RunCmd()
        {
            REXAsyncCommandClient[] running;
            lock (clients)
                running = clients.ToArray();
            foreach (REXAsyncCommandClient client in running)
                client.Run(new REXAsyncCommandEventArgs());
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// The client side of the detailing host's command server, reached over TCP on this machine.
    /// </summary>
    public static class REXAsyncCommandClientServer
    {
        public const int Port = 9191;
        public const string ASDObjectName = "REXAsyncCommandASD";

        /// <summary>
        /// Registers a channel on a free port, over which the server calls the clients back.
        /// </summary>
        public static IChannel RegisterClient()
        {
            TcpChannel channel = new TcpChannel(0);
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        /// <summary>
        /// The detailing host's command server (a proxy; calls fail when the host does not serve it).
        /// </summary>
        public static REXAsyncCommand ServerASDObject()
        {
            return (REXAsyncCommand)Activator.GetObject(typeof(REXAsyncCommand), "tcp://localhost:" + Port + "/" + ASDObjectName);
        }

        public static void UnregisterChannel(IChannel Channel)
        {
            ChannelServices.UnregisterChannel(Channel);
        }
    }
}
