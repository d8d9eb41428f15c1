using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;

namespace SDACommon
{
    /// <summary>
    /// A wrapper around the SDAServer, so that .Net version is transparent.
    /// </summary>
    public class SDAClient
    {
        private static string sdaPath;
        private static Process sdaServer;
        private static ISharpDeveopIDEFactory sdaIDEFactory;
        private static HttpChannel channel; //keep a reference to the channel

        /// <summary>
        /// Set path the SDA executable. 
        /// </summary>
        /// <param name="path">Path to SDA executable.</param>
        public static void SetSDAExePath(string path)
        {
            sdaPath = path;
        }

        /// <summary>
        /// Return the underline sda process id. Return 0 if process is not started.
        /// </summary>
        public static int GetSDAProcessId()
        {
            if (sdaServer != null)
                if (!sdaServer.HasExited)
                    return sdaServer.Id;

            return 0;
        }

        private static void RunSDAServerAndConnect()
        {
            // create a new sda server process and connect to the first port
            sdaServer = new Process();
            sdaServer.StartInfo.FileName = sdaPath;
            sdaServer.Start();
            sdaServer.WaitForInputIdle();

            //if there is any channel, unregisted it first.
            if (channel != null)
                ChannelServices.UnregisterChannel(channel);

            //The IDE's callbacks (the event wrapper's methods) carry only plain values,
            //so the low .TypeFilterLevel (no delegates or object references) serves them.
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

            //Create a new channel (look to client configuration...)
            System.Collections.IDictionary httpProperties =
                new System.Collections.Hashtable();
            httpProperties["port"] = 0;
            httpProperties["bindTo"] = "127.0.0.1";

            channel = new HttpChannel(
                httpProperties,
                clientProvider,
                serverProvider
                );

            ChannelServices.RegisterChannel(channel, false);

            // get ISharpDeveopIDEFactory, which returns a handle to sda host so that we could manage build/debug process by the host.
            sdaIDEFactory = (ISharpDeveopIDEFactory)Activator.GetObject(
                                                            typeof(ISharpDeveopIDEFactory),
                                                            "http://127.0.0.1:21372/SharpDevelop");
        }

        /// <summary>
        /// Return a specific instance of ISharpDevelopIDE.
        /// The SDA object will be brought to front.
        /// </summary>
        /// <returns>An ISharpDevelopIDE object.</returns>
        public static ISharpDeveopIDE GetSharpDevelopIDE()
        {
            //if SDAIDEFactory is null or sda crash, create a new SDA process and get connect to it.
            if (sdaServer == null || sdaServer.HasExited)
                RunSDAServerAndConnect();

            return sdaIDEFactory.GetSDAHost();
        }

    }
}
