/*
 * Serializable weapon record built on UsrThing. It declares its own dataId, ver, usrGameAccountId,
 * cfgSkillId, icon and star in slots 11 to 16. Its repoId prefers dataId over the inherited id,
 * and UpdateRepository passes the instance to the UsrWeapon-typed RepositoryDao.
 */
using System;
using ZeroFormatter;

namespace Model.Item
{
    /// <summary>
    /// User Weapon Document
    /// </summary>
    [ZeroFormattable]
    public class UsrWeapon : UsrThing
    {
        #region dataId, _dataId

        private string _dataId;

        /// <summary>
        /// Slots here are written as 11 + n, with n running from 0 to 5, so a new stored property
        /// takes 11 + 6. Renumbering would misread earlier serialized data.
        /// </summary>
        [Index(11 + 0)]
        public virtual string dataId { get { return _dataId; } set { this.SetDelayedProperty(ref _dataId, value); } }

        #endregion

        #region ver, _ver

        private int _ver;

        [Index(11 + 1)]
        public virtual int ver { get { return _ver; } set { this.SetDelayedProperty(ref _ver, value); } }

        #endregion

        #region usrGameAccountId, _usrGameAccountId

        private string _usrGameAccountId;

        [Index(11 + 2)]
        public virtual string usrGameAccountId { get { return _usrGameAccountId; } set { this.SetDelayedProperty(ref _usrGameAccountId, value); } }

        #endregion

        #region cfgSkillId, _cfgSkillId

        private string _cfgSkillId;

        [Index(11 + 3)]
        public virtual string cfgSkillId { get { return _cfgSkillId; } set { this.SetDelayedProperty(ref _cfgSkillId, value); } }

        #endregion

        #region icon, _icon

        private string _icon;

        [Index(11 + 4)]
        public virtual string icon { get { return _icon; } set { this.SetDelayedProperty(ref _icon, value); } }

        #endregion

        #region star, _star

        private int _star;

        [Index(11 + 5)]
        public virtual int star { get { return _star; } set { this.SetDelayedProperty(ref _star, value); } }

        #endregion

        public UsrWeapon() { }

        /// <summary>
        /// Falls back to the inherited id when dataId is null or empty. For example, dataId null
        /// with id "w1" gives "w1", and any other dataId is returned as it is.
        /// </summary>
        [IgnoreFormat]
        public override string repoId { get { return (dataId == null || dataId == string.Empty) ? id : dataId; } }

        public override void UpdateRepository()
        {
            // Passes itself to AddIfNotExist on the UsrWeapon-typed RepositoryDao.
            RepositoryDao<UsrWeapon>.AddIfNotExist(this);
        }
    }
}
