// Stands in for UTNotifications (Manager and the JSONNode its JSON helper reads): local notifications are kept as scheduled, with no device to show them.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace UTNotifications
{
    /// <summary>Schedules and cancels local notifications; what is scheduled is kept in Scheduled.</summary>
    public class Manager
    {
        public delegate void OnSendRegistrationIdHandler(string providerName, string registrationId);

        /// <summary>A notification waiting for its time.</summary>
        public class ScheduledNotification
        {
            public int id;
            public string title;
            public string text;
            public DateTime triggerAt;
            public IDictionary<string, string> userData;
            public string notificationProfile;
            public int badgeNumber;
        }

        static readonly Manager instance = new Manager();

        readonly Dictionary<int, ScheduledNotification> scheduled = new Dictionary<int, ScheduledNotification>();

        public static Manager Instance { get { return instance; } }

        /// <summary>Raised when a push registration id arrives; never here, as there is no push service.</summary>
        public event OnSendRegistrationIdHandler OnSendRegistrationId;

        /// <summary>The notifications now scheduled, by id.</summary>
        public IDictionary<int, ScheduledNotification> Scheduled { get { return scheduled; } }

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            return true;
        }

        /// <summary>Keeps the notification to show triggerInSeconds from now; one with the same id is replaced.</summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1)
        {
            scheduled[id] = new ScheduledNotification
            {
                id = id,
                title = title,
                text = text,
                triggerAt = DateTime.Now.AddSeconds(triggerInSeconds),
                userData = userData,
                notificationProfile = notificationProfile,
                badgeNumber = badgeNumber,
            };
            Debug.Log(string.Format("UTNotifications: #{0} \"{1}\" in {2}s", id, title, triggerInSeconds));
        }

        public void CancelNotification(int id)
        {
            scheduled.Remove(id);
        }
    }

    /// <summary>A parsed JSON value.</summary>
    public class JSONNode
    {
        readonly JToken token;

        JSONNode(JToken token)
        {
            this.token = token;
        }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JToken.Parse(aJSON));
        }

        public override string ToString()
        {
            return token.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
