/*
 * Saved login account. It holds a display name and three external identity providers, each with an
 * id, name and icon field. It also holds a device id, password salt and hash strings, the id of
 * the linked game account and two lists of push tokens. IsBinded reports whether any external id
 * is set, and UpdateRepository registers the account via RepositoryDao.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Selreza
{
    [ZeroFormattable]
    public class UsrAccount : UsrDoc
    {
        #region [Save Game] Properties
        private string _name;
        [Index(5)] public virtual string name
        {
            get { return _name; }
            set { this.SetDelayedProperty(ref _name, value, "name"); }
        }

        private string _facebookId;
        /// <summary>
        /// The three id fields are the only ones IsBinded reads. The matching name and icon fields
        /// have no effect on it.
        /// </summary>
        [Index(6)] public virtual string facebookId
        {
            get { return _facebookId; }
            set { this.SetDelayedProperty(ref _facebookId, value,"facebookId"); }
        }

        private string _googleId;
        [Index(7)] public virtual string googleId
        {
            get { return _googleId; }
            set { this.SetDelayedProperty(ref _googleId, value,"googleId"); }
        }

        private string _gameCentreId;
        [Index(8)] public virtual string gameCentreId
        {
            get { return _gameCentreId; }
            set { this.SetDelayedProperty(ref _gameCentreId, value,"gameCentreId"); }
        }

        private string _facebookName;
        [Index(9)] public virtual string facebookName
        {
            get { return _facebookName; }
            set { this.SetDelayedProperty(ref _facebookName, value,"facebookName"); }
        }

        private string _googleName;
        [Index(10)] public virtual string googleName
        {
            get { return _googleName; }
            set { this.SetDelayedProperty(ref _googleName, value,"googleName"); }
        }

        private string _gameCentreName;
        [Index(11)] public virtual string gameCentreName
        {
            get { return _gameCentreName; }
            set { this.SetDelayedProperty(ref _gameCentreName, value,"gameCentreName"); }
        }

        private string _facebookIcon;
        [Index(12)] public virtual string facebookIcon
        {
            get { return _facebookIcon; }
            set { this.SetDelayedProperty(ref _facebookIcon, value,"facebookIcon"); }
        }

        private string _googleIcon;
        [Index(13)] public virtual string googleIcon
        {
            get { return _googleIcon; }
            set { this.SetDelayedProperty(ref _googleIcon, value,"googleIcon"); }
        }

        private string _gameCentreIcon;
        [Index(14)] public virtual string gameCentreIcon
        {
            get { return _gameCentreIcon; }
            set { this.SetDelayedProperty(ref _gameCentreIcon, value,"gameCentreIcon"); }
        }

        private string _udId;
        [Index(15)] public virtual string udId
        {
            get { return _udId; }
            set { this.SetDelayedProperty(ref _udId, value, "udId"); }
        }

        /// <summary>
        /// Salt and hash are both kept as plain strings. No hashing or checking happens in this
        /// class.
        /// </summary>
        private string _passwordsalt;
        [Index(16)] public virtual string passwordsalt
        {
            get { return _passwordsalt; }
            set { this.SetDelayedProperty(ref _passwordsalt, value, "passwordsalt"); }
        }

        private string _passwordhash;
        [Index(17)] public virtual string passwordhash
        {
            get { return _passwordhash; }
            set { this.SetDelayedProperty(ref _passwordhash, value, "passwordhash"); }
        }

        /// <summary>
        /// The log records UsrPvp, UsrScore and UsrStatUpdate carry a field of the same name.
        /// </summary>
        private string _usrGameAccountId;
        [Index(18)] public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { this.SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }

        /// <summary>
        /// No initializer is given, so the list may be null until it is assigned. A caller must
        /// create it before adding tokens.
        /// </summary>
        private List<string> _googlePushList;
        [Index(19)] public virtual List<string> googlePushList
        {
            get { return _googlePushList; }
            set { this.SetDelayedProperty(ref _googlePushList, value, "googlePushList"); }
        }

        private List<string> _applePushList;
        [Index(20)] public virtual List<string> applePushList
        {
            get { return _applePushList; }
            set { this.SetDelayedProperty(ref _applePushList, value, "applePushList"); }
        }
        #endregion

        /// <summary>
        /// A null or empty ID counts as unlinked.
        /// </summary>
        public bool IsBinded()
        {
            // Returns true if at least one id is non-empty. For example, an empty first id with a
            // second id of "g1" gives true, and all three null or empty gives false.
            return !string.IsNullOrEmpty(facebookId)
                || !string.IsNullOrEmpty(googleId)
                || !string.IsNullOrEmpty(gameCentreId);
        }

        public override void UpdateRepository()
        {
            RepositoryDao<UsrAccount>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            Dictionary<string, UsrAccount> _1 = new Dictionary<string, UsrAccount>();
        }
    }
}
