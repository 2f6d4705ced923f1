// Stands in for UnityEngine.iOS: Device.generation (no known iPhone model), DeviceGeneration, and local notifications (kept, never shown).
namespace UnityEngine.iOS
{
    /// <summary>Unity's values (the game compares them with &lt;=, so the order matters).</summary>
    public enum DeviceGeneration
    {
        Unknown = 0,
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
        /// <summary>Not one of the old models the game treats as low-end (Unity's answer for an iPhone it does not know).</summary>
        public static DeviceGeneration generation { get { return DeviceGeneration.iPhoneUnknown; } }
    }

    [System.Flags]
    public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

    public sealed class LocalNotification
    {
        public System.DateTime fireDate { get; set; }
        public string alertBody { get; set; }
    }

    /// <summary>No device shows anything: the types asked for and the notifications scheduled are kept.</summary>
    public static class NotificationServices
    {
        static readonly System.Collections.Generic.List<LocalNotification> s_Scheduled = new System.Collections.Generic.List<LocalNotification>();

        public static NotificationType enabledNotificationTypes { get; private set; }

        public static LocalNotification[] scheduledLocalNotifications { get { return s_Scheduled.ToArray(); } }

        public static void RegisterForNotifications(NotificationType notificationTypes)
        {
            enabledNotificationTypes = notificationTypes;
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            if (notification != null) s_Scheduled.Add(notification);
        }

        public static void CancelAllLocalNotifications()
        {
            s_Scheduled.Clear();
        }
    }
}
