// Stand-in for VoxelBusters NotificationService and CrossPlatformNotification: local notifications kept in a list, never shown.
using System;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
    [Flags]
    public enum NotificationType
    {
        Alert = 1,
        Badge = 2,
        Sound = 4,
    }

    public enum eNotificationRepeatInterval
    {
        NONE,
    }

    public class CrossPlatformNotification
    {
        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }

        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
        }
    }

    public class NotificationService
    {
        private readonly Dictionary<string, CrossPlatformNotification> scheduled = new Dictionary<string, CrossPlatformNotification>();
        private NotificationType registeredTypes;
        private int lastId;

        public void RegisterNotificationTypes(NotificationType _notificationTypes)
        {
            // The types are only stored here, while the plugin's call on a device asks the user
            // for permission to show these kinds of notification.
            registeredTypes = _notificationTypes;
        }

        // Returns the id the notification is kept under.
        public string ScheduleLocalNotification(CrossPlatformNotification _notification)
        {
            string id = (++lastId).ToString();
            scheduled.Add(id, _notification);
            return id;
        }

        public void CancelAllLocalNotification()
        {
            scheduled.Clear();
        }
    }
}
