/*
 * A stage record serialized with ZeroFormatter, with each stored property in a numbered Index
 * slot. minutesToFinish, progress and timeToFinish are marked IgnoreFormat, and Update recomputes
 * them from the estimated server time plus the started, startTime and finishTime slots. Stored
 * setters go through SetDelayedProperty, while progress and timeToFinish use SetProperty.
 * UpdateRepository hands the instance to the UsrStage-typed RepositoryDao.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using Model;
using Model.Atlas;

namespace Model.Battle
{
    /// <summary>
    /// User Stage Document
    /// </summary>
    [ZeroFormattable]
    public class UsrStage : UsrDoc
    {
        #region stageType, _stageType

        private FleetType _stageType;

        /// <summary>
        /// Index values fix each property's position in ZeroFormatter's binary layout. This class
        /// uses 5 through 37 consecutively, so a new stored property takes 38. Renumbering or
        /// reusing a slot would make earlier serialized data load into the wrong members.
        /// </summary>
        [Index(0 + 5)]
        public virtual FleetType stageType { get { return _stageType; } set { this.SetDelayedProperty(ref _stageType, value); } }

        #endregion

        #region usrGameAccountId, _usrGameAccountId

        private string _usrGameAccountId;

        [Index(0 + 6)]
        public virtual string usrGameAccountId { get { return _usrGameAccountId; } set { this.SetDelayedProperty(ref _usrGameAccountId, value); } }

        #endregion

        #region playerName, _playerName

        private string _playerName;

        [Index(0 + 7)]
        public virtual string playerName { get { return _playerName; } set { this.SetDelayedProperty(ref _playerName, value); } }

        #endregion

        #region playerDesc, _playerDesc

        private string _playerDesc;

        [Index(0 + 8)]
        public virtual string playerDesc { get { return _playerDesc; } set { this.SetDelayedProperty(ref _playerDesc, value); } }

        #endregion

        #region planet, _planet

        private string _planet;

        [Index(0 + 9)]
        public virtual string planet { get { return _planet; } set { this.SetDelayedProperty(ref _planet, value); } }

        #endregion

        #region might, _might

        private int _might;

        [Index(0 + 10)]
        public virtual int might { get { return _might; } set { this.SetDelayedProperty(ref _might, value); } }

        #endregion

        #region power, _power

        private int _power;

        [Index(0 + 11)]
        public virtual int power { get { return _power; } set { this.SetDelayedProperty(ref _power, value); } }

        #endregion

        #region cfgShipList, _cfgShipList

        /// <summary>
        /// The setter stores the array reference itself, so changing an element in place never
        /// reaches SetDelayedProperty. The same holds for every array, list and dictionary property
        /// in this class.
        /// </summary>
        private string[] _cfgShipList;

        [Index(0 + 12)]
        public virtual string[] cfgShipList { get { return _cfgShipList; } set { this.SetDelayedProperty(ref _cfgShipList, value); } }

        #endregion

        #region usrShipList, _usrShipList

        private string[] _usrShipList;

        [Index(0 + 13)]
        public virtual string[] usrShipList { get { return _usrShipList; } set { this.SetDelayedProperty(ref _usrShipList, value); } }

        #endregion

        #region usrShipPos, _usrShipPos

        private List<Vector3MF> _usrShipPos;

        [Index(0 + 14)]
        public virtual List<Vector3MF> usrShipPos { get { return _usrShipPos; } set { this.SetDelayedProperty(ref _usrShipPos, value); } }

        #endregion

        #region troopCount, _troopCount

        private int[] _troopCount;

        [Index(0 + 15)]
        public virtual int[] troopCount { get { return _troopCount; } set { this.SetDelayedProperty(ref _troopCount, value); } }

        #endregion

        #region stack, _stack

        private int[] _stack;

        [Index(0 + 16)]
        public virtual int[] stack { get { return _stack; } set { this.SetDelayedProperty(ref _stack, value); } }

        #endregion

        #region rewardBundleId, _rewardBundleId

        private string _rewardBundleId;

        [Index(0 + 17)]
        public virtual string rewardBundleId { get { return _rewardBundleId; } set { this.SetDelayedProperty(ref _rewardBundleId, value); } }

        #endregion

        #region started, _started

        private bool _started;

        /// <summary>
        /// Update shows a countdown only while this is true, whatever the two times hold.
        /// </summary>
        [Index(0 + 18)]
        public virtual bool started { get { return _started; } set { this.SetDelayedProperty(ref _started, value); } }

        #endregion

        #region startTime, _startTime

        /// <summary>
        /// An unset DateTime holds DateTime.MinValue. A stage with neither startTime nor finishTime
        /// assigned fails the finishTime &gt; startTime test in Update and shows no progress.
        /// </summary>
        private DateTime _startTime;

        [Index(0 + 19)]
        public virtual DateTime startTime { get { return _startTime; } set { this.SetDelayedProperty(ref _startTime, value); } }

        #endregion

        #region finishTime, _finishTime

        /// <summary>
        /// Update counts down to this value. Once the estimated server time reaches it, the else
        /// branch zeroes the display values.
        /// </summary>
        private DateTime _finishTime;

        [Index(0 + 20)]
        public virtual DateTime finishTime { get { return _finishTime; } set { this.SetDelayedProperty(ref _finishTime, value); } }

        #endregion

        #region nextIncidentTime, _nextIncidentTime

        private DateTime _nextIncidentTime;

        [Index(0 + 21)]
        public virtual DateTime nextIncidentTime { get { return _nextIncidentTime; } set { this.SetDelayedProperty(ref _nextIncidentTime, value); } }

        #endregion

        #region lastDefenseTime, _lastDefenseTime

        private DateTime _lastDefenseTime;

        [Index(0 + 22)]
        public virtual DateTime lastDefenseTime { get { return _lastDefenseTime; } set { this.SetDelayedProperty(ref _lastDefenseTime, value); } }

        #endregion

        #region incidents, _incidents

        private List<UsrIncident> _incidents;

        [Index(0 + 23)]
        public virtual List<UsrIncident> incidents { get { return _incidents; } set { this.SetDelayedProperty(ref _incidents, value); } }

        #endregion

        #region thingStack, _thingStack

        private Dictionary<string, int> _thingStack;

        [Index(0 + 24)]
        public virtual Dictionary<string, int> thingStack { get { return _thingStack; } set { this.SetDelayedProperty(ref _thingStack, value); } }

        #endregion

        #region money, _money

        private long _money;

        [Index(0 + 25)]
        public virtual long money { get { return _money; } set { this.SetDelayedProperty(ref _money, value); } }

        #endregion

        #region resource1, _resource1

        private long _resource1;

        [Index(0 + 26)]
        public virtual long resource1 { get { return _resource1; } set { this.SetDelayedProperty(ref _resource1, value); } }

        #endregion

        #region resource2, _resource2

        private long _resource2;

        [Index(0 + 27)]
        public virtual long resource2 { get { return _resource2; } set { this.SetDelayedProperty(ref _resource2, value); } }

        #endregion

        #region resource3, _resource3

        private long _resource3;

        [Index(0 + 28)]
        public virtual long resource3 { get { return _resource3; } set { this.SetDelayedProperty(ref _resource3, value); } }

        #endregion

        #region icon, _icon

        private string _icon;

        [Index(0 + 29)]
        public virtual string icon { get { return _icon; } set { this.SetDelayedProperty(ref _icon, value); } }

        #endregion

        #region vals, _vals

        private Dictionary<VarType, double> _vals;

        [Index(0 + 30)]
        public virtual Dictionary<VarType, double> vals { get { return _vals; } set { this.SetDelayedProperty(ref _vals, value); } }

        #endregion

        #region tactics, _tactics

        private Dictionary<CharacterClass, Tactic> _tactics;

        [Index(0 + 31)]
        public virtual Dictionary<CharacterClass, Tactic> tactics { get { return _tactics; } set { this.SetDelayedProperty(ref _tactics, value); } }

        #endregion

        #region desiredStack, _desiredStack

        private int[] _desiredStack;

        [Index(0 + 32)]
        public virtual int[] desiredStack { get { return _desiredStack; } set { this.SetDelayedProperty(ref _desiredStack, value); } }

        #endregion

        #region cargo, _cargo

        private long _cargo;

        [Index(0 + 33)]
        public virtual long cargo { get { return _cargo; } set { this.SetDelayedProperty(ref _cargo, value); } }

        #endregion

        #region cargoLeft, _cargoLeft

        private long _cargoLeft;

        [Index(0 + 34)]
        public virtual long cargoLeft { get { return _cargoLeft; } set { this.SetDelayedProperty(ref _cargoLeft, value); } }

        #endregion

        #region commanders, _commanders

        private Dictionary<string, string> _commanders;

        [Index(0 + 35)]
        public virtual Dictionary<string, string> commanders { get { return _commanders; } set { this.SetDelayedProperty(ref _commanders, value); } }

        #endregion

        #region usrEntityId, _usrEntityId

        private string _usrEntityId;

        [Index(0 + 36)]
        public virtual string usrEntityId { get { return _usrEntityId; } set { this.SetDelayedProperty(ref _usrEntityId, value); } }

        #endregion

        #region refillFleet, _refillFleet

        private bool _refillFleet;

        [Index(0 + 37)]
        public virtual bool refillFleet { get { return _refillFleet; } set { this.SetDelayedProperty(ref _refillFleet, value); } }

        #endregion

        #region minutesToFinish, _minutesToFinish

        /// <summary>
        /// IgnoreFormat keeps this out of the serialized layout. Update rewrites it on each call,
        /// and unlike progress and timeToFinish it is set through SetDelayedProperty.
        /// </summary>
        private double _minutesToFinish;

        [IgnoreFormat]
        public virtual double minutesToFinish { get { return _minutesToFinish; } set { this.SetDelayedProperty(ref _minutesToFinish, value); } }

        #endregion

        #region progress, _progress

        /// <summary>
        /// Holds the fraction of the span from startTime to finishTime that has elapsed. It lies in
        /// [0, 1) while the server time is between the two, and it goes below 0 if the server time
        /// is still before startTime, e.g. a 60-minute span with 90 minutes remaining gives 1 - 1.5
        /// = -0.5.
        /// </summary>
        private float _progress;

        [IgnoreFormat]
        public virtual float progress { get { return _progress; } set { this.SetProperty(ref _progress, value); } }

        #endregion

        #region timeToFinish, _timeToFinish

        /// <summary>
        /// Holds the text Helpers.FormatTime returns for the remaining minutes, or string.Empty
        /// when no countdown is running.
        /// </summary>
        private string _timeToFinish;

        [IgnoreFormat]
        public virtual string timeToFinish { get { return _timeToFinish; } set { this.SetProperty(ref _timeToFinish, value); } }

        #endregion

        /// <summary>
        /// ZeroFormatter creates instances through a parameterless constructor and needs the
        /// serialized properties to be virtual.
        /// </summary>
        public UsrStage() { }

        /// <summary>
        /// Meant to be called repeatedly to refresh the three display values. For example, with
        /// startTime 10:00, finishTime 11:00 and an estimated server time of 10:15, minutesToFinish
        /// is 45, progress is 1 - 45/60 = 0.25, and timeToFinish is FormatTime(45).
        /// </summary>
        public void Update()
        {
            // The last guard requires a positive span, which keeps the division below from using a
            // zero or negative total.
            if (started && Service.TimeService.EstimatedServerTime() < finishTime && finishTime > startTime)
            {
                minutesToFinish = (finishTime - Service.TimeService.EstimatedServerTime()).TotalMinutes;
                progress = 1 - (float)(minutesToFinish / (finishTime - startTime).TotalMinutes);
                timeToFinish = Helpers.FormatTime(minutesToFinish);
            }
            else
            {
                // Covers a stage that has not started, has passed finishTime, or has no valid
                // span. All three display values are reset, so stale numbers do not remain.
                minutesToFinish = 0;
                progress = 0;
                timeToFinish = string.Empty;
            }
        }

        /// <summary>
        /// Overrides the base hook by passing this instance to AddIfNotExist on the UsrStage-typed
        /// RepositoryDao.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrStage>.AddIfNotExist(this);
        }

        void _unusedMethod()
        {
            RepositoryDao<UsrStage>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<UsrStage>.MergeDictionary<VarType, double>(null, null);
            RepositoryDao<UsrStage>.DeleteDictionary(new Dictionary<VarType, double>(), null, false);

            RepositoryDao<UsrStage>.MergeNonCbDictionary<CharacterClass, Tactic>(null, null);
            RepositoryDao<UsrStage>.MergeDictionary<CharacterClass, Tactic>(null, null);
            RepositoryDao<UsrStage>.DeleteDictionary(new Dictionary<CharacterClass, Tactic>(), null, false);

            RepositoryDao<UsrStage>.MergeNonCbDictionary<string, string>(null, null);
            RepositoryDao<UsrStage>.MergeDictionary<string, string>(null, null);
            RepositoryDao<UsrStage>.DeleteDictionary(new Dictionary<string, string>(), null, false);

            RepositoryDao<UsrStage>.MergeNonCbDictionary<string, int>(null, null);
            RepositoryDao<UsrStage>.MergeDictionary<string, int>(null, null);
            RepositoryDao<UsrStage>.DeleteDictionary(new Dictionary<string, int>(), null, false);
        }
    }
}
