/*
 * Holds one chat entry as a UsrDoc: the sender's account id, player id, name, icon and level, a
 * command with a target id, the message text, a timestamp, a channel number and an alliance tag.
 * Every setter hands its backing field by reference, the new value and the property's own name to
 * SetDelayedProperty. UpdateRepository adds the entry to the UsrChat repository through
 * AddIfNotExist.
 */
using Gamelogic.Grids2;
using ZeroFormatter;

namespace Model.Multiplayer
{
    public class UsrChat : UsrDoc                               // gameAccountId
    {
        private string _senderGameAccountId;
        private string _senderPlayerId;
        private string _senderName;
        private string _senderIcon;
        private int _senderLevel;

        private string _command;
        private string _targetId;
        private string _message;

        private long _timestamp;

        private int _channel;
        private string _allianceTag;

        /// <summary>
        /// Each setter passes the property's name as a string literal, so renaming a property means
        /// changing that string to match.
        /// </summary>
        public virtual string senderGameAccountId
        {
            get { return _senderGameAccountId; }
            set { this.SetDelayedProperty(ref _senderGameAccountId, value, "senderGameAccountId"); }
        }
        public virtual string senderPlayerId
        {
            get { return _senderPlayerId; }
            set { this.SetDelayedProperty(ref _senderPlayerId, value, "senderPlayerId"); }
        }
        public virtual string senderName
        {
            get { return _senderName; }
            set { this.SetDelayedProperty(ref _senderName, value, "senderName"); }
        }
        public virtual string senderIcon
        {
            get { return _senderIcon; }
            set { this.SetDelayedProperty(ref _senderIcon, value, "senderIcon"); }
        }
        public virtual int senderLevel
        {
            get { return _senderLevel; }
            set { this.SetDelayedProperty(ref _senderLevel, value, "senderLevel"); }
        }
        public virtual string command
        {
            get { return _command; }
            set { this.SetDelayedProperty(ref _command, value, "command"); }
        }
        public virtual string targetId
        {
            get { return _targetId; }
            set { this.SetDelayedProperty(ref _targetId, value, "targetId"); }
        }
        public virtual string message
        {
            get { return _message; }
            set { this.SetDelayedProperty(ref _message, value, "message"); }
        }
        public virtual long timestamp
        {
            get { return _timestamp; }
            set { this.SetDelayedProperty(ref _timestamp, value, "timestamp"); }
        }
        public virtual int channel
        {
            get { return _channel; }
            set { this.SetDelayedProperty(ref _channel, value, "channel"); }
        }
        public virtual string allianceTag
        {
            get { return _allianceTag; }
            set { this.SetDelayedProperty(ref _allianceTag, value, "allianceTag"); }
        }

        /// <summary>
        /// Registers only this entry with RepositoryDao&lt;UsrChat&gt;; a chat holds no nested
        /// documents, so nothing cascades, unlike UsrDetails, which also updates its ship.
        /// </summary>
        public override void UpdateRepository()
        {

            RepositoryDao<UsrChat>.AddIfNotExist(this);
        }
    }
}
