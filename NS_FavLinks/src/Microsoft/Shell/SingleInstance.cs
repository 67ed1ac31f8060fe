using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Microsoft.Shell
{
    /// <summary>
    /// The application that a later launch hands its command line to.
    /// </summary>
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }

    /// <summary>
    /// Window message numbers, as NativeMethods.MessageHandler receives them.
    /// </summary>
    internal enum WM
    {
    }

    /// <summary>
    /// Keeps one running instance per user. The first process holds a named mutex and serves an
    /// IPC channel; a later one hands its command line over that channel and stops.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private const string ServiceName = "SingleInstanceService";
        private static Mutex singleInstanceMutex;
        private static IpcServerChannel channel;

        /// <summary>
        /// True in the first process; in a later one, passes its arguments to the first and
        /// returns false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            string channelName = uniqueName + Environment.UserName;
            bool firstInstance;
            singleInstanceMutex = new Mutex(true, channelName, out firstInstance);

            if (firstInstance)
            {
                channel = new IpcServerChannel(channelName);
                ChannelServices.RegisterChannel(channel, true);
                RemotingServices.Marshal(new IPCRemoteService(), ServiceName);
            }
            else
            {
                IList<string> args = NativeMethods.CommandLineToArgvW(Environment.CommandLine);
                IpcClientChannel client = new IpcClientChannel();
                ChannelServices.RegisterChannel(client, true);
                IPCRemoteService firstInstanceService = (IPCRemoteService)RemotingServices.Connect(typeof(IPCRemoteService), "ipc://" + channelName + "/" + ServiceName);
                firstInstanceService.InvokeFirstInstance(args);
            }

            return firstInstance;
        }

        /// <summary>
        /// Releases the mutex and the channel the first process holds.
        /// </summary>
        public static void Cleanup()
        {
            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }

            if (channel != null)
            {
                ChannelServices.UnregisterChannel(channel);
                channel = null;
            }
        }
    }

    /// <summary>
    /// Served by the first process; runs the handover on its UI thread.
    /// </summary>
    internal class IPCRemoteService : MarshalByRefObject
    {
        public void InvokeFirstInstance(IList<string> args)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Func<IList<string>, bool>(((ISingleInstanceApp)Application.Current).SignalExternalCommandLineArgs), args);
            }
        }

        /// <summary>
        /// Lives as long as the first process, not for the default lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
