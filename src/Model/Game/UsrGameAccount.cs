/*
 * Holds one player's account state as a ZeroFormatter-serialized document built on UsrDoc. Its
 * persisted properties carry an [Index] slot and cover currencies, ships, buildings, stages,
 * quests, mail and purchase timers. Properties marked [IgnoreFormat] hold client-only display
 * values such as progress fractions and countdown strings. The Update* methods rebuild those
 * values from stored timestamps and the current clock, so each call can give a different result.
 * The constructor uses Bind to rerun UpdateVals when vals changes and UpdateQuest when quest,
 * building, thing or stage collections change. The capacity and production helpers derive numbers
 * from the vals dictionary and the building levels, and UpdateRepository registers the account and
 * its child documents with RepositoryDao.
 */
namespace Model.Game
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Model.Atlas;
    using Model.Battle;
    using Model.Farm;
    using Model.Item;
    using Model.Log;
    using Model.Multiplayer;
    using UnityEngine;
    using ZeroFormatter;

    /// <summary>
    /// Player username and private data.
    /// </summary>
    [ZeroFormattable]
    public class UsrGameAccount : UsrDoc
    {
        /// <summary>
        /// Static, so every UsrGameAccount instance shares this flag. UpdateDrawLotList sets it
        /// before it starts a DrawLotList request and clears it inside the request's callback.
        /// While it is true, every further UpdateDrawLotList call returns without doing anything,
        /// which keeps overlapping requests from starting.
        /// </summary>
        private static bool is_calling_api = false;
        private string _playerId;
        private string _name;
        private string _serverId;
        private string _icon;
        private string _allianceId;
        private string _alliance;
        private string _mainHeroId;
        private Dictionary<string, UsrEquipment> _equipmentDict;
        private Dictionary<string, UsrShip> _shipDict;
        private int _equipmentMaxCount;
        private int _consumableMaxCount;
        private int _energy;
        private int _energyMaxInc;
        private long _gemCount;
        private long _money;
        private long _resource1;
        private long _resource2;
        private long _resource3;
        private long _alliancePoints;
        private string _lastMatchId;
        private int _expCurrent;
        private int _expToNext;
        private int _level;
        private int _vipTier;
        private int _vipPoint;
        private List<string> _pvpWinList;
        private int _accountType;
        private DateTime _energyUpdatedAt;
        private DateTime _dailyRewardObtainedAt;
        private DateTime _activeAt;

        private Dictionary<string, Multiplayer.UserFriendLink> _friendDict;
        private string _currentStageId;
        private string _pvpOpponentId;
        private string _pvpUsrStageId;
        private string _pvpFleetType;
        [Index(40)]
        private string _startPlanetId;
        private string _currentPlanetId;
        private string _targetPlanetId;
        private string _cfgSmugglingId;
        private DateTime _startTarvelTime;
        private bool _abortingTravel;
        private DateTime _startAbortTime;
        private DateTime _startMiningTime;
        private DateTime _loginTime;
        private DateTime _lastLoginTime;
        private Dictionary<string, UsrBuilding> _buildingDict;
        private Dictionary<string, Model.Item.UsrThing> _thingDict;
        private List<string> _researchInProgress;
        private List<string> _buildingInProgress;
        private List<string> _prodInProgress;
        /// <summary>
        /// Backing store for vals, keyed by VarType. Val reads this field directly and returns 0
        /// when the field is null or the key is absent. The cap, production, cargo and travel
        /// helpers all depend on that zero fallback.
        /// </summary>
        private Dictionary<VarType, double> _vals;
        private Dictionary<EquipmentSlot, string> _equipIdDict;
        private List<string> _repairList;
        private DateTime _startRepairTime;
        private int _repairTimeNeeded;

        private Dictionary<string, Battle.UsrStage> _stageDict;
        private Dictionary<string, UsrRewardVal> _planetVals;
        private Dictionary<string, UsrQuest> _regularQuests;
        private DateTime _regularQuestExpiredAt;
        private Dictionary<string, UsrQuest> _adventureQuests;
        private Dictionary<string, int> _latestAdvQuestIndices;
        private Dictionary<string, int> _featureUnlocked;
        private int _newMails;
        private List<string> _delSysMailIds;
        private List<string> _unreadMailIds;
        private List<string> _readMailIds;
        private int _stampPt;
        private DateTime _stampUpdatedAt;

        private int _consecutiveLogin;
        private Dictionary<string, int> _unlockedstageInPlanets;
        private List<string> _storyFinished;
        private DateTime _startSmuggleTime;

        private int _unlockedstageInEvent;
        private DateTime _eventStageUpdateAt;

        private DateTime _shieldEndAt;
        private DateTime _freeDrawLotAt;
        private Dictionary<string, int> _purchasedDict;
        private Dictionary<UITutorialHint.Hint, int> _hintDict;
        private Dictionary<string, DateTime> _iapPackEndAt;
        private Dictionary<string, DateTime> _iapPackGetAt;
        private List<string> _iapPackIds;
        private List<string> _shownMails;
        private List<string> _shownAttackEvents;
        private List<string> _shownDefendEvents;
        private int _tutorialSkipped;
        private int _pvpMightRangeHalf;
        private List<string> _fleetPosToGet;
        private string _allianceTag;
        private Dictionary<string, UsrModifier> _modifierDict;
        private Dictionary<string, int> _consumableDict;
        private int _helpSent;
        private List<string> _helpHashes;
        private bool _landed;
        private string _pushProvider;
        private string _pushId;
        private List<string> _ignoreNotifications;

        private string _language;

        private string _planetToView;

        private Dictionary<string, int> _reputations;

        private Dictionary<string, Item.ItemOffer> _specialOffers;

        private Dictionary<string, UsrQuest> _dailyQuests;
        private DateTime _dailyQuestExpiredAt;

        private string _status;
        private DateTime _statusEndAt;

        private DateTime _helpResetAt;

        private Dictionary<string, DateTime> _searchedOpp;

		/// <summary>
		///   Constructor.
		/// </summary>
		public UsrGameAccount()
		{
            // Display strings start as empty rather than null, so bound text and comparisons
            // against string.Empty work before the first Update* call has filled them in.
            _allianceTag = String.Empty;
            _pushProvider = string.Empty;
            _pushId = string.Empty;
            _timeLeftForShield = string.Empty;
            // These two collections are created here and are never serialized. AddUsrFleetPos and
            // RemoveUsrFleetPos call Contains on _movingFleetPosIds directly, so that list has to
            // be non-null from construction onward.
            _hintDictLocal = new Dictionary<UITutorialHint.Hint, int>();
            _movingFleetPosIds = new List<string>();
            _timeLeftForUsrSchedule = String.Empty;
            _timeLeftForFreeDrawLot = string.Empty;
            _timeLeftForDarkTrader = string.Empty;
            _timeLeftForFire = string.Empty;
            _timeLeftForTimeLimitedOffer = string.Empty;
            _sptDrawLot = string.Empty;
            _timeLeftForHelp = string.Empty;

            // Bind receives the account, a selector for the vals property and UpdateVals.
            // UpdateVals recomputes troopMax and bsMax from TroopToBattleCap and BsToBattleCap and
            // shifts the remaining counts by the same delta.
            Bind(this, u => u.vals, UpdateVals); // For battle fleet capacity

            // Quest
            Bind(this, u => u.regularQuests, UpdateQuest);
            // regularQuests, dailyQuests, adventureQuests, buildingDict, thingDict and stageDict
            // are each bound to UpdateQuest. Quest progress can depend on buildings, things and
            // stages as well as on the quest lists, because UpdateProgress receives the whole
            // account.
            Bind(this, u => u.dailyQuests, UpdateQuest);
            Bind(this, u => u.adventureQuests, UpdateQuest);
            Bind(this, u => u.buildingDict, UpdateQuest);
            Bind(this, u => u.thingDict, UpdateQuest);
            Bind(this, u => u.stageDict, UpdateQuest);
            // UpdateQuest is run once at construction. Every collection it reads is checked for
            // null first, so the call is harmless before any data has been loaded.
            UpdateQuest();
        }

        /// <summary>
        /// Each persisted property follows the same pattern. The [Index] number is its
        /// ZeroFormatter slot, so renumbering or reusing a slot changes how stored data is read
        /// back. The getter returns the backing field, and the setter goes through
        /// SetDelayedProperty with the property name as a string.
        /// </summary>
        [Index(5)]
        public virtual string playerId
        {
            get
            {
                return _playerId;
            }
            set
            {
                // The name string passed to SetDelayedProperty must match the property name
                // exactly, because it is the name reported for the change.
                SetDelayedProperty(ref _playerId, value, "playerId");
            }
        }

        [Index(6)]
        public virtual string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetDelayedProperty(ref _name, value, "name");
            }
        }

        [Index(7)]
        public virtual string serverId
        {
            get
            {
                return _serverId;
            }
            set
            {
                SetDelayedProperty(ref _serverId, value, "serverId");
            }
        }

        [Index(8)]
        public virtual string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                SetDelayedProperty(ref _icon, value, "icon");
            }
        }

        [Index(9)]
        public virtual string allianceId
        {
            get
            {
                return _allianceId;
            }

            set
            {
                SetDelayedProperty(ref _allianceId, value, "allianceId");
            }
        }

        [Index(10)]
        public virtual string alliance
        {
            get
            {
                return _alliance;
            }

            set
            {
                SetDelayedProperty(ref _alliance, value, "alliance");
            }
        }

        [Index(11)]
        public virtual string mainHeroId
        {
            get
            {
                return _mainHeroId;
            }

            set
            {
                SetDelayedProperty(ref _mainHeroId, value, "mainHeroId");
            }
        }

        [Index(12)]
        public virtual Dictionary<string, UsrEquipment> equipmentDict
        {
            get
            {
                return _equipmentDict;
            }

            set
            {
                SetDelayedProperty(ref _equipmentDict, value, "equipmentDict");
            }
        }

        [Index(13)]
        public virtual Dictionary<string, UsrShip> shipDict
        {
            get
            {
                return _shipDict;
            }

            set
            {
                SetDelayedProperty(ref _shipDict, value, "shipDict");
            }
        }

        [Index(14)]
        public virtual int equipmentMaxCount
        {
            get
            {
                return _equipmentMaxCount;
            }

            set
            {
                SetDelayedProperty(ref _equipmentMaxCount, value, "equipmentMaxCount");
            }
        }

        [Index(15)]
        public virtual int consumableMaxCount
        {
            get
            {
                return _consumableMaxCount;
            }

            set
            {
                SetDelayedProperty(ref _consumableMaxCount, value, "consumableMaxCount");
            }
        }

        [Index(16)]
        public virtual int energy
        {
            get
            {
                return _energy;
            }

            set
            {
                SetDelayedProperty(ref _energy, value, "energy");
            }
        }

        [Index(17)]
        public virtual int energyMaxInc
        {
            get
            {
                return _energyMaxInc;
            }

            set
            {
                SetDelayedProperty(ref _energyMaxInc, value, "energyMaxInc");
            }
        }

        [Index(18)]
        public virtual long gemCount
        {
            get
            {
                return _gemCount;
            }

            set
            {
                SetDelayedProperty(ref _gemCount, value, "gemCount");
            }
        }

        [Index(19)]
        public virtual long money
        {
            get
            {
                return _money;
            }

            set
            {
                SetDelayedProperty(ref _money, value, "money");
            }
        }

        [Index(20)]
        public virtual long resource1
        {
            get
            {
                return _resource1;
            }

            set
            {
                SetDelayedProperty(ref _resource1, value, "resource1");
            }
        }

        [Index(21)]
        public virtual long resource2
        {
            get
            {
                return _resource2;
            }

            set
            {
                SetDelayedProperty(ref _resource2, value, "resource2");
            }
        }

        [Index(22)]
        public virtual long resource3
        {
            get
            {
                return _resource3;
            }

            set
            {
                SetDelayedProperty(ref _resource3, value, "resource3");
            }
        }

        [Index(23)]
        public virtual long alliancePoints
        {
            get
            {
                return _alliancePoints;
            }

            set
            {
                SetDelayedProperty(ref _alliancePoints, value, "alliancePoints");
            }
        }

        [Index(24)]
        public virtual string lastMatchId
        {
            get
            {
                return _lastMatchId;
            }

            set
            {
                SetDelayedProperty(ref _lastMatchId, value, "lastMatchId");
            }
        }

        [Index(25)]
        public virtual int expCurrent
        {
            get
            {
                return _expCurrent;
            }

            set
            {
                SetDelayedProperty(ref _expCurrent, value, "expCurrent");
            }
        }

        [Index(26)]
        public virtual int expToNext
        {
            get
            {
                return _expToNext;
            }

            set
            {
                SetDelayedProperty(ref _expToNext, value, "expToNext");
            }
        }

        [Index(27)]
        public virtual int level
        {
            get
            {
                return _level;
            }

            set
            {
                SetDelayedProperty(ref _level, value, "level");
            }
        }

        [Index(28)]
        public virtual int vipTier
        {
            get
            {
                return _vipTier;
            }

            set
            {
                SetDelayedProperty(ref _vipTier, value, "vipTier");
            }
        }

        [Index(29)]
        public virtual int vipPoint
        {
            get
            {
                return _vipPoint;
            }

            set
            {
                SetDelayedProperty(ref _vipPoint, value, "vipPoint");
            }
        }

        [Index(30)]
        public virtual List<string> pvpWinList
        {
            get
            {
                return _pvpWinList;
            }

            set
            {
                SetDelayedProperty(ref _pvpWinList, value, "pvpWinList");
            }
        }

        [Index(31)]
        public virtual int accountType
        {
            get
            {
                return _accountType;
            }

            set
            {
                SetDelayedProperty(ref _accountType, value, "accountType");
            }
        }

        [Index(32)]
        public virtual DateTime energyUpdatedAt
        {
            get
            {
                return _energyUpdatedAt;
            }

            set
            {
                SetDelayedProperty(ref _energyUpdatedAt, value, "energyUpdatedAt");
            }
        }

        [Index(33)]
        public virtual DateTime dailyRewardObtainedAt
        {
            get
            {
                return _dailyRewardObtainedAt;
            }

            set
            {
                SetDelayedProperty(ref _dailyRewardObtainedAt, value, "dailyRewardObtainedAt");
            }
        }

        [Index(34)]
        public virtual DateTime activeAt
        {
            get
            {
                return _activeAt;
            }

            set
            {
                SetDelayedProperty(ref _activeAt, value, "activeAt");
            }
        }

        [Index(35)]
        public virtual Dictionary<string, UserFriendLink> friendDict
        {
            get
            {
                return _friendDict;
            }

            set
            {
                SetDelayedProperty(ref _friendDict, value, "friendDict");
            }
        }

        [Index(36)]
        public virtual string currentStageId
        {
            get
            {
                return _currentStageId;
            }

            set
            {
                SetDelayedProperty(ref _currentStageId, value, "currentStageId");
            }
        }

        [Index(37)]
        public virtual string pvpOpponentId
        {
            get
            {
                return _pvpOpponentId;
            }

            set
            {
                SetDelayedProperty(ref _pvpOpponentId, value, "pvpOpponentId");
            }
        }

        [Index(38)]
        public virtual string pvpUsrStageId
        {
            get
            {
                return _pvpUsrStageId;
            }

            set
            {
                // SetDelayedProperty returns a bool, and only when it returns true is the lock
                // time reset to the local clock. PvpStageExpired measures its 10-minute window
                // from that moment.
                if (SetDelayedProperty(ref _pvpUsrStageId, value, "pvpUsrStageId"))
                {
                    // This writes the backing field directly rather than going through the
                    // pvpStageLockAt setter, so no change notification is raised for
                    // pvpStageLockAt here.
                    _pvpStageLockAt = DateTime.Now;
                }
            }
        }

        [Index(39)]
        public virtual string pvpFleetType
        {
            get
            {
                return _pvpFleetType;
            }

            set
            {
                SetDelayedProperty(ref _pvpFleetType, value, "pvpFleetType");
            }
        }

        [Index(41)]
        public virtual string startPlanetId
        {
            get
            {
                return _startPlanetId;
            }

            set
            {
                SetDelayedProperty(ref _startPlanetId, value, "startPlanetId");
            }
        }

        [Index(42)]
        public virtual string currentPlanetId
        {
            get
            {
                return _currentPlanetId;
            }

            set
            {
                SetDelayedProperty(ref _currentPlanetId, value, "currentPlanetId");
            }
        }

        [Index(43)]
        public virtual string targetPlanetId
        {
            get
            {
                return _targetPlanetId;
            }

            set
            {
                SetDelayedProperty(ref _targetPlanetId, value, "targetPlanetId");
            }
        }

        [Index(44)]
        public virtual string cfgSmugglingId
        {
            get
            {
                return _cfgSmugglingId;
            }

            set
            {
                SetDelayedProperty(ref _cfgSmugglingId, value, "cfgSmugglingId");
            }
        }

        [Index(45)]
        public virtual DateTime startTarvelTime
        {
            get
            {
                return _startTarvelTime;
            }

            set
            {
                SetDelayedProperty(ref _startTarvelTime, value, "startTarvelTime");
            }
        }

        [Index(46)]
        public virtual bool abortingTravel
        {
            get
            {
                return _abortingTravel;
            }

            set
            {
                SetDelayedProperty(ref _abortingTravel, value, "abortingTravel");
            }
        }

        [Index(47)]
        public virtual DateTime startAbortTime
        {
            get
            {
                return _startAbortTime;
            }

            set
            {
                SetDelayedProperty(ref _startAbortTime, value, "startAbortTime");
            }
        }

        [Index(48)]
        public virtual DateTime startMiningTime
        {
            get
            {
                return _startMiningTime;
            }

            set
            {
                SetDelayedProperty(ref _startMiningTime, value, "startMiningTime");
            }
        }

        [Index(49)]
        public virtual DateTime loginTime
        {
            get
            {
                return _loginTime;
            }

            set
            {
                SetDelayedProperty(ref _loginTime, value, "loginTime");
            }
        }

        [Index(50)]
        public virtual DateTime lastLoginTime
        {
            get
            {
                return _lastLoginTime;
            }

            set
            {
                SetDelayedProperty(ref _lastLoginTime, value, "lastLoginTime");
            }
        }

        [Index(51)]
        public virtual Dictionary<string, Farm.UsrBuilding> buildingDict
        {
            get
            {
                return _buildingDict;
            }

            set
            {
                SetDelayedProperty(ref _buildingDict, value, "buildingDict");
            }
        }

        [Index(52)]
        public virtual Dictionary<string, Item.UsrThing> thingDict
        {
            get
            {
                return _thingDict;
            }

            set
            {
                SetDelayedProperty(ref _thingDict, value, "thingDict");
            }
        }

        [Index(53)]
        public virtual List<string> researchInProgress
        {
            get
            {
                return _researchInProgress;
            }

            set
            {
                SetDelayedProperty(ref _researchInProgress, value, "researchInProgress");
            }
        }

        [Index(54)]
        public virtual List<string> buildingInProgress
        {
            get
            {
                return _buildingInProgress;
            }

            set
            {
                SetDelayedProperty(ref _buildingInProgress, value, "buildingInProgress");
            }
        }

        [Index(55)]
        public virtual List<string> prodInProgress
        {
            get
            {
                return _prodInProgress;
            }

            set
            {
                SetDelayedProperty(ref _prodInProgress, value, "prodInProgress");
            }
        }

        [Index(56)]
        public virtual Dictionary<VarType, double> vals
        {
            get
            {
                return _vals;
            }

            set
            {
                SetDelayedProperty(ref _vals, value, "vals");
            }
        }

        [Index(57)]
        public virtual Dictionary<EquipmentSlot, string> equipIdDict
        {
            get
            {
                return _equipIdDict;
            }

            set
            {
                SetDelayedProperty(ref _equipIdDict, value, "equipIdDict");
            }
        }

        [Index(58)]
        public virtual List<string> repairList
        {
            get
            {
                return _repairList;
            }

            set
            {
                SetDelayedProperty(ref _repairList, value, "repairList");
            }
        }

        [Index(59)]
        public virtual DateTime startRepairTime
        {
            get
            {
                return _startRepairTime;
            }

            set
            {
                SetDelayedProperty(ref _startRepairTime, value, "startRepairTime");
            }
        }

        [Index(60)]
        public virtual int repairTimeNeeded
        {
            get
            {
                return _repairTimeNeeded;
            }

            set
            {
                SetDelayedProperty(ref _repairTimeNeeded, value, "repairTimeNeeded");
            }
        }

        [Index(61)]
        public virtual Dictionary<string, Battle.UsrStage> stageDict
        {
            get
            {
                return _stageDict;
            }

            set
            {
                SetDelayedProperty(ref _stageDict, value, "stageDict");
            }
        }

        /// <summary>
        /// Key: Planet repoId
        /// </summary>
        [Index(62)]
        public virtual Dictionary<string, UsrRewardVal> planetVals
        {
            get
            {
                return _planetVals;
            }

            set
            {
                SetDelayedProperty(ref _planetVals, value, "planetVals");
            }
        }

        [Index(63)]
        public virtual Dictionary<string, UsrQuest> regularQuests
        {
            get
            {
                return _regularQuests;
            }

            set
            {
                SetDelayedProperty(ref _regularQuests, value, "regularQuests");
            }
        }

        [Index(64)]
        public virtual DateTime regularQuestExpiredAt
        {
            get
            {
                return _regularQuestExpiredAt;
            }

            set
            {
                SetDelayedProperty(ref _regularQuestExpiredAt, value, "regularQuestExpiredAt");
            }
        }

        [Index(65)]
        public virtual Dictionary<string, UsrQuest> adventureQuests
        {
            get
            {
                return _adventureQuests;
            }

            set
            {
                SetDelayedProperty(ref _adventureQuests, value, "adventureQuests");
            }
        }

        /// <summary>
        /// Key is planetId, value is latest stageIndex + 1.
        /// </summary>
        [Index(66)]
        public virtual Dictionary<string, int> latestAdvQuestIndices
        {
            get
            {
                return _latestAdvQuestIndices;
            }

            set
            {
                SetDelayedProperty(ref _latestAdvQuestIndices, value, "latestAdvQuestIndices");
            }
        }

        [Index(67)]
        public virtual Dictionary<string, int> featureUnlocked
        {
            get
            {
                return _featureUnlocked;
            }

            set
            {
                SetDelayedProperty(ref _featureUnlocked, value, "featureUnlocked");
            }
        }

        [Index(68)]
        public virtual int newMails
        {
            get
            {
                return _newMails;
            }

            set
            {
                SetDelayedProperty(ref _newMails, value, "newMails");
            }
        }

        [Index(69)]
        public virtual List<string> delSysMailIds
        {
            get
            {
                return _delSysMailIds;
            }

            set
            {
                SetDelayedProperty(ref _delSysMailIds, value, "delSysMailIds");
            }
        }

        [Index(70)]
        public virtual List<string> unreadMailIds
        {
            get
            {
                return _unreadMailIds;
            }

            set
            {
                SetDelayedProperty(ref _unreadMailIds, value, "unreadMailIds");
            }
        }

        [Index(71)]
        public virtual List<string> readMailIds
        {
            get
            {
                return _readMailIds;
            }

            set
            {
                SetDelayedProperty(ref _readMailIds, value, "readMailIds");
            }
        }

        [Index(72)]
        public virtual int stampPt
        {
            get
            {
                return _stampPt;
            }

            set
            {
                SetDelayedProperty(ref _stampPt, value, "stampPt");
            }
        }

        [Index(73)]
        public virtual DateTime stampUpdatedAt
        {
            get
            {
                return _stampUpdatedAt;
            }

            set
            {
                SetDelayedProperty(ref _stampUpdatedAt, value, "stampUpdatedAt");
            }
        }

        [Index(74)]
        public virtual int consecutiveLogin
        {
            get
            {
                return _consecutiveLogin;
            }

            set
            {
                SetDelayedProperty(ref _consecutiveLogin, value, "consecutiveLogin");
            }
        }

        [Index(75)]
        public virtual Dictionary<string, int> unlockedstageInPlanets
        {
            get
            {
                return _unlockedstageInPlanets;
            }

            set
            {
                SetDelayedProperty(ref _unlockedstageInPlanets, value, "unlockedstageInPlanets");
            }
        }

        [Index(76)]
        public virtual List<string> storyFinished
        {
            get
            {
                return _storyFinished;
            }

            set
            {
                SetDelayedProperty(ref _storyFinished, value, "storyFinished");
            }
        }

        [Index(77)]
        public virtual DateTime startSmuggleTime
        {
            get
            {
                return _startSmuggleTime;
            }

            set
            {
                SetDelayedProperty(ref _startSmuggleTime, value, "startSmuggleTime");
            }
        }

        [Index(78)]
        public virtual int unlockedstageInEvent
        {
            get
            {
                return _unlockedstageInEvent;
            }

            set
            {
                SetDelayedProperty(ref _unlockedstageInEvent, value, "unlockedstageInEvent");
            }
        }

        [Index(79)]
        public virtual DateTime eventStageUpdateAt
        {
            get
            {
                return _eventStageUpdateAt;
            }

            set
            {
                SetDelayedProperty(ref _eventStageUpdateAt, value, "eventStageUpdateAt");
            }
        }

        [Index(80)]
        public virtual DateTime shieldEndAt
        {
            get
            {
                return _shieldEndAt;
            }

            set
            {
                SetDelayedProperty(ref _shieldEndAt, value, "shieldEndAt");
            }
        }

        [Index(81)]
        public virtual DateTime freeDrawLotAt
        {
            get
            {
                return _freeDrawLotAt;
            }

            set
            {
                SetDelayedProperty(ref _freeDrawLotAt, value, "freeDrawLotAt");
            }
        }

        [Index(82)]
        public virtual Dictionary<string, int> purchasedDict
        {
            get
            {
                return _purchasedDict;
            }

            // purchasedDict, hintDict, fleetPosToGet, allianceTag, pushProvider, pushId, language
            // and planetToView are the persisted properties whose setters call SetProperty instead
            // of SetDelayedProperty.
            set
            {
                SetProperty(ref _purchasedDict, value, "purchasedDict");  // Needs immediate writing.
            }
        }


        [Index(83)]
        public virtual Dictionary<UITutorialHint.Hint, int> hintDict
        {
            get
            {
                return _hintDict;
            }

            set
            {
                SetProperty(ref _hintDict, value, "hintDict");  // Needs immediate writing.
            }
        }

        [Index(84)]
        public virtual Dictionary<string, DateTime> iapPackEndAt
        {
            get
            {
                return _iapPackEndAt;
            }

            set
            {
                SetDelayedProperty(ref _iapPackEndAt, value, "iapPackEndAt");
            }
        }

        [Index(85)]
        public virtual Dictionary<string, DateTime> iapPackGetAt
        {
            get
            {
                return _iapPackGetAt;
            }

            set
            {
                SetDelayedProperty(ref _iapPackGetAt, value, "iapPackGetAt");
            }
        }

        [Index(86)]
        public virtual List<string> iapPackIds
        {
            get
            {
                return _iapPackIds;
            }

            set
            {
                SetDelayedProperty(ref _iapPackIds, value, "iapPackIds");
            }
        }

        [Index(87)]
        public virtual List<string> shownMails
        {
            get
            {
                return _shownMails;
            }

            set
            {
                SetDelayedProperty(ref _shownMails, value, "shownMails");
            }
        }

        [Index(88)]
        public virtual List<string> shownAttackEvents
        {
            get
            {
                return _shownAttackEvents;
            }

            set
            {
                SetDelayedProperty(ref _shownAttackEvents, value, "shownAttackEvents");
            }
        }

        [Index(89)]
        public virtual List<string> shownDefendEvents
        {
            get
            {
                return _shownDefendEvents;
            }

            set
            {
                SetDelayedProperty(ref _shownDefendEvents, value, "shownDefendEvents");
            }
        }

        [Index(90)]
        public virtual int tutorialSkipped
        {
            get
            {
                return _tutorialSkipped;
            }

            set
            {
                SetDelayedProperty(ref _tutorialSkipped, value, "tutorialSkipped");
            }
        }

        [Index(91)]
        public virtual int pvpMightRangeHalf
        {
            get
            {
                return _pvpMightRangeHalf;
            }

            set
            {
                SetDelayedProperty(ref _pvpMightRangeHalf, value, "pvpMightRangeHalf");
            }
        }

        [Index(92)]
        public virtual List<string> fleetPosToGet
        {
            get
            {
                return _fleetPosToGet;
            }

            set
            {
                SetProperty(ref _fleetPosToGet, value, "fleetPosToGet");  // Needs immediate writing.
            }
        }

        [Index(93)]
        public virtual string allianceTag
        {
            get
            {
                return _allianceTag;
            }

            set
            {
                SetProperty(ref _allianceTag, value, "allianceTag");  // Needs immediate writing.
            }
        }

        [Index(94)]
        public virtual Dictionary<string, UsrModifier> modifierDict
        {
            get
            {
                return _modifierDict;
            }

            set
            {
                SetDelayedProperty(ref _modifierDict, value, "modifierDict");
            }
        }

        [Index(95)]
        public virtual Dictionary<string, int> consumableDict
        {
            get
            {
                return _consumableDict;
            }

            set
            {
                SetDelayedProperty(ref _consumableDict, value, "consumableDict");
            }
        }

        [Index(96)]
        public virtual int helpSent
        {
            get
            {
                return _helpSent;
            }

            set
            {
                SetDelayedProperty(ref _helpSent, value, "helpSent");
            }
        }

        [Index(97)]
        public virtual List<string> helpHashes
        {
            get
            {
                return _helpHashes;
            }

            set
            {
                SetDelayedProperty(ref _helpHashes, value, "helpHashes");
            }
        }



        [Index(98)]
        public virtual bool landed
        {
            get
            {
                return _landed;
            }

            set
            {
                SetDelayedProperty(ref _landed, value, "landed");
            }
        }

        [Index(99)]
        public virtual string pushProvider
        {
            get
            {
                return _pushProvider;
            }

            set
            {
                SetProperty(ref _pushProvider, value, "pushProvider");  // Needs immediate writing.
            }
        }

        [Index(100)]
        public virtual string pushId
        {
            get
            {
                return _pushId;
            }

            set
            {
                SetProperty(ref _pushId, value, "pushId");  // Needs immediate writing.
            }
        }

        /// <summary>
        /// Client side notification settings
        /// Value is list of planet sub types that notification setting is disabled 
        /// </summary>
        [Index(101)]
        public virtual List<string> ignoreNotifications
        {
            get
            {
                return _ignoreNotifications;
            }

            set
            {
                SetDelayedProperty(ref _ignoreNotifications, value, "ignoreNotifications");
            }
        }

        [Index(102)]
        public virtual string language
        {
            get
            {
                return _language;
            }

            set
            {
                SetProperty(ref _language, value, "language");  // Needs immediate writing.
            }
        }


        public class CfgReputation : CfgDoc
        {
            void _unusedMethod()
            {
                Dictionary<string, CfgReputation> unused = new Dictionary<string, CfgReputation>();
            }
        }

        [Index(103)]
        public virtual string planetToView
        {
            get
            {
                return _planetToView;
            }

            set
            {
                SetProperty(ref _planetToView, value, "planetToView");  // Needs immediate writing.
            }
        }

        [Index(104)]
        public virtual Dictionary<string, int> reputations
        {
            get
            {
                return _reputations;
            }

            set
            {
                SetDelayedProperty(ref _reputations, value, "reputations");
            }
        }

        [Index(105)]
        public virtual Dictionary<string, Item.ItemOffer> specialOffers
        {
            get
            {
                return _specialOffers;
            }

            set
            {
                SetDelayedProperty(ref _specialOffers, value, "specialOffers");
            }
        }

        [Index(106)]
        public virtual Dictionary<string, UsrQuest> dailyQuests
        {
            get
            {
                return _dailyQuests;
            }

            set
            {
                SetDelayedProperty(ref _dailyQuests, value, "dailyQuests");
            }
        }

        [Index(107)]
        public virtual DateTime dailyQuestExpiredAt
        {
            get
            {
                return _dailyQuestExpiredAt;
            }

            set
            {
                SetDelayedProperty(ref _dailyQuestExpiredAt, value, "dailyQuestExpiredAt");
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual float repairProgress
        {
            // Properties marked [IgnoreFormat] are skipped by ZeroFormatter, so they exist only in
            // memory and start at their default values after loading. The Update* methods
            // recompute them, and SetProperty is used so that bound UI sees each new value.
            get
            {
                return _repairProgress;
            }

            set
            {
                SetProperty(ref _repairProgress, value, "repairProgress");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual double minutesToFinishRepair
        {
            get
            {
                return _minutesToFinishRepair;
            }

            set
            {
                SetProperty(ref _minutesToFinishRepair, value, "minutesToFinishRepair");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual float travelProgress
        {
            get
            {
                return _travelProgress;
            }

            set
            {
                SetProperty(ref _travelProgress, value, "travelProgress");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual double minutesToFinishTravel
        {
            get
            {
                return _minutesToFinishTravel;
            }

            set
            {
                SetProperty(ref _minutesToFinishTravel, value, "minutesToFinishTravel");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual string timeToFinishTravel
        {
            get
            {
                return _timeToFinishTravel;
            }

            set
            {
                SetProperty(ref _timeToFinishTravel, value, "timeToFinishTravel");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual string timeToFinishRepair
        {
            get
            {
                return _timeToFinishRepair;
            }

            set
            {
                SetProperty(ref _timeToFinishRepair, value, "timeToFinishRepair");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// ZeroFormatter matches data by the [Index] number, not by source position, so searchedOpp
        /// can keep slot 111 even though it appears before slots 108 to 110.
        /// </summary>
        [Index(111)]
        public virtual Dictionary<string, DateTime> searchedOpp
        {
            get
            {
                return _searchedOpp;
            }

            set
            {
                SetDelayedProperty(ref _searchedOpp, value, "searchedOpp");
            }
        }



        [Index(108)]
        public virtual string status
        {
            get
            {
                return _status;
            }

            set
            {
                SetDelayedProperty(ref _status, value, "status");
            }
        }

        [Index(109)]
        public virtual DateTime statusEndAt
        {
            get
            {
                return _statusEndAt;
            }

            set
            {
                SetDelayedProperty(ref _statusEndAt, value, "statusEndAt");
            }
        }

        [Index(110)]
        public virtual DateTime helpResetAt
        {
            get
            {
                return _helpResetAt;
            }

            set
            {
                SetDelayedProperty(ref _helpResetAt, value, "helpResetAt");
            }
        }


        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual int troopRemain
        {
            get
            {
                return _troopRemain;
            }

            set
            {
                SetProperty(ref _troopRemain, value, "troopRemain");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual int unitRemain
        {
            get
            {
                return _unitRemain;
            }

            set
            {
                SetProperty(ref _unitRemain, value, "unitRemain");  // Needs immediate propagating
            }
        }


        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual int troopMax
        {
            get
            {
                return _troopMax;
            }

            set
            {
                SetProperty(ref _troopMax, value, "troopMax");  // Needs immediate propagating
            }
        }


        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual int bsRemain
        {
            get
            {
                return _bsRemain;
            }

            set
            {
                SetProperty(ref _bsRemain, value, "bsRemain");  // Needs immediate propagating
            }
        }


        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual int bsMax
        {
            get
            {
                return _bsMax;
            }

            set
            {
                SetProperty(ref _bsMax, value, "bsMax");  // Needs immediate propagating
            }
        }
        
        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual int questRewardCount
        {
            get
            {
                return _questRewardCount;
            }

            set
            {
                SetProperty(ref _questRewardCount, value, "questRewardCount");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual UsrQuest recommendedQuest
        {
            get
            {
                return _recommendedQuest;
            }

            set
            {
                SetProperty(ref _recommendedQuest, value, "recommendedQuest");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual DateTime pvpStageLockAt
        {
            // Besides this setter, the pvpUsrStageId setter also writes the backing field
            // directly, without raising a pvpStageLockAt notification.
            get { return _pvpStageLockAt; }
            set { SetProperty(ref _pvpStageLockAt, value, "pvpStageLockAt"); }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual float smuggleProgress
        {
            get
            {
                return _smuggleProgress;
            }

            set
            {
                SetProperty(ref _smuggleProgress, value, "smuggleProgress");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual double minutesToFinishSmuggle
        {
            get
            {
                return _minutesToFinishSmuggle;
            }

            set
            {
                SetProperty(ref _minutesToFinishSmuggle, value, "minutesToFinishSmuggle");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual string timeToFinishSmuggle
        {
            get
            {
                return _timeToFinishSmuggle;
            }

            set
            {
                SetProperty(ref _timeToFinishSmuggle, value, "timeToFinishSmuggle");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual string timeLeftForShield
        {
            get
            {
                return _timeLeftForShield;
            }

            set
            {
                SetProperty(ref _timeLeftForShield, value, "timeLeftForShield");  // Needs immediate propagating
            }
        }

        /// <summary>
        /// Client only
        /// </summary>
        [IgnoreFormat]
        public virtual Dictionary<UITutorialHint.Hint, int> hintDictLocal
        {
            get
            {
                return _hintDictLocal;
            }

            set
            {
                SetProperty(ref _hintDictLocal, value, "hintDictLocal");  // Needs immediate writing.
            }
        }

        [IgnoreFormat]
        public virtual List<string> movingFleetPosIds
        {
            get
            {
                return _movingFleetPosIds;
            }

            // The setter is protected, so outside code changes this list only through
            // AddUsrFleetPos and RemoveUsrFleetPos. Both of those mutate the list in place and
            // raise the notification themselves.
            protected set
            {
                SetProperty(ref _movingFleetPosIds, value, "movingFleetPosIds");  // Needs immediate writing.
            }
        }

        /// <summary>
        /// Only in-memory variable.  Only for UI display.
        /// </summary>
        [IgnoreFormat]
        public virtual string notice
        {
            get
            {
                return _notice;
            }

            // DisplayShortNotice bypasses this setter and assigns _notice directly, then raises
            // the notification itself.
            protected set
            {
                SetProperty(ref _notice, value, "notice");
            }
        }

        /// <summary>
        /// Only in-memory variable.  Only for UI display.
        /// </summary>
        [IgnoreFormat]
        public virtual string longNotice
        {
            get
            {
                return _longNotice;
            }

            protected set
            {
                SetProperty(ref _longNotice, value, "longNotice");
            }
        }

        /// <summary>
        /// Only in-memory variable.  Only for UI display.
        /// </summary>
        [IgnoreFormat]
        public virtual UsrAttackEvent lastDefendEvent
        {
            get
            {
                return _lastDefendEvent;
            }

            set
            {
                SetProperty(ref _lastDefendEvent, value, "lastDefendEvent");
            }
        }

        [IgnoreFormat]
        public virtual UsrQuest selectedAdvQuest
        {
            get { return _selectedAdvQuest; }
            set
            {
                // This assigns the field and notifies on every call, even when the same quest is
                // set again. SetRecommendedQuest does the same thing directly on the field.
                _selectedAdvQuest = value;
                OnPropertyChanged("selectedAdvQuest");
            }
        }

        [IgnoreFormat]
        public virtual bool usrScheduleAvailable
        {
            get
            {
                return _usrScheduleAvailable;
            }

            set
            {
                SetProperty(ref _usrScheduleAvailable, value, "usrScheduleAvailable");
            }
        }

        [IgnoreFormat]
        public virtual string timeLeftForUsrSchedule
        {
            get
            {
                return _timeLeftForUsrSchedule;
            }

            set
            {
                SetProperty(ref _timeLeftForUsrSchedule, value, "timeLeftForUsrSchedule");
            }
        }

        [IgnoreFormat]
        public virtual bool freeDrawLot
        {
            get
            {
                return _freeDrawLot;
            }

            set
            {
                SetProperty(ref _freeDrawLot, value, "freeDrawLot");
            }
        }

        [IgnoreFormat]
        public virtual string timeLeftForFreeDrawLot
        {
            get
            {
                return _timeLeftForFreeDrawLot;
            }

            set
            {
                SetProperty(ref _timeLeftForFreeDrawLot, value, "timeLeftForFreeDrawLot");
            }
        }

        [IgnoreFormat]
        public virtual string timeLeftForDarkTrader
        {
            get
            {
                return _timeLeftForDarkTrader;
            }

            set
            {
                SetProperty(ref _timeLeftForDarkTrader, value, "timeLeftForDarkTrader");
            }
        }

        [IgnoreFormat]
        public virtual string timeLeftForFire
        {
            get
            {
                return _timeLeftForFire;
            }

            set
            {
                SetProperty(ref _timeLeftForFire, value, "timeLeftForFire");
            }
        }

        [IgnoreFormat]
        public virtual float fireProgress
        {
            get
            {
                return _fireProgress;
            }

            set
            {
                SetProperty(ref _fireProgress, value, "fireProgress");
            }
        }

        [IgnoreFormat]
        public virtual double minutesToFinishFire
        {
            get
            {
                return _minutesToFinishFire;
            }

            set
            {
                SetProperty(ref _minutesToFinishFire, value, "minutesToFinishFire");
            }
        }

        [IgnoreFormat]
        public virtual double minutesToFreeDrawLot
        {
            get
            {
                return _minutesToFreeDrawLot;
            }

            set
            {
                SetProperty(ref _minutesToFreeDrawLot, value, "minutesToFreeDrawLot");
            }
        }

        [IgnoreFormat]
        public virtual string timeLeftForTimeLimitedOffer
        {
            get
            {
                return _timeLeftForTimeLimitedOffer;
            }

            set
            {
                SetProperty(ref _timeLeftForTimeLimitedOffer, value, "timeLeftForTimeLimitedOffer");
            }
        }

        [IgnoreFormat]
        public virtual string sptDrawLot
        {
            get
            {
                return _sptDrawLot;
            }

            set
            {
                SetProperty(ref _sptDrawLot, value, "sptDrawLot");
            }
        }

        [IgnoreFormat]
        public virtual Atlas.UsrSchedule activeUsrSchedule
        {
            get
            {
                return _activeUsrSchedule;
            }

            set
            {
                SetProperty(ref _activeUsrSchedule, value, "activeUsrSchedule");
            }
        }

        [IgnoreFormat]
        public virtual double minutesToResetHelp
        {
            get
            {
                return _minutesToResetHelp;
            }

            set
            {
                SetProperty(ref _minutesToResetHelp, value, "minutesToResetHelp");
            }
        }


        [IgnoreFormat]
        public virtual string timeLeftForHelp
        {
            get
            {
                return _timeLeftForHelp;
            }

            set
            {
                SetProperty(ref _timeLeftForHelp, value, "timeLeftForHelp");
            }
        }


        private float _repairProgress;

        private double _minutesToFinishRepair;

        private float _travelProgress;

        private double _minutesToFinishTravel;

        private string _notice;

        private string _longNotice;

        private UsrAttackEvent _lastDefendEvent;

        private string _timeToFinishTravel;

        private string _timeToFinishRepair;

        private int _troopRemain;

        private int _unitRemain;

        private int _troopMax;

        private int _bsRemain;

        private int _bsMax;

        private int _questRewardCount;

        private UsrQuest _recommendedQuest;

        /// <summary>
        /// Local-clock time at which pvpUsrStageId was last set with a true result from
        /// SetDelayedProperty. Only PvpStageExpired reads it for expiry.
        /// </summary>
        private DateTime _pvpStageLockAt;

        private float _smuggleProgress;

        private double _minutesToFinishSmuggle;

        private string _timeToFinishSmuggle;

        private string _timeLeftForShield;

        private Dictionary<UITutorialHint.Hint, int> _hintDictLocal;

        private List<string> _movingFleetPosIds;

        private UsrQuest _selectedAdvQuest;

        private bool _usrScheduleAvailable;

        private string _timeLeftForUsrSchedule;

        private bool _freeDrawLot;

        private string _timeLeftForFreeDrawLot;

        private string _timeLeftForDarkTrader;

        private string _timeLeftForFire;

        private float _fireProgress;

        private double _minutesToFinishFire;

        private double _minutesToFreeDrawLot;

        private string _timeLeftForTimeLimitedOffer;

        private string _sptDrawLot;

        private Atlas.UsrSchedule _activeUsrSchedule;

        private double _minutesToResetHelp;

        private string _timeLeftForHelp;

        /// <summary>
        /// Most recent draw-lot list fetched by UpdateDrawLotList. While it is null, the next
        /// UpdateDrawLotList call requests a new list, and UpdateFreeDrawLot skips the custom
        /// button label.
        /// </summary>
        private UsrDrawLotList usrDrawLotList;

        /// <summary>
        /// Draw-lot configuration that matches usrDrawLotList. Before the first fetch it holds the
        /// first CfgDrawLotList in the repository. GetFreeDrawLot uses its first drawLotIds entry
        /// to find the free draw.
        /// </summary>
        private CfgDrawLotList cfgDrawLotList;

        /// <summary>
        /// Reports whether the PvP stage chosen through pvpUsrStageId has been held for more than
        /// 10 minutes.
        /// </summary>
        public bool PvpStageExpired()
		{
            // An id equal to string.Empty means no stage is held, so the result is false whatever
            // the lock time is.
            if (pvpUsrStageId != string.Empty)
            {
                // Example: the lock was set at 12:00, and at 12:10:30 the elapsed time is 10.5
                // minutes, which is over 10, so the result is true. At exactly 10 minutes the
                // result is still false.
                if ((DateTime.Now - _pvpStageLockAt).TotalMinutes > 10)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sums the stack of every ship whose classType equals classType exactly. A ship whose
        /// class combines several flags counts only when the argument is that same combination.
        /// </summary>
        public int GetShipsBuilt(CharacterClass classType)
        {
            int result = 0;
            foreach (KeyValuePair<string, Model.Item.UsrShip> entry in shipDict)
            {
                if (entry.Value.classType == classType)
                    result += entry.Value.stack;
            }
            return result;
        }

        /// <summary>
        /// Returns the stack held for a single ship config id, or 0 when the player has no entry
        /// for that id.
        /// </summary>
        public int GetBsBuilt(string cfgShipId)
        {
            int result = 0;
            result += shipDict.ContainsKey(cfgShipId) ? shipDict[cfgShipId].stack : 0;

            return result;
        }

        /// <summary>
        /// Counts every ship whose classType shares any bit with CharacterClass.Battleship.
        /// Example: ships of two battleship classes with stacks 2 and 3, plus a troop ship of stack
        /// 10, give 5.
        /// </summary>
        public int GetBsBuilt()
        {
            int result = 0;
            foreach (KeyValuePair<string, Model.Item.UsrShip> entry in shipDict)
            {
                if ((entry.Value.classType & CharacterClass.Battleship) > 0)
                    result += entry.Value.stack;
            }
            return result;
        }

        /// <summary>
        /// Refreshes the progress of every quest, counts how many are complete and picks one
        /// adventure quest to recommend. A completed adventure quest wins first. Otherwise the
        /// adventure quests are walked in ascending order, and the first one whose type-specific
        /// condition holds is chosen. The method returns as soon as a quest is chosen, and if no
        /// quest qualifies, recommendedQuest stays null.
        /// </summary>
        private void UpdateQuest()
        {
            var questCompleted = 0;
            if (_regularQuests != null)
            {
                foreach (var entry in _regularQuests)
                {
                    var quest = entry.Value;
                    if (quest != null)
                    {
                        quest.UpdateProgress(this);
                        // A progress value of 1 or more counts as complete. Regular, daily and
                        // adventure quests all add to the same questCompleted counter.
                        if (quest.progress >= 1)
                            questCompleted += 1;
                    }
                }
            }

            if (_dailyQuests != null)
            {
                foreach (var entry in _dailyQuests)
                {
                    var quest = entry.Value;
                    if (quest != null)
                    {
                        quest.UpdateProgress(this);
                        if (quest.progress >= 1)
                            questCompleted += 1;
                    }
                }
            }

            // recommendedQuest and questRewardCount are only touched when adventureQuests is
            // non-null. Without adventure quests, both keep their previous values.
            if (adventureQuests != null)
            {
                // Going through the setter clears the old recommendation and notifies listeners
                // before the new pick is made.
                recommendedQuest = null;
                foreach (var entry in adventureQuests)
                {
                    var quest = entry.Value;
                    if (quest != null)
                    {
                        quest.UpdateProgress(this);
                        if (quest.progress >= 1)
                        {
                            // Only the first completed adventure quest met in dictionary order
                            // becomes the recommendation. Later completed quests are still counted
                            // but do not replace it.
                            if (_recommendedQuest == null)
                            {
                                _recommendedQuest = quest;
                                OnPropertyChanged("recommendedQuest");
                            }

                            questCompleted += 1;
                        }
                    }
                }
                // This is the total of completed regular, daily and adventure quests. Example: 1
                // regular, 0 daily and 2 adventure quests complete gives 3.
                questRewardCount = questCompleted;

                // get recommendedQuest
                if (_recommendedQuest == null)
                {
                    // null 이면 해당위치 퀘 검사. 없으면 다음목표
                    IOrderedEnumerable<UsrQuest> orderedList = adventureQuests.Values.OrderBy(v => v.order);
                    // The search below runs only when no adventure quest is complete. It scans
                    // quests by ascending order value, and both break and continue move on to the
                    // next quest.
                    foreach(var q in orderedList)
                    {
                        switch(q.questType)
                        {
                            case QuestType.Building:
                                // A building quest is recommended when nothing is under
                                // construction, or when it is mandatory whatever is being built.
                                if (buildingInProgress.Count == 0 || q.mandatory)
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.Tech:
                                // A tech quest needs both an idle research lab of level 1 or more
                                // and the mandatory flag.
                                if (IsBuildingAvailableForProduction(ThingType.ResearchLab) && q.mandatory)
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.ShipBuilding:
                            case QuestType.TransformTroop:
                                // Ship-building and troop-transform quests start out available.
                                // They are then ruled out for two reasons: a clash with ships
                                // already in production, or the lack of an idle yard for their
                                // class.
                                bool available = true;
                                CfgShip cfgShipBuild = Service.ShipService.GetCfgShip(q.cfgThingId);
                                // 겹치는 종류의 건조 무시
                                foreach (string prodId in prodInProgress)
                                {
                                    CfgShip cfgShip = Service.ShipService.GetCfgShip(buildingDict[prodId].prodCfgId);
                                    // Only non-mandatory quests are blocked by current production.
                                    // Every id in prodInProgress is looked up in buildingDict to
                                    // find what that building is producing.
                                    if (!q.mandatory)
                                    {
                                        if (cfgShipBuild != null && cfgShip != null)
                                        {
                                            // Two productions clash when their classType values
                                            // are equal, or when both carry all the Battleship
                                            // bits. Example: two different battleship classes
                                            // clash, while a tank and a ranger do not.
                                            if (cfgShipBuild.classType == cfgShip.classType || (cfgShipBuild.classType & CharacterClass.Battleship) == CharacterClass.Battleship && (cfgShip.classType & CharacterClass.Battleship) == CharacterClass.Battleship)
                                            {
                                                available = false;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Each troop class needs an idle yard of its own kind, and this
                                // check applies only to non-mandatory quests. Mandatory quests
                                // skip the yard check for these classes.
                                switch(cfgShipBuild.classType)
                                {
                                    case CharacterClass.Tank:
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.CvYard))
                                            available = false;
                                        break;
                                    case CharacterClass.Speeder:
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.DsYard))
                                            available = false;
                                        break;
                                    case CharacterClass.Ranger:
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.FgYard))
                                            available = false;
                                        break;
                                    case CharacterClass.LandTank:
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.CvLandYard))
                                            available = false;
                                        break;
                                    case CharacterClass.LandSpeeder:
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.DsLandYard))
                                            available = false;
                                        break;
                                    case CharacterClass.LandRanger:
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.FgLandYard))
                                            available = false;
                                        break;
                                    // For any other class, a non-mandatory quest needs an idle
                                    // BsYard. In every other case, the ship config id must already
                                    // exist in shipDict, and that requirement also applies to
                                    // mandatory quests.
                                    default:
                                        // battleship
                                        if (!q.mandatory && !IsBuildingAvailableForProduction(ThingType.BsYard))
                                            available = false;
                                        else if(!shipDict.ContainsKey(q.cfgThingId))
                                            available = false;
                                        break;
                                }
                                if(available)
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.Mining:
                            case QuestType.MiningMin:
                                // Mining quests are skipped entirely unless the "mining" or the
                                // "map" feature is unlocked.
                                if(!featureUnlocked.ContainsKey("mining") && !featureUnlocked.ContainsKey("map"))
                                {
                                    // 연구소 레벨이 5 이상이 되어 광석채굴 기능이 활성화되지 않음, 맵 기능 활성화되지 않음
                                    continue;
                                }
                                bool miningPossible = false;
                                // Looks for any started stage of types Mining1 to Mining6. Finding
                                // one means mining is already running.
                                foreach(var stageEntry in stageDict)
                                {
                                    UsrStage stage = stageEntry.Value;
                                    if (stage.stageType == FleetType.Mining1 || stage.stageType == FleetType.Mining2 || stage.stageType == FleetType.Mining3 || stage.stageType == FleetType.Mining4 || stage.stageType == FleetType.Mining5 || stage.stageType == FleetType.Mining6)
                                    {
                                        if (stage.started)
                                        {
                                            miningPossible = true;
                                            break;
                                        }
                                    }
                                }
                                // The quest is recommended when no mining stage is running. A
                                // mandatory quest is recommended even while mining is running.
                                if(!miningPossible || q.mandatory)
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.ShipStar:
                                // Needs a BsLab of level 1 or more and at least one battleship
                                // config that can star up, through an owned ship or enough shards
                                // to unlock it.
                                if(IsBuildingBuilt(ThingType.BsLab) && IsAnyShipCanStarUp())
                                    {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.ShipLevel:
                                if(IsBuildingBuilt(ThingType.BsLab) && IsAnyShipCanLevelUp())
                                    {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.CrewStar:
                                // Needs a TrainingCenter of level 1 or more and at least one crew
                                // config that can star up.
                                if(IsBuildingBuilt(ThingType.TrainingCenter) && IsAnyCrewCanStarUp())
                                    {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.CrewLevel:
                                if(IsBuildingBuilt(ThingType.TrainingCenter) && IsAnyCrewCanLevelUp())
                                    {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.Smuggling:
                            case QuestType.SmugglingMin:
                                // 맵 안열리면 스킵, cargoCap 이 0 일때 스킵
                                if(!featureUnlocked.ContainsKey("map") || CargoCap() <= 0)
                                    continue;
                                // Reaching here means the map is unlocked and CargoCap is
                                // positive, so the smuggling quest is recommended with no further
                                // checks.
                                _recommendedQuest = q;
                                OnPropertyChanged("recommendedQuest");
                                return;
                            case QuestType.Travel:
                                if(featureUnlocked.ContainsKey("map") && q.mandatory)
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.Battle:
                            case QuestType.PvpSpace:
                            case QuestType.PveSpace:
                                // Space battle quests are skipped until the "battle" feature is
                                // unlocked. After that, a mandatory quest wins at once.
                                if (featureUnlocked.ContainsKey("battle") == false)
                                    continue;
                                if (q.mandatory)
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                // 가지고 있는 유닛 검사
                                foreach (var shipEntry in shipDict)
                                {
                                    // A non-mandatory battle quest is recommended as soon as any
                                    // ship in shipDict has a stack above 0.
                                    if (shipEntry.Value.stack > 0)
                                    {
                                        _recommendedQuest = q;
                                        OnPropertyChanged("recommendedQuest");
                                        return;
                                    }
                                }
                                break;
                            case QuestType.LandBattle:
                            case QuestType.Trade:
                            case QuestType.PvpLand:
                            case QuestType.PveLand:
                            case QuestType.TradeMin:
                                // All land, trade and trade-minimum quests share a single
                                // condition: a ControlTower of level 1 or more.
                                if(IsBuildingBuilt(ThingType.ControlTower))
                                    {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            case QuestType.ForgeModifier:
                                if (IsBuildingBuilt(ThingType.BsEqFactory))
                                {
                                    _recommendedQuest = q;
                                    OnPropertyChanged("recommendedQuest");
                                    return;
                                }
                                break;
                            // Quest types not listed above are recommended as soon as they are
                            // reached in order.
                            default:
                                _recommendedQuest = q;
                                OnPropertyChanged("recommendedQuest");
                                return;
                        }
                    } // end of foreach
                }
            }
        }

        /// <summary>
        /// Returns every building whose cfgThingId matches, in dictionary order. The result is an
        /// empty list when none match.
        /// </summary>
        public List<UsrBuilding> GetBuildings(string cfgThingId)
        {
            var result = new List<UsrBuilding>();
            foreach (KeyValuePair<string, Model.Farm.UsrBuilding> entry in buildingDict)
            {
                if (entry.Value.cfgThingId == cfgThingId)
                    result.Add(entry.Value);
            }
            return result;
        }

        /// <summary>
        /// 건물이 지어져있는지 검사
        /// </summary>
        /// <param name="thignType"></param>
        /// <returns></returns>
        private bool IsBuildingBuilt(ThingType thignType)
        {
            // A building counts as built at level 1 or more. One matching building is enough.
            foreach(var entry in buildingDict)
            {
                if (entry.Value.thingType == thignType && entry.Value.level >= 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when at least one building of this type is at level 1 or more and its
        /// prodStatus is Idle. Busy or level-0 buildings of the same type are ignored.
        /// </summary>
        private bool IsBuildingAvailableForProduction(ThingType thingType)
        {
            foreach (var entry in buildingDict)
            {
                if (entry.Value.thingType == thingType && entry.Value.level >= 1)
                {
                    if (entry.Value.prodStatus == BuildingStatus.Idle)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Runs through Bind whenever vals changes. The difference between the new cap and the old
        /// max is added to the remaining count, so units already committed stay committed.
        /// </summary>
        private void UpdateVals()
        {
            if (DemoBattleFinished())
            {
                // Example: troopMax 100 and troopRemain 80, with TroopToBattleCap raised to 120,
                // gives a delta of 20, so troopMax becomes 120 and troopRemain 100. The troop
                // count is not clamped.
                int delta = (int)Val(VarType.TroopToBattleCap) - troopMax;
                troopMax = (int)Val(VarType.TroopToBattleCap);
                troopRemain += delta;
                delta = (int)Val(VarType.BsToBattleCap) - bsMax;
                bsMax = (int)Val(VarType.BsToBattleCap);
                // The battleship count is clamped to 0..bsMax. Example: bsMax 5 and bsRemain 4,
                // with the cap lowered to 3, gives delta -2 and bsRemain 2. With bsRemain 1 the
                // same change gives -1, which is clamped to 0.
                bsRemain = Mathf.Clamp(bsRemain + delta, 0, bsMax);
            }
            else
            {
                int delta = 50 - troopMax;
                troopMax = 50;
                troopRemain += delta;
                delta = 5 - bsMax;
                bsMax = 5;
                bsRemain = Mathf.Clamp(bsRemain + delta, 0, bsMax);
            }
        }

        /// <summary>
        /// Resets the remaining troop and battleship counts to their current maximums and sets
        /// unitRemain to 15. Calling it after UpdateVals makes the maximums current.
        /// </summary>
        public void InitTroopNBsRemain()
        {
            troopRemain = troopMax;
            bsRemain = bsMax;
            unitRemain = 15;
        }

        /// <summary>
        /// Requests a new draw-lot list when there is none yet, or when the list's
        /// nextDrawLotListAt has passed on the local clock. The result arrives in a callback, so
        /// usrDrawLotList and sptDrawLot update after this method returns.
        /// </summary>
        public void UpdateDrawLotList()
        {
            if (!is_calling_api)
            {
                // nextDrawLotListAt is converted with TimeService.ToLocalTime before it is
                // compared with DateTime.Now, so both sides use the local clock.
                if (usrDrawLotList == null || Service.TimeService.ToLocalTime(usrDrawLotList.nextDrawLotListAt) <= DateTime.Now)
                {
                    is_calling_api = true;
                    // On the first call, the first CfgDrawLotList in the repository fills
                    // sptDrawLot at once, so the button has a sprite before the server reply
                    // arrives.
                    if (usrDrawLotList == null)
                    {
                        cfgDrawLotList = RepositoryDao<CfgDrawLotList>.GetAll().First().Value;
                        sptDrawLot = cfgDrawLotList.sptButton;
                    }
                    // The callback reads the stored list from ItemService rather than from its own
                    // parameter. When a matching config exists, it replaces cfgDrawLotList and
                    // sptDrawLot.
                    Service.ItemService.DrawLotList((bool status) =>
                    {
                        usrDrawLotList = Service.ItemService.GetUsrDrawLotList();
                        if (usrDrawLotList != null)
                        {
                            cfgDrawLotList = Service.ItemService.GetCfgDrawLotList(usrDrawLotList.cfgDrawLotListId);
                            if (cfgDrawLotList != null)
                            {
                                sptDrawLot = cfgDrawLotList.sptButton;
                            }
                        }
                        // The shared flag is cleared only here, inside the callback, whether or
                        // not a list was found.
                        is_calling_api = false;
                    });
                }
            }
        }

        /// <summary>
        /// With no list config, the first CfgDrawLot in the repository is returned. Otherwise the
        /// entry whose dataId equals the first of drawLotIds is returned. If no entry matches,
        /// FirstOrDefault yields a default pair, so the result is null.
        /// </summary>
        private CfgDrawLot GetFreeDrawLot()
        {
            return cfgDrawLotList == null ? RepositoryDao<CfgDrawLot>.GetAll().First().Value :
                RepositoryDao<CfgDrawLot>.GetAll().FirstOrDefault(e => e.Value.dataId == cfgDrawLotList.drawLotIds[0]).Value;
        }

        /// <summary>
        /// The free draw is available once freeDrawLotAt, converted to local time, is at or before
        /// the current moment.
        /// </summary>
        public bool IsFreeDrawLotAvailable()
        {
            return Service.TimeService.ToLocalTime(freeDrawLotAt) <= DateTime.Now;
        }

        /// <summary>
        /// Refreshes the list first, then sets the free-draw flag, label and minutes. The label is
        /// the localized "Free", or the config's lblButton when a list is loaded and that label is
        /// non-empty.
        /// </summary>
        public void UpdateFreeDrawLot()
        {
            UpdateDrawLotList();

            var drawLot = GetFreeDrawLot();
            if (IsFreeDrawLotAvailable())
            {
                timeLeftForFreeDrawLot = Language.Get("Free");
                minutesToFreeDrawLot = 0;
                freeDrawLot = true;
                if (usrDrawLotList != null && cfgDrawLotList.lblButton != string.Empty)
                {
                    timeLeftForFreeDrawLot = cfgDrawLotList.lblButton;
                }
            }
            else
            {
                // The label is formatted from minutesToFreeDrawLot, which is then set to the
                // minutes left until freeDrawLotAt.
                timeLeftForFreeDrawLot = Helpers.FormatTime(minutesToFreeDrawLot);
                minutesToFreeDrawLot = (Service.TimeService.ToLocalTime(freeDrawLotAt) - DateTime.Now).TotalMinutes;
                freeDrawLot = false;
            }
        }

        /// <summary>
        /// timeLeftForHelp is formatted from minutesToResetHelp, which is then set to the minutes
        /// left until helpResetAt on the local clock.
        /// </summary>
        public void UpdateTimeLeftForHelp()
        {
            timeLeftForHelp = Helpers.FormatTime(minutesToResetHelp);
            minutesToResetHelp = (Service.TimeService.ToLocalTime(helpResetAt) - DateTime.Now).TotalMinutes;
        }

        /// <summary>
        /// Only the first offer in specialOffers supplies the end time. When there are no offers,
        /// timeLeftForDarkTrader keeps its previous text.
        /// </summary>
        public void UpdateDarkTrader()
        {
            if (specialOffers.Count() > 0)
            {
                var endAt = specialOffers.First().Value.endAt;
                timeLeftForDarkTrader = Helpers.FormatTime(Service.TimeService.TimeRemain(endAt).TotalMinutes);
            }
        }

        /// <summary>
        /// Publishes the active schedule and whether one exists. The time-left text is refreshed
        /// only while a schedule is active, and otherwise keeps its previous value.
        /// </summary>
        public void UpdateUsrSchedule()
        {
            activeUsrSchedule = Service.EventService.GetActiveSchedule();
            usrScheduleAvailable = activeUsrSchedule != null;
            if (activeUsrSchedule != null)
            {
                activeUsrSchedule.UpdateTimeLeft();
                timeLeftForUsrSchedule = activeUsrSchedule.timeLeft;
            }
        }

        /// <summary>
        /// Builds a long notice for each current battle in this account's UsrUpdate and displays
        /// them one after another. Each message replaces the previous one, so longNotice ends up
        /// holding the last message built.
        /// </summary>
        public void UpdateLastDefendEvent()
        {
            // Finds the UsrUpdate whose usrGameAccountId equals this document's id. When none
            // exists, FirstOrDefault yields a null Value and nothing is shown.
            var usrUpdate = RepositoryDao<UsrUpdate>.GetAll().FirstOrDefault(e => e.Value.usrGameAccountId == id).Value;
            if (usrUpdate != null)
            {
                foreach (var battleState in usrUpdate.currentBattles)
                {
                    string str = string.Empty;
                    if (battleState.gameState == GameState.Active)
                    {
                        // Active and disconnected battles produce a message only within 15 minutes
                        // of their updatedAt. Example: updated at 10:00, so the message is shown
                        // until 10:15.
                        if (Service.TimeService.ToLocalTime(battleState.updatedAt).Add(new TimeSpan(0, 15, 0)) > DateTime.Now)
                            str = string.Format(Language.Get("{0} is attacking your {1}."), battleState.attackerName, Language.Get(Service.FleetService.GetFleetName(battleState.fleetUnderAttack)));
                    }
                    else if (battleState.gameState == GameState.Disconnected)
                    {
                        if (Service.TimeService.ToLocalTime(battleState.updatedAt).Add(new TimeSpan(0, 15, 0)) > DateTime.Now)
                            str = string.Format(Language.Get("{0} disconnected when attacking your {1}."), battleState.attackerName, Language.Get(Service.FleetService.GetFleetName(battleState.fleetUnderAttack)));
                    }
                    else if (battleState.gameState == GameState.Victory)
                    {
                        // End battle notice.
                        str = string.Format(Language.Get("{0} was defeated by you."), battleState.attackerName);
                    }
                    else if (battleState.gameState == GameState.Defeat)
                    {
                        // End battle notice.
                        str = string.Format(Language.Get("{0} defeated your {1}."), battleState.attackerName, Language.Get(Service.FleetService.GetFleetName(battleState.fleetUnderAttack)));
                    }
                    // Victory and defeat messages have no time limit, and states not listed
                    // produce no message.
                    if (str != string.Empty)
                        DisplayLongNotice(str);
                }
            }
        }

        /// <summary>
        /// Sets the repair countdown from startRepairTime and repairTimeNeeded, which the code
        /// treats as seconds since it divides them by 60 to get minutes. An empty or null repair
        /// list counts as finished.
        /// </summary>
        public void UpdateRepairProgress()
        {
            if (repairList != null && repairList.Count > 0)
            {
                // Example: repairTimeNeeded 600 (10 minutes) with 4 minutes elapsed leaves 6
                // minutes.
                minutesToFinishRepair = (repairTimeNeeded / 60f) - Service.TimeService.TimeElapsed(startRepairTime).TotalMinutes;
                // Continuing the example, the progress is 1 - 6*60/600 = 0.4. Once the elapsed
                // time exceeds the total, the minutes turn negative and the clamp holds progress
                // at 1.
                repairProgress = Mathf.Clamp(1f - (float)(minutesToFinishRepair * 60f / repairTimeNeeded), 0, 1);
                timeToFinishRepair = Helpers.FormatTime(minutesToFinishRepair);
            }
            else
            {
                minutesToFinishRepair = 0;
                repairProgress = 1;
                timeToFinishRepair = String.Empty;
            }
        }

		#region Resource Logic

        /// <summary>
        /// The += goes through the money setter, which uses SetDelayedProperty, and then a change
        /// notification is raised explicitly. The other Add methods follow the same pattern.
        /// </summary>
        public void AddMoney(int val)
        {
            money += val;
            OnPropertyChanged("money");
        }

        public void AddResource1(int val)
        {
            resource1 += val;
            OnPropertyChanged("resource1");
        }

        public void AddResource2(int val)
        {
            resource2 += val;
            OnPropertyChanged("resource2");
        }

        public void AddResource3(int val)
        {
            resource3 += val;
            OnPropertyChanged("resource3");
        }


        /// <summary>
        /// Return calculated from 200, +4 every level up,  + building variations
        /// </summary>
        /// <returns></returns>
		public int EnergyCap()
		{
			// Levels 0 and 1 both give the base of 200 plus energyMaxInc. Above that, 4 per level
			// is added. Example: level 10 with energyMaxInc 20 gives 200 + 40 + 20 = 260.
			if (level <= 1)
				return 200 + energyMaxInc;
			else
				return 200 + level * 4 + energyMaxInc;
		}

		/// <summary>
		/// Re-calculate moneyHourly production,
		/// Calculated from current level of all buildings that add money hourly.
		/// </summary>
		/// <returns></returns>
		public long MoneyHourlyProd()
		{
			// Sums MoneyProd over every TradingFloor at level 1 or more that is not demolished. It
			// then scales the sum by 1 plus MoneyProdMult and by 3600 divided by the production
			// interval.
			long hourlyProd = 0;
			long cdr = 1; // avoid division by 0 error

			foreach (var building in buildingDict)
			{
				var usrBuilding = building.Value;
				// Buildings below level 1, and demolished ones, add nothing and do not change cdr.
				if (usrBuilding.thingType == ThingType.TradingFloor && usrBuilding.level >= 1 && usrBuilding.status != BuildingStatus.Demolished)
                {
					hourlyProd += (long)usrBuilding.currentLevel.vals[VarType.MoneyProd];
					// cdr is overwritten rather than combined, so the last matching building in
					// dictionary order sets the interval for the whole sum. If nothing matches,
					// cdr stays 1 and the sum stays 0.
					cdr = (long)usrBuilding.currentLevel.vals[VarType.ProductionCdr];
				}
			}

            // Example: two floors producing 10 and 20, with ProductionCdr 60 and MoneyProdMult
            // 0.5, give 30 * 1.5 * 60 = 2700. The cast to long truncates any fraction.
            return (long)(hourlyProd * (1d + Val(VarType.MoneyProdMult)) * (3600f / cdr));
        }

		/// <summary>
		/// Check func MoneyHourlyProd comment for how it works
		/// </summary>
		/// <returns></returns>
		public long Res1HourlyProd()
		{
			// Same calculation as MoneyHourlyProd, but it uses PowerMultiplier buildings with
			// Res1Prod and Res1ProdMult.
			long hourlyProd = 0;
			long cdr = 1; // avoid division by 0 error

			foreach (var building in buildingDict)
			{
				var usrBuilding = building.Value;
				if (usrBuilding.thingType == ThingType.PowerMultiplier && usrBuilding.level >= 1 && usrBuilding.status != BuildingStatus.Demolished)
                {
					hourlyProd += (long)usrBuilding.currentLevel.vals[VarType.Res1Prod];
					cdr = (long)usrBuilding.currentLevel.vals[VarType.ProductionCdr];
				}
			}
            return (long)(hourlyProd * (1d + Val(VarType.Res1ProdMult)) * (3600f / cdr));
        }

		/// <summary>
		/// Check func MoneyHourlyProd comment for how it works
		/// </summary>
		/// <returns></returns>
		public long Res2HourlyProd()
		{
			// Same calculation as MoneyHourlyProd, but it uses OreMultiplier buildings with
			// Res2Prod and Res2ProdMult.
			long hourlyProd = 0;
			long cdr = 1; // avoid division by 0 error

			foreach (var building in buildingDict)
			{
				var usrBuilding = building.Value;
				if ((usrBuilding.thingType == ThingType.OreMultiplier) && usrBuilding.level >= 1 && usrBuilding.status != BuildingStatus.Demolished)
                {
					hourlyProd += (long)usrBuilding.currentLevel.vals[VarType.Res2Prod];
					cdr = (long)usrBuilding.currentLevel.vals[VarType.ProductionCdr];
				}
			}

            return (long)(hourlyProd * (1d + Val(VarType.Res2ProdMult)) * (3600f / cdr));
        }

		/// <summary>
		/// Check func MoneyHourlyProd comment for how it works
		/// </summary>
		/// <returns></returns>
		public long Res3HourlyProd()
		{
			// Same calculation as MoneyHourlyProd, but it uses DarkMatterMultiplier buildings with
			// Res3Prod and Res3ProdMult.
			long hourlyProd = 0;
			long cdr = 1; // avoid division by 0 error

			foreach (var building in buildingDict)
			{
				var usrBuilding = building.Value;
				if ((usrBuilding.thingType == ThingType.DarkMatterMultiplier) && usrBuilding.level >= 1 && usrBuilding.status != BuildingStatus.Demolished)
                {
					hourlyProd += (long)usrBuilding.currentLevel.vals[VarType.Res3Prod];
					cdr = (long)usrBuilding.currentLevel.vals[VarType.ProductionCdr];
				}
			}

            return (long)(hourlyProd * (1d + Val(VarType.Res3ProdMult)) * (3600f / cdr));
        }

        public long MoneyCap()
        {
            // Every cap here is the base value times 1 plus its multiplier, truncated by the cast.
            // Example: MoneyCap 10000 with MoneyCapMult 0.2 gives 12000. A missing base value
            // makes the cap 0.
            return (long)(this.Val(VarType.MoneyCap) * (1 + this.Val(VarType.MoneyCapMult)));
        }

		public long Res1Cap()
        {
            return (long)(this.Val(VarType.Res1Cap) * (1d + this.Val(VarType.Res1CapMult)));
        }

		public long Res2Cap()
        {
            return (long)(this.Val(VarType.Res2Cap) * (1d + this.Val(VarType.Res2CapMult)));
        }

		public long Res3Cap()
        {
            return (long)(this.Val(VarType.Res3Cap) * (1d + this.Val(VarType.Res3CapMult)));
        }

		public int CargoCap()
        {
            // Cargo capacity uses the same base-times-multiplier rule. UpdateQuest skips smuggling
            // quests when this returns 0 or less.
            return (int)(this.Val(VarType.CargoCap) * (1d + this.Val(VarType.CargoCapMult)));
        }

        public int VaultMoneyCap()
        {
            // All four vault caps share the single VaultCapMult, each applied to its own base
            // value.
            return (int)(this.Val(VarType.VaultMoneyCap) * (1d + this.Val(VarType.VaultCapMult)));
        }

        public int VaultRes1Cap()
        {
            return (int)(this.Val(VarType.VaultRes1Cap) * (1d + this.Val(VarType.VaultCapMult)));
        }

        public int VaultRes2Cap()
        {
            return (int)(this.Val(VarType.VaultRes2Cap) * (1d + this.Val(VarType.VaultCapMult)));
        }

        public int VaultRes3Cap()
        {
            return (int)(this.Val(VarType.VaultRes3Cap) * (1d + this.Val(VarType.VaultCapMult)));
        }

		public double TravelCostMult()
        {
            // Example: TravelSpdMult 0.25 gives a cost multiplier of 0.75. With no TravelSpdMult
            // entry, the result is 1.
            return 1d - Val(VarType.TravelSpdMult);
        }

        public double Val(VarType varType)
        {
			// A null dictionary and a missing key both give 0, so callers can multiply by 1 +
			// Val(...) without any guard.
			var val = this._vals != null ? this._vals.GetValueOrDefault(varType, 0): 0; 

            return val;
        }

        #endregion

        /// <summary>
        /// Counts battleship entries in shipDict, not their stacks. Entries with a stack of 0 still
        /// count.
        /// </summary>
        public int BattleshipTypes()
        {
            int count = 0;
            foreach (var us in shipDict)
            {
                if ((us.Value.classType & CharacterClass.Battleship) > 0)
                    count += 1;
            }

            return count;
        }


#region mail


        public void AddNewMail()
        {
            // The increment goes through the newMails setter, and the notification is then raised
            // explicitly.
            ++newMails;
            OnPropertyChanged("newMails");
        }

        #endregion



        /// <summary>
        /// planet Id 별 count 를 확인하여 count 보다 높으면 클리어로 간주
        /// </summary>
        /// <returns>The planet finished.</returns>
        public bool IsEventStageCleared(int stageIndex, Atlas.UsrSchedule usrSchedule)
        {
            // 이벤트 기간이 지나서 단계가 초기화 되었는지 확인
            if (usrSchedule != null && usrSchedule.rankStatus == EventStatus.RankStarted && usrSchedule.rankStartAt > eventStageUpdateAt)
                unlockedstageInEvent = 0;

            // Before comparing, unlockedstageInEvent is reset to 0 through its setter if the
            // schedule's ranking started after eventStageUpdateAt. A stage counts as cleared when
            // unlockedstageInEvent is greater than its index. Example: with 3, stages 0 to 2 are
            // cleared.
            return unlockedstageInEvent > stageIndex;
        }


        /// <summary>
        /// Stage progress per planet is stored as a count. A stage is cleared when that count
        /// exceeds its index. An unknown planet, or a null dictionary, gives false.
        /// </summary>
        public bool IsStageCleared(int stageIndex, string planetId)
        {
            if (unlockedstageInPlanets != null && unlockedstageInPlanets.ContainsKey(planetId))
            {
                return unlockedstageInPlanets[planetId] > stageIndex;
            }
            return false;
        } 

        public bool ShouldShowOneTimeRewardOfPlanet(string stageId)
        {
            var cfgPlanet = Service.MapService.GetCfgPlanet(currentPlanetId);
            // Uses the config of currentPlanetId, not of the stage's own planet. The result is
            // true when that planet has a one-time reward bundle, stageId is its last stage, and
            // exactly that last stage is unlocked but not yet cleared. Example: 5 stages with a
            // count of 4 gives 4 + 1 == 5.
            return cfgPlanet.oneTimeRewardBundleId != string.Empty && unlockedstageInPlanets.ContainsKey(cfgPlanet.repoId) && stageId == cfgPlanet.stages.Last() && unlockedstageInPlanets[cfgPlanet.repoId] + 1 == cfgPlanet.stages.Length;
        }

        public bool IsAllPlanetStagesCleared(CfgPlanet cfgPlanet)
        {
            // A planet is fully cleared when its count reaches the number of its stages. Example:
            // 5 stages need a count of 5 or more.
            return unlockedstageInPlanets.ContainsKey(cfgPlanet.repoId) && unlockedstageInPlanets[cfgPlanet.repoId] >= cfgPlanet.stages.Length;
        }

        public bool IsRequiredPlanetCleared(Atlas.CfgPlanet targetPlanet)
        {
            // A target without a requiredPlanet is always reachable. Otherwise the required
            // planet's config is loaded, and every one of its stages must be cleared.
            if (targetPlanet.requiredPlanet == string.Empty)
                return true;
            else
            {
                var requiredPlanet = RepositoryDao<Atlas.CfgPlanet>.Get(targetPlanet.requiredPlanet);
                return unlockedstageInPlanets.ContainsKey(requiredPlanet.repoId) && unlockedstageInPlanets[requiredPlanet.repoId] >= requiredPlanet.stages.Length;
            }
        }

        /// <summary>
        /// Applies the same event reset as IsEventStageCleared. A stage is unlocked when
        /// unlockedstageInEvent is at least its index. Example: with 3, stage 3 is unlocked but not
        /// cleared.
        /// </summary>
        public bool IsEventStageUnlock(int stageIndex, Atlas.UsrSchedule usrSchedule)
        {
            // 이벤트 기간이 지나서 단계가 초기화 되었는지 확인
            if (usrSchedule != null && usrSchedule.rankStatus == EventStatus.RankStarted && usrSchedule.rankStartAt > eventStageUpdateAt)
                unlockedstageInEvent = 0;

            return unlockedstageInEvent >= stageIndex;
        }

        public bool IsStageUnlock(int stageIndex, string planetId)
        {
            if (unlockedstageInPlanets != null && unlockedstageInPlanets.ContainsKey(planetId))
            {
                return unlockedstageInPlanets[planetId] >= stageIndex;
            }
            // A planet with no recorded progress unlocks only its first stage, index 0.
            return stageIndex == 0;
        }

        public bool IsAnyShipCanStarUp()
        {
            IEnumerable<CfgShip> cfgShips = RepositoryDao<CfgShip>.GetAll().Values;
            // Only configs whose classType is exactly BsTank, BsSpeeder or BsRanger are
            // considered. The first one that can star up ends the search.
            cfgShips = cfgShips.Where(e => e.classType == CharacterClass.BsTank || e.classType == CharacterClass.BsSpeeder || e.classType == CharacterClass.BsRanger);
            foreach (CfgShip cfgShip in cfgShips)
            {
                if (IfShipCanStarUp(cfgShip))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// For an owned ship, the decision is passed to the ship's CanStartUp. For one not owned,
        /// the shards held must reach the amount needed to unlock it at 1 star. A missing shard
        /// entry counts as 0.
        /// </summary>
        public bool IfShipCanStarUp(CfgShip cfgShip)
        {
            if (shipDict.ContainsKey(cfgShip.repoId))
            {
                return shipDict[cfgShip.repoId].CanStartUp(this);
            }
            else
            {
                int shardInInventory = consumableDict.GetValueOrDefault(cfgShip.shardId, 0);
                if(shardInInventory >= cfgShip.UnlockShardCount(1)) //요구 갯수에 부족하지 않다면
                {
                    return true;
                }
            }
            return false;
        }

        
        /// <summary>
        /// Considers the same three battleship classes, but only ships already owned, and reads
        /// each ship's canLevelUp.
        /// </summary>
        public bool IsAnyShipCanLevelUp()
        {
            IEnumerable<CfgShip> cfgShips = RepositoryDao<CfgShip>.GetAll().Values;
            cfgShips = cfgShips.Where(e => e.classType == CharacterClass.BsTank || e.classType == CharacterClass.BsSpeeder || e.classType == CharacterClass.BsRanger);
            foreach (CfgShip cfgShip in cfgShips)
            {
                if (shipDict.ContainsKey(cfgShip.repoId) && shipDict[cfgShip.repoId].canLevelUp)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every entry in equipmentDict for canLevelUp, whatever its thing type.
        /// </summary>
        public bool IsAnyCrewCanLevelUp()
        {
            foreach(var entry in equipmentDict)
            {
                if (entry.Value.canLevelUp)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only equipment configs with ThingType.Crew are considered. Each one is decided by
        /// IsCrewCanStarUp.
        /// </summary>
        public bool IsAnyCrewCanStarUp()
        {
            IEnumerable<CfgEquipment> cfgEquipments = RepositoryDao<CfgEquipment>.GetAll().Values;
            cfgEquipments = cfgEquipments.Where(e => e.thingType == ThingType.Crew);
            foreach (CfgEquipment cfg in cfgEquipments)
            {
                if (IsCrewCanStarUp(cfg))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same rule as IfShipCanStarUp, applied to equipment: an owned piece decides through
        /// CanStartUp, and an unowned one needs enough shards for 1 star.
        /// </summary>
        public bool IsCrewCanStarUp(CfgEquipment cfgEquipment)
        {
            if (equipmentDict.ContainsKey(cfgEquipment.repoId))
            {
                return equipmentDict[cfgEquipment.repoId].CanStartUp(this);
            }
            else
            {
                int shardInInventory = consumableDict.GetValueOrDefault(cfgEquipment.shardId, 0);
                if (shardInInventory >= cfgEquipment.UnlockShardCount(1)) //요구 갯수에 부족하지 않다면
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both conditions must hold: at least one battleship-flagged ship has a positive stack,
        /// and at least one ship without those flags has a positive stack.
        /// </summary>
        public bool IsBSNTroopsAvailableForBattle()
        {
            bool bsAvailable = false;
            bool troopsAvailable = false;
            foreach(var entry in shipDict)
            {
                var ship = entry.Value;
                if ((ship.classType & CharacterClass.Battleship) > 0)
                {
                    if (ship.stack > 0)
                        bsAvailable = true;
                }
                else
                { 
                    if (ship.stack > 0)
                        troopsAvailable = true;
                }
            }

            return bsAvailable && troopsAvailable;
        }

        /// <summary>
        /// The shield is on while shieldEndAt, converted to local time, lies in the future.
        /// </summary>
        public bool IsShieldOn()
        {
            var shieldEndAt = Service.TimeService.ToLocalTime(this.shieldEndAt);
            return shieldEndAt > DateTime.Now;
        }

        /// <summary>
        /// While the shield is on, the label shows the formatted minutes remaining. Otherwise it
        /// shows the localized "Off".
        /// </summary>
        public void UpdateShield()
        {
            var shieldEndAt = Service.TimeService.ToLocalTime(this.shieldEndAt);

            if (shieldEndAt > DateTime.Now)
            {
                timeLeftForShield = Helpers.FormatTime((shieldEndAt - DateTime.Now).TotalMinutes);
            }
            else
            {
                timeLeftForShield = Language.Get("Off");
            }
        }

        public bool IsResearchInProgress()
        {
            if (researchInProgress == null)
                return false;

            foreach(var id in researchInProgress)
            {
                // Returns true as soon as any id in researchInProgress is not a key of
                // regularQuests. An empty list gives false.
                if (regularQuests.ContainsKey(id) == false)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the countdown label for an IAP package, or empties it. A package with a timeLimit
        /// counts down from stampUpdatedAt once stampPt reaches reqStampPt. A package without one
        /// counts down to availableTo, but only when that is under 30 days away.
        /// </summary>
        public void UpdateTimeLimitedOffer(CfgIapPackage cfgIapPackage)
        {
            if (cfgIapPackage.timeLimit > 0)
            {
                if (stampPt >= cfgIapPackage.reqStampPt)
                {
                    // timeLimit is added in seconds to stampUpdatedAt before the local-time
                    // conversion. Example: 86400 gives a countdown ending one day after the stamp
                    // update.
                    var timeLimitAt = Service.TimeService.ToLocalTime(stampUpdatedAt.AddSeconds(cfgIapPackage.timeLimit));
                    double minutesToEnd = (timeLimitAt - DateTime.Now).TotalMinutes;
                    timeLeftForTimeLimitedOffer = Helpers.FormatTime(minutesToEnd);
                    return;
                }
            }
            else if (DateTime.Now < cfgIapPackage.availableTo)
            {
                double minutesToEnd = (cfgIapPackage.availableTo - DateTime.Now).TotalMinutes;
                // 30 * 24 * 60 = 43200 minutes, which is 30 days. A package ending later than that
                // shows no countdown.
                if (minutesToEnd < 30 * 24 * 60)
                {
                    timeLeftForTimeLimitedOffer = Helpers.FormatTime(minutesToEnd);
                    return;
                }
            }
            // Reached when no branch above returned, for example when stamp points are too low or
            // availableTo has passed. The label is then cleared.
            timeLeftForTimeLimitedOffer = string.Empty;
        }

        /// <summary>
        /// Both ref counters are reset to 0 first, so values passed in are discarded. Each ship's
        /// repairing count is added to the battleship total or the troop total, by the Battleship
        /// flag.
        /// </summary>
        public void CountRepairing(ref int bsRepairCount, ref int troopRepairCount)
        {
            bsRepairCount = 0;
            troopRepairCount = 0;

            foreach (var entry in shipDict)
            {
                var ship = entry.Value;
                if ((ship.classType & CharacterClass.Battleship) > 0)
                {
                    if (ship.repairing > 0)
                    {
                        bsRepairCount += ship.repairing;
                    }
                }
                else
                {
                    if (ship.repairing > 0)
                    {
                        troopRepairCount += ship.repairing;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any stage of type Mining1, Mining2, Explore1 or Explore2 has started.
        /// </summary>
        public bool HasMiningFinished()
        {
            foreach (var stageEntry in stageDict)
            {
                UsrStage stage = stageEntry.Value;
                if (stage.stageType == FleetType.Mining1 || stage.stageType == FleetType.Mining2 || stage.stageType == FleetType.Explore1 || stage.stageType == FleetType.Explore2)
                {
                    if (stage.started)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        

        /// <summary>
        /// Energy가 가득찰때까지 걸리는 시간 (seconds)
        /// </summary>
        /// <returns>The energy in seconds.</returns>
        public int FullEnergyInSeconds()
        {
            // The game config is the first CfgGame in the repository. An energyCdr of 0 or less is
            // replaced by 1 to avoid dividing by zero.
            var cfgGame = RepositoryDao<CfgGame>.GetAll().First().Value;
            var timeToFull = (int)((EnergyCap() - energy) / (cfgGame.energyCdr > 0 ? cfgGame.energyCdr : 1));

            // Energy above the cap makes the difference negative, and that is reported as 0.
            // Example: cap 260, energy 250 and energyCdr 5 give 2.
            return timeToFull >= 0 ? timeToFull : 0;
        }

        /// <summary>
        /// Duplicate ids are ignored. The notification is raised only when the list actually grows.
        /// </summary>
        public void AddUsrFleetPos(string usrFleetPosId)
        {
            if (!_movingFleetPosIds.Contains(usrFleetPosId))
            {
                _movingFleetPosIds.Add(usrFleetPosId);
                OnPropertyChanged("movingFleetPosIds");
            }
        }

        /// <summary>
        /// Removing an id that is not in the list does nothing and raises no notification.
        /// </summary>
        public void RemoveUsrFleetPos(string usrFleetPosId)
        {
            if (_movingFleetPosIds.Contains(usrFleetPosId))
            {
                _movingFleetPosIds.Remove(usrFleetPosId);
                OnPropertyChanged("movingFleetPosIds");
            }
        }

        /// <summary>
        /// Assigns the field and notifies unconditionally, so showing the same message twice still
        /// raises the change event both times.
        /// </summary>
        public void DisplayLongNotice(string message)
        {
            _longNotice = message;
            OnPropertyChanged("longNotice");
        }

        /// <summary>
        /// Works like DisplayLongNotice, but for the short notice.
        /// </summary>
        public void DisplayShortNotice(string message)
        {
            _notice = message;
            OnPropertyChanged("notice");
        }

        /// <summary>
        /// Despite its name, this sets selectedAdvQuest, not recommendedQuest. The notification is
        /// raised for selectedAdvQuest.
        /// </summary>
        public void SetRecommendedQuest(UsrQuest usrQuest)
        {
            _selectedAdvQuest = usrQuest;
            OnPropertyChanged("selectedAdvQuest");
        }

        public bool DemoBattleFinished()
        {
                return true;
        }

        /// <summary>
        /// Owned mass is counted first: a Mothership adds its mass once, and every other ship adds
        /// mass times stack. Stage slot stacks are then added on top, so a ship assigned to a
        /// counted stage contributes both through shipDict and through the slot.
        /// </summary>
        public int TotalMass()
        {
            int totalMass = 0;
            foreach (var usrShip in shipDict)
            {
                // A Mothership's stack is ignored, and any other ship with a stack of 0 or less
                // adds nothing.
                if(usrShip.Value.classType == CharacterClass.Mothership)
                {
                    totalMass += usrShip.Value.mass;
                }
                else
                {
                    if(usrShip.Value.stack > 0)
                    {
                        totalMass += usrShip.Value.mass * usrShip.Value.stack;
                    }
                }                    
            }
            foreach (var stageEntry in stageDict)
            {
                UsrStage stage = stageEntry.Value;
                if (stage.stageType == FleetType.Offense1)
                    continue;
                // Offense1 is always skipped. Mothership and Defense1 stages, and any unstarted
                // stage, add ship mass times slot stack.
                if(stage.stageType == FleetType.Mothership || stage.stageType == FleetType.Defense1 || stage.started == false)
                {
                    // Slots are matched by position: cfgShipList[idx] pairs with stack[idx].
                    // Example: a slot holding 4 of a ship with mass 3 adds 12.
                    for(int idx=0; idx<stage.cfgShipList.Length; idx++)
                    {
                        string cfgShipId = stage.cfgShipList[idx];
                        if(shipDict.ContainsKey(cfgShipId))
                        {
                            UsrShip usrShip = shipDict[cfgShipId];
                            // Mothership entries are skipped in stage slots, and so are ids
                            // missing from shipDict and slots with a stack of 0 or less.
                            if (usrShip.classType != CharacterClass.Mothership && stage.stack[idx] > 0)
                            {
                                totalMass += usrShip.mass * stage.stack[idx];
                            }
                        }                        
                    }
                }
            }
            return totalMass;
        }

        public float MothershipSpeedMult()
        {
            int totalMass = TotalMass();
            // The multiplier is the mass raised to the power 0.1, floored at 1, so light fleets
            // are not sped up. Example: mass 1024 gives 2 and a result of 5 / 2 = 2.5. Mass 0
            // gives 0, which is floored to 1, and a result of 5.
            float speedMult = Mathf.Max(1f, (float)Math.Pow(totalMass, 0.1f));
            return 5 / speedMult;
        }

       
        /// <summary>
        /// Starts at 10 and keeps the lowest multiplier among the stage's ships present in
        /// shipDict. A ship with star 0 uses the troop multiplier for its grade, and any other ship
        /// uses the battleship multiplier for its star. A missing stage returns 10.
        /// </summary>
        public float StageSpeedMult(string fleetType)
        {
            float speedMult = 10;
            if (stageDict.ContainsKey(fleetType))
            {
                UsrStage stage =  stageDict[fleetType];
                foreach (string UsrShipRepoId in stage.cfgShipList)
                {
                    if (shipDict.ContainsKey(UsrShipRepoId))
                    {
                        UsrShip usrShip = shipDict[UsrShipRepoId];
                        if (usrShip.star == 0)
                            speedMult = Mathf.Min(speedMult, Model.Item.UsrShip.TroopSpeedMult(usrShip.cfgShip.grade));
                        else
                            speedMult = Mathf.Min(speedMult, Model.Item.UsrShip.BsSpeedMult(usrShip.star));
                    }
                }
            }
            return speedMult;            
        }

        /// <summary>
        /// Reads vals directly with a default of 0 and truncates to int. Unlike Val, it does not
        /// check whether vals is null.
        /// </summary>
        public int Cargo2Used()
        {
            return (int)vals.GetValueOrDefault(VarType.Cargo2Used, 0);
        }

        public int Cargo2Cap()
        {
            return (int)vals.GetValueOrDefault(VarType.Cargo2Size, 0);
        }

        public void UpdateTimeLeftForFire()
        {
            // status is compared with enum names through ToString, so a stored status has to match
            // ShipStatus names exactly.
            if (status == ShipStatus.FightingFire.ToString())
            {
                minutesToFinishFire = Service.TimeService.TimeRemain(statusEndAt).TotalMinutes;
                timeLeftForFire = Helpers.FormatTime(minutesToFinishFire);
                CfgGame cfgGame = RepositoryDao<CfgGame>.Get("1");
                // The progress is the elapsed share of fireFightingInSec from config id "1".
                // Example: 300 seconds with 2 minutes left gives 1 - 120/300 = 0.6.
                fireProgress =  1 - (float)(minutesToFinishFire * 60f / cfgGame.fireFightingInSec);
            }
            else if (status == ShipStatus.OnFire.ToString())
            {
                // While on fire but not yet being fought, the full duration is shown as minutes
                // remaining, with progress 0 and no label.
                CfgGame cfgGame = RepositoryDao<CfgGame>.Get("1");
                minutesToFinishFire = cfgGame.fireFightingInSec / 60f;
                timeLeftForFire = string.Empty;
                fireProgress = 0;
            }
            else
            {
                minutesToFinishFire = 0;
                timeLeftForFire = string.Empty;
                fireProgress = 1;
            }
        }

        public override void UpdateRepository()
        {
            // The account adds itself first, then each child document in its dictionaries gets its
            // own UpdateRepository call.
            RepositoryDao<UsrGameAccount>.AddIfNotExist(this);

            // Every dictionary iterated below must be non-null when this runs, since foreach over
            // a null collection throws.
            foreach (var entry in equipmentDict)
                entry.Value.UpdateRepository();

            foreach (var entry in shipDict)
                entry.Value.UpdateRepository();

            foreach (var entry in friendDict)
                entry.Value.UpdateRepository();

            foreach (var entry in buildingDict)
                entry.Value.UpdateRepository();

            foreach (var entry in thingDict)
                entry.Value.UpdateRepository();

            foreach (var entry in stageDict)
                entry.Value.UpdateRepository();

            foreach (var entry in planetVals)
                entry.Value.UpdateRepository();

            foreach (var entry in regularQuests)
                entry.Value.UpdateRepository();

            foreach (var entry in adventureQuests)
                entry.Value.UpdateRepository();

            foreach (var entry in modifierDict)
                entry.Value.UpdateRepository();

            foreach (var entry in dailyQuests)
                entry.Value.UpdateRepository();
        }

        void _unusedMethod()
        {
            Dictionary<string, UsrGameAccount> unused = new Dictionary<string, UsrGameAccount>();

            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrEquipment>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrEquipment>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrShip>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrShip>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UserFriendLink>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UserFriendLink>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, int>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, int>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<VarType, double>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<EquipmentSlot, string>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<EquipmentSlot, string>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrBuilding>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrBuilding>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrThing>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrThing>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrStage>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrStage>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrRewardVal>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrRewardVal>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrQuest>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrQuest>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<UITutorialHint.Hint, int>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<UITutorialHint.Hint, int>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, DateTime>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, DateTime>(null, null);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrModifier>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrModifier>(null, null);

            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrEquipment>(new Dictionary<string, UsrEquipment>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrShip>(new Dictionary<string, UsrShip>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UserFriendLink>(new Dictionary<string, UserFriendLink>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, int>(new Dictionary<string, int>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<EquipmentSlot, string>(new Dictionary<EquipmentSlot, string>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrBuilding>(new Dictionary<string, UsrBuilding>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrThing>(new Dictionary<string, UsrThing>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrStage>(new Dictionary<string, UsrStage>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrRewardVal>(new Dictionary<string, UsrRewardVal>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrQuest>(new Dictionary<string, UsrQuest>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<UITutorialHint.Hint, int>(new Dictionary<UITutorialHint.Hint, int>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, DateTime>(new Dictionary<string, DateTime>());
            RepositoryDao<UsrGameAccount>.DeleteDictionary<string, UsrModifier>(new Dictionary<string, UsrModifier>());
        }

        public class UsrSpyInfo : UsrDoc
        {
            void _unusedMethod()
            {
                Dictionary<string, UsrSpyInfo> unused = new Dictionary<string, UsrSpyInfo>();
                RepositoryDao<UsrSpyInfo>.MergeDictionary<string, UsrStage>(null, null);
                RepositoryDao<UsrSpyInfo>.MergeNonCbDictionary<string, UsrStage>(null, null);
                RepositoryDao<UsrSpyInfo>.DeleteDictionary<string, UsrStage>(new Dictionary<string, UsrStage>());
                RepositoryDao<UsrSpyInfo>.MergeDictionary<string, UsrShip>(null, null);
                RepositoryDao<UsrSpyInfo>.MergeNonCbDictionary<string, UsrShip>(null, null);
                RepositoryDao<UsrSpyInfo>.DeleteDictionary<string, UsrShip>(new Dictionary<string, UsrShip>());
            }
        }
    }
}
