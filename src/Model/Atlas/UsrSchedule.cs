/*
 * Holds a user's schedule record as a ZeroFormatter-serializable document. Ten properties at
 * indexes 5 to 14 are persisted through SetDelayedProperty. timeLeft is left out of serialization
 * and set only through SetProperty. UpdateTimeLeft derives timeLeft from rankStatus and the rank
 * start and end times, and UpdateRepository registers the instance with the UsrSchedule
 * repository.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Atlas
{
    [ZeroFormattableAttribute]
    public class UsrSchedule : UsrDoc
    {
        private string _serverId;
        /// <summary>
        /// Index numbers define the serialized layout. Changing or reusing one of 5 to 14 breaks
        /// reading data written with the old numbers, and none may collide with an index declared
        /// by UsrDoc.
        /// </summary>
        [IndexAttribute(5)] public virtual string serverId { get { return _serverId; }set { this.SetDelayedProperty<string>(ref _serverId, value, "serverId"); } }

        private string[] _planetIds;
        [IndexAttribute(6)] public virtual string[] planetIds { get { return _planetIds; }set { this.SetDelayedProperty<string[]>(ref _planetIds, value, "planetIds"); } }

        private DateTime _cycleStartAt;
        [IndexAttribute(7)] public virtual DateTime cycleStartAt { get { return _cycleStartAt; }set { this.SetDelayedProperty<DateTime>(ref _cycleStartAt, value, "cycleStartAt"); } }

        private DateTime _cycleEndAt;
        [IndexAttribute(8)] public virtual DateTime cycleEndAt { get { return _cycleEndAt; }set { this.SetDelayedProperty<DateTime>(ref _cycleEndAt, value, "cycleEndAt"); } }

        private DateTime _noticeAt;
        [IndexAttribute(9)] public virtual DateTime noticeAt { get { return _noticeAt; }set { this.SetDelayedProperty<DateTime>(ref _noticeAt, value, "noticeAt"); } }

        private EventStatus _rankStatus;
        [IndexAttribute(10)] public virtual EventStatus rankStatus { get { return _rankStatus; }set { this.SetDelayedProperty<EventStatus>(ref _rankStatus, value, "rankStatus"); } }

        private DateTime _rankStartAt;
        [IndexAttribute(11)] public virtual DateTime rankStartAt { get { return _rankStartAt; }set { this.SetDelayedProperty<DateTime>(ref _rankStartAt, value, "rankStartAt"); } }

        private DateTime _rankEndAt;
        [IndexAttribute(12)] public virtual DateTime rankEndAt { get { return _rankEndAt; }set { this.SetDelayedProperty<DateTime>(ref _rankEndAt, value, "rankEndAt"); } }

        private DateTime _buffExpiredAt;
        [IndexAttribute(13)] public virtual DateTime buffExpiredAt { get { return _buffExpiredAt; }set { this.SetDelayedProperty<DateTime>(ref _buffExpiredAt, value, "buffExpiredAt"); } }

        private string _cfgScheduleId;
        [IndexAttribute(14)] public virtual string cfgScheduleId { get { return _cfgScheduleId; }set { this.SetDelayedProperty<string>(ref _cfgScheduleId, value, "cfgScheduleId"); } }

        private string _timeLeft;
        /// <summary>
        /// Display-only: IgnoreFormat keeps it out of the serialized data, so it holds nothing
        /// after deserialization until UpdateTimeLeft runs.
        /// </summary>
        [IgnoreFormatAttribute] public virtual string timeLeft { get { return _timeLeft; }set { this.SetProperty<string>(ref _timeLeft, value, "timeLeft"); } }

        /// <summary>
        /// Recomputes timeLeft from the current clock. It is not refreshed when rankStatus or the
        /// dates change, so callers must call it again to update the text.
        /// </summary>
        public void UpdateTimeLeft()
        {
            switch (rankStatus)
            {
                // Before the rank starts, the countdown targets rankStartAt. For example, with
                // rankStartAt 90 minutes away, TotalMinutes is 90.0 and that number goes to
                // Helpers.FormatTime.
                case EventStatus.Noticed:
                    timeLeft = Helpers.FormatTime(Service.TimeService.TimeRemain(rankStartAt).TotalMinutes);
                    break;
                // While ranking runs, the countdown switches to rankEndAt instead.
                case EventStatus.RankStarted:
                    timeLeft = Helpers.FormatTime(Service.TimeService.TimeRemain(rankEndAt).TotalMinutes);
                    break;
                // Any other status value shows a dash instead of a time.
                default:
                    timeLeft = "-";
                    break;
            }
        }

        /// <summary>
        /// Adds this instance to the UsrSchedule repository if it isn't already there. No base
        /// version is called.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrSchedule>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, UsrSchedule>();
        }
    }
}
