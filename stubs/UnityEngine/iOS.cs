// Stands in for UnityEngine.iOS: Device.generation (the model named by the environment variable GAME_DEVICE_GENERATION, a DeviceGeneration name; default iPhoneUnknown), DeviceGeneration, and the notification registration (nothing is shown).
using System;

namespace UnityEngine.iOS
{
    /// <summary>Unity's values (the game compares them with &lt;=, so the order matters).</summary>
    public enum DeviceGeneration
    {
        iPhone3GS = 3,
        iPhone4 = 8,
        iPad2Gen = 10,
        iPhone4S = 11,
        iPad3Gen = 12,
        iPodTouch5Gen = 14,
        iPadMini1Gen = 15,
        iPhoneUnknown = 10001,
    }

    public static class Device
    {
        /// <summary>The model named by GAME_DEVICE_GENERATION (e.g. iPhone4), read at each access; by default iPhoneUnknown, not one of the old models the game treats as low-end (Unity's answer for an iPhone it does not know).</summary>
        public static DeviceGeneration generation
        {
            get
            {
                DeviceGeneration named;
                if (Enum.TryParse(Environment.GetEnvironmentVariable("GAME_DEVICE_GENERATION"), out named)) return named;
                return DeviceGeneration.iPhoneUnknown;
            }
        }
    }

    [System.Flags]
    public enum NotificationType { Badge = 1, Sound = 2, Alert = 4 }

    /// <summary>No device shows anything: nothing is registered.</summary>
    public static class NotificationServices
    {
        public static void RegisterForNotifications(NotificationType notificationTypes) { }
    }
}
