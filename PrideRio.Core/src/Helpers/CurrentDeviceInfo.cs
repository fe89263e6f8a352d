/*
 * Static helpers read device details from the DeviceInfo plugin's current instance and return each
 * one as a string. VersionNumber and Platform go through ToString because the plugin does not
 * expose them as strings.
 */
using System;
using Plugin.DeviceInfo;

namespace PrideRio.Core.Helpers
{
    public class CurrentDeviceInfo
    {
        public static string Id()
        {
            return CrossDeviceInfo.Current.Id;
        }

        public static string Model()
        {
            return CrossDeviceInfo.Current.Model;
        }

        public static string Version()
        {
            return CrossDeviceInfo.Current.Version;
        }

        public static string VersionNumber()
        {
            return CrossDeviceInfo.Current.VersionNumber.ToString();
        }
        public static string Platform()
        {
            return CrossDeviceInfo.Current.Platform.ToString();
        }
    }
}
