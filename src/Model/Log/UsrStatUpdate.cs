/*
 * Saved log entry of one change to a named stat for an account. It stores the player's name, an
 * activity label, and the stat value before, after and the change as longs, all through
 * SetDelayedProperty. UpdateRepository registers the entry via RepositoryDao.AddIfNotExist.
 */
using UnityEngine;
using ZeroFormatter;

namespace Model.Log
{
    [ZeroFormattable]
    public class UsrStatUpdate : UsrDoc
    {
        #region [Save Game] Properties
        private string  _usrGameAccountId;
        [Index(5)] public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { this.SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }

        private string  _name;
        [Index(6)] public virtual string name
        {
            get { return _name; }
            set { this.SetDelayedProperty(ref _name, value, "name"); }
        }

        /// <summary>
        /// The stat is named by a free string, not by VarType, so any name is accepted.
        /// </summary>
        private string  _stat;
        [Index(7)] public virtual string stat
        {
            get { return _stat; }
            set { this.SetDelayedProperty(ref _stat, value, "stat"); }
        }

        private string  _activity;
        [Index(8)] public virtual string activity
        {
            get { return _activity; }
            set { this.SetDelayedProperty(ref _activity, value, "activity"); }
        }

        /// <summary>
        /// These are longs rather than ints, so values beyond int range are kept. The three are set
        /// separately, and their sum is not checked.
        /// </summary>
        private long    _statAdded;
        [Index(9)] public virtual long statAdded
        {
            get { return _statAdded; }
            set { this.SetDelayedProperty(ref _statAdded, value, "statAdded"); }
        }

        private long    _statOri;
        [Index(10)] public virtual long statOri
        {
            get { return _statOri; }
            set { this.SetDelayedProperty(ref _statOri, value, "statOri"); }
        }

        private long    _statNew;
        [Index(11)] public virtual long statNew
        {
            get { return _statNew; }
            set { this.SetDelayedProperty(ref _statNew, value, "statNew"); }
        }
        #endregion

        public override void UpdateRepository()
        {
            RepositoryDao<UsrStatUpdate>.AddIfNotExist(this);
        }
    }
}
