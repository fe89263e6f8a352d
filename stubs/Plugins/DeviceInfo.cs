// Stands in for Xam.Plugin.DeviceInfo (Plugin.DeviceInfo): describes the machine the stand-in device runs on.
using System;
using System.Runtime.InteropServices;

namespace Plugin.DeviceInfo
{
    public enum Platform { Android }

    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
        string Version { get; }
        Version VersionNumber { get; }
        Platform Platform { get; }
    }

    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new MachineDeviceInfo();
    }

    internal class MachineDeviceInfo : IDeviceInfo
    {
        public string Id => Environment.MachineName;
        /// <summary>
        /// Gives the host operating system's description, where the plugin gives the phone's model
        /// name.
        /// </summary>
        public string Model => RuntimeInformation.OSDescription;
        public string Version => Environment.OSVersion.VersionString;
        public Version VersionNumber => Environment.OSVersion.Version;
        public Platform Platform => Platform.Android;
    }
}
