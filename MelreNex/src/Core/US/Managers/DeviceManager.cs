using System;
using System.Net.NetworkInformation;
using MvvmCross.Platform;
using PluginSettings = Plugin.Settings.Abstractions.ISettings;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// Facts about this device: whether it is online, its id, and its push notification id. The
    /// ids are kept in the app's settings.
    /// </summary>
    public static class DeviceManager
    {
        private const string KeyDeviceId = "device_id";
        private const string KeyNotificationId = "notification_id";

        private static PluginSettings Settings => Mvx.Resolve<PluginSettings>();

        public static bool IsOnline => NetworkInterface.GetIsNetworkAvailable();

        /// <summary>
        /// Made on first use and kept from then on.
        /// </summary>
        public static string DeviceID
        {
            get
            {
                var deviceId = Settings.GetValueOrDefault<string>(KeyDeviceId);
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString();
                    Settings.AddOrUpdateValue(KeyDeviceId, deviceId);
                }
                return deviceId;
            }
        }

        public static void SaveNotificationID(string notificationId)
        {
            Settings.AddOrUpdateValue(KeyNotificationId, notificationId);
        }

        public static string GetNotificationID()
        {
            return Settings.GetValueOrDefault<string>(KeyNotificationId);
        }
    }
}
