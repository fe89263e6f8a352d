// Stands in for Xam.Plugin.Connectivity (Plugin.Connectivity): the stand-in device is always connected,
// so ConnectivityChanged is never raised.
using System;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public interface IConnectivity
    {
        bool IsConnected { get; }
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new AlwaysConnected();
    }

    internal class AlwaysConnected : IConnectivity
    {
        public bool IsConnected => true;
        /// <summary>
        /// Subscribing stores nothing, so handlers are neither kept nor called.
        /// </summary>
        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
    }
}
