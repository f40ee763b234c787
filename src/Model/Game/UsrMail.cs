/*
 * Holds one mail record as a serializable document: sender and recipient account ids, subject and
 * body, type and status, send and expiry times, a sender info object, three parameter fields, a
 * reward bundle id and a string-to-int map. Each Index-marked property reads its backing field and
 * writes through SetDelayedProperty with its own name. UpdateRepository passes the mail and then
 * its nested sender info to their repositories.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game
{
    /// <summary>
    /// ZeroFormatter serializes this class through its Index-marked properties, which it requires
    /// to be virtual; here the indices run from 5 to 18, one per backing field.
    /// </summary>
    [ZeroFormattable]
    public class UsrMail : UsrDoc
    {
        private string _senderGameAccountId;
        private string _recipientGameAccountId;
        private string _subject;
        private string _body;
        private MailType _mailType;
        private MailStatus _mailStatus;
        private DateTime _sendTime;
        private DateTime _expiredTime;
        private Multiplayer.UsrInfo _senderInfo;
        private string _stringParam;
        private string _integerParam;
        private DateTime _timeParam;
        private string _cfgRewardBundleId;
        private Dictionary<string, int> _thingStack;

        public UsrMail()
        {
        }

        /// <summary>
        /// The Index value is the property's slot in the serialized data, so renumbering or reusing
        /// one makes previously stored mail deserialize into the wrong property.
        /// </summary>
        [Index(5)]
        public virtual string senderGameAccountId
        {
            get => _senderGameAccountId;
            // Every setter passes SetDelayedProperty the field by reference together with the
            // property's name as a string literal, so renaming a property also means renaming its
            // literal if the reported name is to keep matching.
            set => SetDelayedProperty(ref _senderGameAccountId, value, "senderGameAccountId");
        }

        [Index(6)]
        public virtual string recipientGameAccountId
        {
            get => _recipientGameAccountId;
            set => SetDelayedProperty(ref _recipientGameAccountId, value, "recipientGameAccountId");
        }

        [Index(7)]
        public virtual string subject
        {
            get => _subject;
            set => SetDelayedProperty(ref _subject, value, "subject");
        }

        [Index(8)]
        public virtual string body
        {
            get => _body;
            set => SetDelayedProperty(ref _body, value, "body");
        }

        [Index(9)]
        public virtual MailType mailType
        {
            get => _mailType;
            set => SetDelayedProperty(ref _mailType, value, "mailType");
        }

        [Index(10)]
        public virtual MailStatus mailStatus
        {
            get => _mailStatus;
            set => SetDelayedProperty(ref _mailStatus, value, "mailStatus");
        }

        [Index(11)]
        public virtual DateTime sendTime
        {
            get => _sendTime;
            set => SetDelayedProperty(ref _sendTime, value, "sendTime");
        }

        [Index(12)]
        public virtual DateTime expiredTime
        {
            get => _expiredTime;
            set => SetDelayedProperty(ref _expiredTime, value, "expiredTime");
        }

        [Index(13)]
        public virtual Multiplayer.UsrInfo senderInfo
        {
            get => _senderInfo;
            set => SetDelayedProperty(ref _senderInfo, value, "senderInfo");
        }

        [Index(14)]
        public virtual string stringParam
        {
            get => _stringParam;
            set => SetDelayedProperty(ref _stringParam, value, "stringParam");
        }

        [Index(15)]
        public virtual string integerParam
        {
            get => _integerParam;
            set => SetDelayedProperty(ref _integerParam, value, "integerParam");
        }

        [Index(16)]
        public virtual DateTime timeParam
        {
            get => _timeParam;
            set => SetDelayedProperty(ref _timeParam, value, "timeParam");
        }

        [Index(17)]
        public virtual string cfgRewardBundleId
        {
            get => _cfgRewardBundleId;
            set => SetDelayedProperty(ref _cfgRewardBundleId, value, "cfgRewardBundleId");
        }

        /// <summary>
        /// The whole dictionary is assigned through the setter, so adding or changing entries in
        /// the existing dictionary does not go through SetDelayedProperty.
        /// </summary>
        [Index(18)]
        public virtual Dictionary<string, int> thingStack
        {
            get => _thingStack;
            set => SetDelayedProperty(ref _thingStack, value, "thingStack");
        }

        /// <summary>
        /// Hands this mail to RepositoryDao AddIfNotExist, then calls UpdateRepository on the
        /// sender info; senderInfo must be non-null here, or the second call throws a
        /// NullReferenceException.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrMail>.AddIfNotExist(this);
            senderInfo.UpdateRepository();
        }
        
        private void _unusedMethod()
        {
            var tempdict = new Dictionary<string, UsrMail>();
            
            RepositoryDao<UsrMail>.MergeNonCbDictionary(default(Dictionary<string, int>), null);
            RepositoryDao<UsrMail>.MergeDictionary(default(Dictionary<string, int>), default(Dictionary<string, int>));
            RepositoryDao<UsrMail>.DeleteDictionary(new Dictionary<string, int>(), null, false);
        }
    }
}
