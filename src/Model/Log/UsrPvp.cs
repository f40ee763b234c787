/*
 * Saved record of one battle result for an account. It keeps the player's name and current planet,
 * which side the player was on, whether they won, the fleet type, both power values, the
 * opponent's id and the score before, after and the change. Every field goes through
 * SetDelayedProperty, and UpdateRepository registers the record via RepositoryDao.AddIfNotExist.
 */
using ZeroFormatter;

namespace Model.Log
{
    [ZeroFormattable]
    public class UsrPvp : UsrDoc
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
        /// Read together with win: win says whether this account's side won, whichever side it was
        /// on.
        /// </summary>
        private bool        _isAttacker;
        [Index(8)] public virtual bool isAttacker
        {
            get { return _isAttacker; }
            set { this.SetDelayedProperty(ref _isAttacker, value, "isAttacker"); }
        }

        private bool        _win;
        [Index(9)] public virtual bool win
        {
            get { return _win; }
            set { this.SetDelayedProperty(ref _win, value, "win"); }
        }

        private FleetType   _fleetType;
        [Index(10)] public virtual FleetType fleetType
        {
            get { return _fleetType; }
            set { this.SetDelayedProperty(ref _fleetType, value, "fleetType"); }
        }

        /// <summary>
        /// Kept as a pair with opponentPower so both sides' strength is stored with the result.
        /// </summary>
        private int         _stagePower;
        [Index(11)] public virtual int stagePower
        {
            get { return _stagePower; }
            set { this.SetDelayedProperty(ref _stagePower, value, "stagePower"); }
        }

        private int         _opponentPower;
        [Index(12)] public virtual int opponentPower
        {
            get { return _opponentPower; }
            set { this.SetDelayedProperty(ref _opponentPower, value, "opponentPower"); }
        }

        /// <summary>
        /// The three score fields are set independently. Nothing here enforces scoreNew = scoreOri
        /// + scoreAdded; the caller must keep them consistent.
        /// </summary>
        private int         _scoreAdded;
        [Index(13)] public virtual int scoreAdded
        {
            get { return _scoreAdded; }
            set { this.SetDelayedProperty(ref _scoreAdded, value, "scoreAdded"); }
        }

        private int         _scoreOri;
        [Index(14)] public virtual int scoreOri
        {
            get { return _scoreOri; }
            set { this.SetDelayedProperty(ref _scoreOri, value, "scoreOri"); }
        }

        private int         _scoreNew;
        [Index(15)] public virtual int scoreNew
        {
            get { return _scoreNew; }
            set { this.SetDelayedProperty(ref _scoreNew, value, "scoreNew");  }
        }

        private string      _opponentId;
        [Index(16)] public virtual string opponentId
        {
            get { return _opponentId; }
            set { this.SetDelayedProperty(ref _opponentId, value, "opponentId"); }
        }
        #endregion

        public override void UpdateRepository()
        {
            RepositoryDao<UsrPvp>.AddIfNotExist(this);
        }
    }
}
