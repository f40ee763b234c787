/*
 * Saved log entry of one score change for an account. It stores the player's name, current planet,
 * a free-text activity label and the score before, after and the change, all through
 * SetDelayedProperty. UpdateRepository registers the entry via RepositoryDao.AddIfNotExist.
 */
using ZeroFormatter;

namespace Model.Log
{
    [ZeroFormattable]
    public class UsrScore : UsrDoc
    {
        #region [Save Game] Properties
        private string      _usrGameAccountId;
        [Index(5)] public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { this.SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }

        private string      _name;
        [Index(6)] public virtual string name
        {
            get { return _name; }
            set { this.SetDelayedProperty(ref _name, value, "name"); }
        }

        private string      _currentPlanetId;
        [Index(7)] public virtual string currentPlanetId
        {
            get { return _currentPlanetId; }
            set { this.SetDelayedProperty(ref _currentPlanetId, value, "currentPlanetId"); }
        }

        /// <summary>
        /// A plain string, so any label is accepted and nothing checks it against a fixed set.
        /// </summary>
        private string      _activity;
        [Index(8)] public virtual string activity
        {
            get { return _activity; }
            set { this.SetDelayedProperty(ref _activity, value, "activity"); }
        }

        /// <summary>
        /// Set independently of scoreOri and scoreNew. Nothing here checks that they add up.
        /// </summary>
        private int         _scoreAdded;
        [Index(9)] public virtual int scoreAdded
        {
            get { return _scoreAdded; }
            set { this.SetDelayedProperty(ref _scoreAdded, value, "scoreAdded"); }
        }

        private int         _scoreOri;
        [Index(10)] public virtual int scoreOri
        {
            get { return _scoreOri; }
            set { this.SetDelayedProperty(ref _scoreOri, value, "scoreOri"); }
        }

        private int         _scoreNew;
        [Index(11)] public virtual int scoreNew
        {
            get { return _scoreNew; }
            set { this.SetDelayedProperty(ref _scoreNew, value, "scoreNew"); }
        }
        #endregion

        public override void UpdateRepository()
        {
            RepositoryDao<UsrScore>.AddIfNotExist(this);
        }
    }
}
