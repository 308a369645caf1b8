/*
 * Schedules local reminder notifications through the native plugin at midday or evening, chosen by
 * the current hour. Awake fills an hour-to-slot map for all 24 hours, and Start registers the
 * alert, badge and sound types. RegisterNotification reads that map and schedules two
 * notifications with random text from the language table, while the cancel method removes all
 * pending local notifications.
 */
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace Allanex.Service
{
    public class LocalNotification : MonoBehaviour
    {      
        /// <summary>
        /// Only two slots exist, and RegisterNotification turns them into hour 12 or hour 18.
        /// </summary>
        private enum eNotiRegisterTime
        {
            PM_12 = 0,
            PM_18,
        }

        private Dictionary<int, eNotiRegisterTime> notiRegisterTimeDic = new Dictionary<int, eNotiRegisterTime>();

        void Awake()
        {
            // Hours 0–4 and 15–23 pick 18:00, and hours 5–14 pick 12:00. All 24 keys must be
            // present, because RegisterNotification uses the indexer, which throws on a missing
            // hour.
            this.notiRegisterTimeDic.Add(0, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(1, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(2, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(3, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(4, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(5, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(6, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(7, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(8, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(9, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(10, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(11, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(12, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(13, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(14, eNotiRegisterTime.PM_12);
            this.notiRegisterTimeDic.Add(15, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(16, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(17, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(18, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(19, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(20, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(21, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(22, eNotiRegisterTime.PM_18);
            this.notiRegisterTimeDic.Add(23, eNotiRegisterTime.PM_18);
        }

        void Start()
        {
            NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
        }

        public void TestLocalNotification()
        {
            // Fires one notification with fixed text ten seconds from now.
            setNotification("이거슨 테스트 알림", "알람 테스트를 합니다 어떻게 나오냐아??", 10.0d);
        }

        public void RegisterNotification()
        {
            // The user's push setting gates all scheduling; earlier schedules are left in place,
            // so each call adds two more.
            if (!UserProperty.PushNotice) return;

            var date = System.DateTime.Now;

            // Example: at 14:30 the hour 14 maps to PM_12, so the first fire time is 12:00 the
            // next day, which is 77400 seconds away.
            var registerTimeValue = notiRegisterTimeDic[date.Hour];

            int registerHour = registerTimeValue == eNotiRegisterTime.PM_12 ? 12 : 18;

            var oneDay_after = date.AddDays(+1);
            // The second notification is three days out, not two, at the same hour.
            var twoDay_after = date.AddDays(+3);

            // Only the date is kept from the shifted times; the time of day becomes the chosen
            // hour exactly.
            var regisgterDate01 = new System.DateTime(oneDay_after.Year, oneDay_after.Month, oneDay_after.Day, registerHour, 0, 0);
            var regisgterDate02 = new System.DateTime(twoDay_after.Year, twoDay_after.Month, twoDay_after.Day, registerHour, 0, 0);

            var timespan01 = regisgterDate01 - date;
            double remainTimeTotalSec01 = timespan01.TotalSeconds;

            var timespan02 = regisgterDate02 - date;
            double remainTimeTotalSec02 = timespan02.TotalSeconds;

            this.setNotificationInfo(remainTimeTotalSec01);
            this.setNotificationInfo(remainTimeTotalSec02);
        }

        public void CancelAllRegisterNotifications()
        {
            NPBinding.NotificationService.CancelAllLocalNotification();
        }

        private void setNotificationInfo(double totalSeconds)
        {
            int titleIndex = 900000000;
            int contentIndex = 0;
            // Picks one of two message texts with about even odds; the title index is fixed.
            if (Random.value > 0.5f)
            {
                contentIndex = 110000001;
            }
            else
            {
                contentIndex = 110000002;
            }

            string title = App.Instance.Lang.Word(titleIndex);
            string content = App.Instance.Lang.Word(contentIndex);

            this.setNotification(title, content, totalSeconds);
        }

        private void setNotification(string title, string content, double remainTimeTotalSec)
        {
            CrossPlatformNotification.AndroidSpecificProperties androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
            androidProperties.ContentTitle = title;

            CrossPlatformNotification notificationData = new CrossPlatformNotification();
            notificationData.AlertBody = content;

            // The fire time is rebuilt from a fresh DateTime.Now, so it can fall slightly after
            // the hour computed in RegisterNotification.
            notificationData.FireDate = System.DateTime.Now.AddSeconds(remainTimeTotalSec);
            // Each notification fires once; repeats come only from further RegisterNotification
            // calls.
            notificationData.RepeatInterval = eNotificationRepeatInterval.NONE;

            notificationData.AndroidProperties = androidProperties;

            NPBinding.NotificationService.ScheduleLocalNotification(notificationData);
        }
    }
}
