using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Model;
using Model.Atlas;
using Model.Battle;
using Model.Farm;
using Model.Game;
using Model.Item;
using Model.Multiplayer;
using Model.Selreza;
using Model.SubMap;
using UnityEngine;

namespace Service
{
    /// <summary>
    /// The player's account: the boot and login flow (master server, version, config data, login),
    /// the account's documents and the values derived from them, and the account requests. The
    /// API is static; instance only carries the bindable status text and the accounts found by
    /// RetrieveAccounts. Every request sets status before sending and updates it from the reply.
    /// </summary>
    public class GameAccountService : BaseService
    {
        static GameAccountService _instance;
        public static GameAccountService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameAccountService();
                }
                return _instance;
            }
        }

        string _status;
        public string status
        {
            get { return _status ?? (_status = string.Empty); }
            set { SetProperty(ref _status, value, () => status); }
        }

        UsrAccount[] _snaAccounts = new UsrAccount[0];
        /// <summary>
        /// The accounts attached to the social ids of the last RetrieveAccounts (name, id, udId).
        /// </summary>
        public UsrAccount[] snaAccounts
        {
            get { return _snaAccounts; }
            set { SetProperty(ref _snaAccounts, value, () => snaAccounts); }
        }

        /// <summary>
        /// True once a login succeeded in this run.
        /// </summary>
        public static bool loginDone;

        public static event Action onLoginDone;

        /// <summary>
        /// Raised with the hint's name when a tutorial hint ends.
        /// </summary>
        public static event Action<string> onHintEnded;

        #region boot and login

        /// <summary>
        /// Contacts the master server, checks the version and loads the config data, then logs in
        /// when an account is stored on this device. Succeeds without logging in when there is no
        /// account yet; the caller then checks HasRegisteredAccount.
        /// </summary>
        public static void LoginFlow(Action<bool> callback)
        {
            Action<bool> done = (b) =>
            {
                if (callback != null)
                {
                    callback(b);
                }
            };

            ConnectServer((connected) =>
            {
                if (!connected)
                {
                    done(false);
                    return;
                }

                // Under maintenance the callers open the notice instead of retrying.
                if (Connector.Instance.serverStatus == 0)
                {
                    instance.status = Language.Get("Maintenance");
                    done(false);
                    return;
                }

                VersionCheck((versionOk) =>
                {
                    if (!versionOk)
                    {
                        done(false);
                        return;
                    }

                    LoadData((loaded) =>
                    {
                        if (!loaded)
                        {
                            done(false);
                            return;
                        }

                        if (HasRegisteredAccount())
                        {
                            Login(done);
                        }
                        else
                        {
                            done(true);
                        }
                    });
                });
            });
        }

        public static void ConnectServer(Action<bool> callback)
        {
            instance.status = Language.Get("Connecting...");
            Connector.Instance.ContactMasterServer((b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        public static void VersionCheck(Action<bool> callback)
        {
            instance.status = "Version Check";
            Connector.Instance.VersionCheck((b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        /// <summary>
        /// Loads the config data through the data view, showing DataService's progress as status.
        /// </summary>
        static void LoadData(Action<bool> callback)
        {
            PropertyChangedEventHandler mirror = (sender, e) =>
            {
                if (e.PropertyName == "status")
                {
                    instance.status = DataService.instance.status;
                }
            };
            DataService.instance.PropertyChanged += mirror;

            instance.status = "Loading";
            DataService.instance.LoadFromView((b) =>
            {
                DataService.instance.PropertyChanged -= mirror;
                instance.status = b ? "Loading...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        /// <summary>
        /// Asks for the config data version record, whose time stamps tell which config types
        /// changed on the server.
        /// </summary>
        public static void GetConfigDataVersion(Action<bool> callback)
        {
            instance.status = "Config Data Version";
            Connector.Instance.GetObjects<ConfigDataVersion>("by_ver", "1", (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        /// <summary>
        /// Registers a new account on the server stored under "serverId". The Connector saves the
        /// uid, name and password; the callers log in afterwards.
        /// </summary>
        public static void Register(string name, string pw, Action<bool> callback)
        {
            instance.status = "Register";
            Connector.Instance.RegisterUser(name, pw, PlayerPrefs.GetString("serverId", string.Empty), (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        /// <summary>
        /// Logs in with the stored uid and password. The reply brings the account's documents.
        /// On success the socket connects and onLoginDone is raised before the callback.
        /// </summary>
        public static void Login(Action<bool> callback)
        {
            instance.status = "Login";
            Connector.Instance.Login((b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (b)
                {
                    loginDone = true;
                    // The socket service subscribes when first used: it listens before the socket
                    // connects, so the server's first "connection ID" is not dropped.
                    SocketService socketService = SocketService.instance;
                    Connector.Instance.ConnectWebSocket();
                    if (onLoginDone != null)
                    {
                        onLoginDone();
                    }
                }
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        public static bool HasRegisteredAccount()
        {
            return PlayerPrefs.GetString(Constant.Url() + "uid", string.Empty) != string.Empty;
        }

        public static CfgServer[] GetCfgServers()
        {
            return RepositoryDao<CfgServer>.GetAll().Values.ToArray();
        }

        #endregion

        #region account documents

        /// <summary>
        /// The stored uid, which is the id of the UsrAccount; empty before registration.
        /// </summary>
        public static string GetUsrAccountId()
        {
            return PlayerPrefs.GetString(Constant.Url() + "uid", string.Empty);
        }

        /// <summary>
        /// Null until the login has brought the account's documents.
        /// </summary>
        public static UsrAccount GetUsrAccount()
        {
            string uid = GetUsrAccountId();
            if (uid == string.Empty)
            {
                return null;
            }
            return RepositoryDao<UsrAccount>.Get(uid);
        }

        /// <summary>
        /// The game account the UsrAccount points at. Other players' game accounts may be in the
        /// same repository, so the id is taken from the UsrAccount. Null before login.
        /// </summary>
        public static UsrGameAccount GetUsrGameAccount()
        {
            string id = GetUsrGameAccountId();
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            return RepositoryDao<UsrGameAccount>.Get(id);
        }

        public static string GetUsrGameAccountId()
        {
            UsrAccount ua = GetUsrAccount();
            return ua != null ? ua.usrGameAccountId : string.Empty;
        }

        public static string GetUsrGameAccountPlayerId()
        {
            return GetUsrGameAccount().playerId;
        }

        /// <summary>
        /// The main hero's ship; null when there is none.
        /// </summary>
        public static UsrShip GetCurrentUsrShip()
        {
            UsrGameAccount acc = GetUsrGameAccount();
            if (acc == null || string.IsNullOrEmpty(acc.mainHeroId))
            {
                return null;
            }
            if (acc.shipDict.ContainsKey(acc.mainHeroId))
            {
                return acc.shipDict[acc.mainHeroId];
            }
            return RepositoryDao<UsrShip>.Get(acc.mainHeroId);
        }

        public static Dictionary<string, UsrBuilding> GetUsrBuildings()
        {
            return GetUsrGameAccount().buildingDict;
        }

        #endregion

        #region account values

        static CfgGame GetCfgGame()
        {
            return RepositoryDao<CfgGame>.GetAll().FirstOrDefault().Value;
        }

        public static double GetAttribute(VarType varType)
        {
            return GetUsrGameAccount().Val(varType);
        }

        /// <summary>
        /// Multiplies every build, research and production time.
        /// </summary>
        public static float TimeFactor
        {
            get { return GetCfgGame().timeFactor; }
        }

        public static int GetCurrentLevel()
        {
            return GetUsrGameAccount().level;
        }

        public static int GetCurrentMight()
        {
            return (int)GetUsrGameAccount().Val(VarType.Might);
        }

        public static int PvpLevelLock
        {
            get { return GetCfgGame().pvpLevelLock; }
        }

        public static bool IsPvpUnlocked
        {
            get { return GetCurrentLevel() >= PvpLevelLock; }
        }

        /// <summary>
        /// Alliances open at the same level as PvP.
        /// </summary>
        public static bool IsAllianceEnabled()
        {
            return IsPvpUnlocked;
        }

        /// <summary>
        /// The stage's own cost, or the game's cost per battle when no stage is given.
        /// </summary>
        public static int EnergyPerBattle(string cfgStageId)
        {
            CfgStage cfgStage = string.IsNullOrEmpty(cfgStageId) ? null : RepositoryDao<CfgStage>.Get(cfgStageId);
            return cfgStage != null ? cfgStage.apCost : GetCfgGame().energyPerBattle;
        }

        /// <summary>
        /// Energy a smuggling run costs.
        /// </summary>
        public static int SmuggleEnergy
        {
            get { return GetCfgGame().energyPerBattle; }
        }

        /// <summary>
        /// Length of a smuggling run in seconds: the game's smuggling minutes, scaled by the time
        /// factor and shortened by the travel speed bonus.
        /// </summary>
        public static double ScoutingTime
        {
            get
            {
                return GetCfgGame().smugglingTime * 60d * TimeFactor / (1d + GetAttribute(VarType.TravelSpdMult));
            }
        }

        public static CfgVip GetCfgVip(int tier)
        {
            return RepositoryDao<CfgVip>.GetAll().Values.FirstOrDefault(e => e.vipTier == tier);
        }

        /// <summary>
        /// Seconds of speed-up the VIP tier grants for free.
        /// </summary>
        public static int GetFreeAceleration()
        {
            CfgVip cfgVip = GetCfgVip(GetUsrGameAccount().vipTier);
            return cfgVip != null ? cfgVip.freeAcceleration : 0;
        }

        /// <summary>
        /// The Ruby consumable the account holds.
        /// </summary>
        public static int GetRubyCount()
        {
            CfgThing ruby = RepositoryDao<CfgThing>.GetAll().Values.FirstOrDefault(e => e.thingType == ThingType.Ruby);
            return GetUsrGameAccount().consumableDict.GetValueOrDefault(ruby.repoId, 0);
        }

        public static string PlayerName(string name, string allianceTag)
        {
            if (string.IsNullOrEmpty(allianceTag))
            {
                return name;
            }
            return string.Format("[{0}] {1}", allianceTag, name);
        }

        #endregion

        #region ships and buildings

        public static int GetShipsBuilt(CharacterClass classType)
        {
            return GetUsrGameAccount().GetShipsBuilt(classType);
        }

        public static int GetBsBuilt()
        {
            return GetUsrGameAccount().GetBsBuilt();
        }

        public static int GetBsBuilt(string cfgShipId)
        {
            return GetUsrGameAccount().GetBsBuilt(cfgShipId);
        }

        /// <summary>
        /// The number of battleship kinds the account has.
        /// </summary>
        public static int GetBSUnlocked()
        {
            return GetUsrGameAccount().BattleshipTypes();
        }

        /// <summary>
        /// The yard capacity for a ship class, the same caps the farm areas compare against.
        /// </summary>
        public static int GetShipyardCap(CharacterClass classType)
        {
            UsrGameAccount acc = GetUsrGameAccount();
            switch (classType)
            {
                case CharacterClass.Tank:
                    return (int)acc.Val(VarType.CvCap);
                case CharacterClass.Speeder:
                    return (int)acc.Val(VarType.DsCap);
                case CharacterClass.Ranger:
                    return (int)acc.Val(VarType.FgCap);
                case CharacterClass.LandTank:
                    return (int)acc.Val(VarType.CvLandCap);
                case CharacterClass.LandSpeeder:
                    return (int)acc.Val(VarType.DsLandCap);
                case CharacterClass.LandRanger:
                    return (int)acc.Val(VarType.FgLandCap);
                case CharacterClass.Battleship:
                    return (int)acc.Val(VarType.BsCap);
                default:
                    return 0;
            }
        }

        public static int GetBuildingCount(ThingType thingType)
        {
            return GetUsrGameAccount().buildingDict.Count(e => e.Value.thingType == thingType);
        }

        public static List<string> GetBuildingInProgress()
        {
            return new List<string>(GetUsrGameAccount().buildingInProgress);
        }

        public static List<string> GetResearchInProgress()
        {
            return new List<string>(GetUsrGameAccount().researchInProgress);
        }

        public static List<string> GetProductionInProgress()
        {
            return new List<string>(GetUsrGameAccount().prodInProgress);
        }

        /// <summary>
        /// The first unlocked offense fleet that has no fleet position out on a sub map; None when
        /// all are busy. The sub map's fleets are Offense2..6 (unlocked by GroundFleetCount);
        /// Offense1 is the home formation, which is never sent out.
        /// </summary>
        public static FleetType GetAvailableOffenseFleetType()
        {
            UsrGameAccount acc = GetUsrGameAccount();
            var fleetPositions = RepositoryDao<UsrFleetPos>.GetAll().Values.Where(e => e.usrGameAccountId == acc.id).ToList();
            FleetType[] offense = { FleetType.Offense2, FleetType.Offense3, FleetType.Offense4, FleetType.Offense5, FleetType.Offense6 };
            foreach (FleetType fleetType in offense)
            {
                if (FleetService.IsFleetLocked(fleetType))
                {
                    continue;
                }
                if (!fleetPositions.Any(e => e.fleetType == fleetType))
                {
                    return fleetType;
                }
            }
            return FleetType.None;
        }

        /// <summary>
        /// Names the lowest building level whose value of varType reaches value.
        /// </summary>
        public static string GetUnlockFeatureText(VarType varType, int value)
        {
            CfgThingLevel thingLevel = RepositoryDao<CfgThingLevel>.GetAll().Values
                .Where(e => e.vals != null && e.vals.GetValueOrDefault(varType, 0) >= value)
                .OrderBy(e => e.level)
                .FirstOrDefault();
            if (thingLevel == null)
            {
                return string.Empty;
            }
            if (thingLevel.thingType == ThingType.HeadQuarter)
            {
                return string.Format(Language.Get("Unlock at Bridge Lv{0}"), thingLevel.level);
            }
            CfgThing cfgThing = RepositoryDao<CfgThing>.GetAll().Values.FirstOrDefault(e => e.thingType == thingLevel.thingType);
            string thingName = cfgThing != null ? Language.Get(cfgThing.name) : thingLevel.thingType.ToString();
            return string.Format(Language.Get("Unlock at {0} Lv{1}"), thingName, thingLevel.level);
        }

        /// <summary>
        /// Troop grades are researched.
        /// </summary>
        public static string GetUnlockFeatureText(ThingType thingType)
        {
            return Language.Get("Unlock in Lab");
        }

        #endregion

        #region score and reputation

        /// <summary>
        /// The account's score on a planet in its latest ranking period; an empty id means the
        /// current planet.
        /// </summary>
        public static long GetScore(string planetId)
        {
            UsrGameAccount acc = GetUsrGameAccount();
            if (string.IsNullOrEmpty(planetId))
            {
                planetId = acc.currentPlanetId;
            }
            UsrRank usrRank = RepositoryDao<UsrRank>.GetAll().Values
                .Where(e => e.usrGameAccountId == acc.id && e.planetId == planetId && e.rankType == RankType.PlanetAll)
                .OrderByDescending(e => e.period)
                .FirstOrDefault();
            return usrRank != null ? usrRank.score : 0;
        }

        static CfgReputation GetCfgReputation()
        {
            return RepositoryDao<CfgReputation>.GetAll().FirstOrDefault().Value;
        }

        static int GetReputationPoint(string planetId)
        {
            UsrGameAccount acc = GetUsrGameAccount();
            if (acc.reputations != null && acc.reputations.ContainsKey(planetId))
            {
                return acc.reputations[planetId];
            }
            return GetCfgReputation().initialPt;
        }

        /// <summary>
        /// The number of level thresholds the planet's points have reached.
        /// </summary>
        public static int GetReputationLevel(string planetId)
        {
            int point = GetReputationPoint(planetId);
            return GetCfgReputation().levels.Count(e => e <= point);
        }

        /// <summary>
        /// "points/next threshold", or "points/max" at the top level.
        /// </summary>
        public static string GetReputationPointInString(string planetId)
        {
            CfgReputation cfg = GetCfgReputation();
            int point = GetReputationPoint(planetId);
            int level = GetReputationLevel(planetId);
            int next = level < cfg.levels.Count ? cfg.levels[level] : cfg.ptMax;
            return string.Format("{0:N0}/{1:N0}", point, next);
        }

        /// <summary>
        /// Points still missing on the current planet to reach the given reputation level.
        /// </summary>
        public static int ReputationPointsNeeded(int level)
        {
            CfgReputation cfg = GetCfgReputation();
            int threshold = level - 1 < cfg.levels.Count ? cfg.levels[level - 1] : cfg.ptMax;
            return Math.Max(0, threshold - GetReputationPoint(GetUsrGameAccount().currentPlanetId));
        }

        /// <summary>
        /// How many levels the opponent is below the player.
        /// </summary>
        public static int LevelDiff(int opponentLevel)
        {
            return GetCurrentLevel() - opponentLevel;
        }

        public static bool WillReputationBeDeductedWhenPvp(int opponentLevel)
        {
            return LevelDiff(opponentLevel) > GetCfgReputation().pvpLvlAllowance;
        }

        public static int ReputationDeductedWhenPvp(int opponentLevel)
        {
            return LevelDiff(opponentLevel) * GetCfgReputation().ptPvpMult;
        }

        #endregion

        #region attack events

        public static List<UsrAttackEvent> GetAttackEvents()
        {
            string id = GetUsrGameAccountId();
            return RepositoryDao<UsrAttackEvent>.GetAll().Values
                .Where(e => e.attackerId == id)
                .OrderByDescending(e => e.attackTime)
                .ToList();
        }

        public static List<UsrAttackEvent> GetDefendEvents()
        {
            string id = GetUsrGameAccountId();
            return RepositoryDao<UsrAttackEvent>.GetAll().Values
                .Where(e => e.defenderId == id)
                .OrderByDescending(e => e.attackTime)
                .ToList();
        }

        /// <summary>
        /// Attack events not yet shown to the player.
        /// </summary>
        public static int GetAttackEventCount()
        {
            UsrGameAccount acc = GetUsrGameAccount();
            return GetAttackEvents().Count(e => acc.shownAttackEvents == null || !acc.shownAttackEvents.Contains(e.id));
        }

        public static int GetDefendEventCount()
        {
            UsrGameAccount acc = GetUsrGameAccount();
            return GetDefendEvents().Count(e => acc.shownDefendEvents == null || !acc.shownDefendEvents.Contains(e.id));
        }

        /// <summary>
        /// Marks the attack list (true) or the defend list (false) as shown.
        /// </summary>
        public static void AttackEventShown(bool attack, Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("attack", attack ? "1" : "0");
            Send("Attack Event Shown", "accountupdate/shown", parameters, callback);
        }

        #endregion

        #region timers

        public static void UpdateTimeLeftForHelp()
        {
            GetUsrGameAccount().UpdateTimeLeftForHelp();
        }

        public static void UpdateFreeDrawLot()
        {
            GetUsrGameAccount().UpdateFreeDrawLot();
        }

        public static void UpdateDarkTrader()
        {
            GetUsrGameAccount().UpdateDarkTrader();
        }

        public static void UpdateShieldTime()
        {
            GetUsrGameAccount().UpdateShield();
        }

        /// <summary>
        /// Progress of the running smuggling run, from its start time and ScoutingTime.
        /// </summary>
        public static void UpdateSmuggleProgress()
        {
            UsrGameAccount acc = GetUsrGameAccount();
            if (acc.cfgSmugglingId != string.Empty)
            {
                double seconds = ScoutingTime;
                acc.minutesToFinishSmuggle = seconds / 60d - TimeService.TimeElapsed(acc.startSmuggleTime).TotalMinutes;
                acc.smuggleProgress = seconds > 0 ? Mathf.Clamp01(1f - (float)(acc.minutesToFinishSmuggle * 60d / seconds)) : 1f;
                acc.timeToFinishSmuggle = Helpers.FormatTime(acc.minutesToFinishSmuggle);
            }
            else
            {
                acc.minutesToFinishSmuggle = 0;
                acc.smuggleProgress = 1;
                acc.timeToFinishSmuggle = string.Empty;
            }
        }

        /// <summary>
        /// Asks the server to add the energy regenerated since energyUpdatedAt.
        /// </summary>
        public static void UpdateEnergy(Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The request body must not be empty.
            parameters.Add("x", "1");
            Send("Update Energy", "account/energy", parameters, callback);
        }

        static DateTime usrSchedulesUpdatedAt = DateTime.MinValue;

        /// <summary>
        /// True when the schedules were never fetched, or when one of them has passed the time of
        /// its next status change; at most once a minute.
        /// </summary>
        public static bool IsUsrScheduleOutated()
        {
            if (usrSchedulesUpdatedAt == DateTime.MinValue)
            {
                return true;
            }
            if ((DateTime.Now - usrSchedulesUpdatedAt).TotalSeconds < 60)
            {
                return false;
            }
            foreach (UsrSchedule usrSchedule in RepositoryDao<UsrSchedule>.GetAll().Values)
            {
                DateTime next;
                switch (usrSchedule.rankStatus)
                {
                    case EventStatus.Noticed:
                        next = usrSchedule.rankStartAt;
                        break;
                    case EventStatus.RankStarted:
                        next = usrSchedule.rankEndAt;
                        break;
                    default:
                        next = usrSchedule.cycleEndAt;
                        break;
                }
                if (TimeService.ToLocalTime(next) <= DateTime.Now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches the event schedules of the account's server.
        /// </summary>
        public static void GetUsrSchedules(Action<bool> callback)
        {
            instance.status = "Get Schedules";
            Connector.Instance.GetObjects<UsrSchedule>("by_server_id", GetUsrGameAccount().serverId, (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (b)
                {
                    usrSchedulesUpdatedAt = DateTime.Now;
                }
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        #endregion

        #region tutorial and hints

        /// <summary>
        /// The skip is offered while the tutorial quests are still running.
        /// </summary>
        public static bool CanSkipTutorial()
        {
            UsrGameAccount acc = GetUsrGameAccount();
            return acc.tutorialSkipped != 1 && acc.adventureQuests.Count > 0;
        }

        public static void SkipTutorial(bool skip, Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("skip", skip ? "1" : "0");
            Send("Skip Tutorial", "account/skip_tutorial", parameters, callback);
        }

        /// <summary>
        /// Ended on the server, or locally while its request is on the way.
        /// </summary>
        public static bool HintEnded(UITutorialHint.Hint hint)
        {
            UsrGameAccount acc = GetUsrGameAccount();
            if (acc == null)
            {
                return false;
            }
            return (acc.hintDict != null && acc.hintDict.ContainsKey(hint))
                || (acc.hintDictLocal != null && acc.hintDictLocal.ContainsKey(hint));
        }

        /// <summary>
        /// A hint shows until it ends, once its prerequisite (if any) has ended, unless the
        /// tutorial was skipped.
        /// </summary>
        public static bool HintEnabled(UITutorialHint.Hint hint, UITutorialHint.Hint preRequisite)
        {
            UsrGameAccount acc = GetUsrGameAccount();
            if (acc == null || acc.tutorialSkipped == 1)
            {
                return false;
            }
            if (HintEnded(hint))
            {
                return false;
            }
            return preRequisite == UITutorialHint.Hint.None || HintEnded(preRequisite);
        }

        /// <summary>
        /// Ends a hint: it is recorded locally at once (so the hints refresh before the reply) and
        /// then sent to the server.
        /// </summary>
        public static void SetHint(UITutorialHint.Hint hint, Action<bool> callback)
        {
            UsrGameAccount acc = GetUsrGameAccount();
            acc.hintDictLocal[hint] = 1;
            if (onHintEnded != null)
            {
                onHintEnded(hint.ToString());
            }

            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("hint", hint.ToString());
            Send("Set Hint", "account/hint", parameters, callback);
        }

        #endregion

        #region account requests

        public static void ChangeName(string name, string cfgConsumableId, bool buyNuse, Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("name", name);
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("buyNuse", buyNuse ? "1" : "0");
            Send("Change Name", "account/name", parameters, callback);
        }

        public static void ChangeIcon(string icon, Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("icon", icon);
            Send("Change Icon", "account/icon", parameters, callback);
        }

        /// <summary>
        /// Sends the language now in use.
        /// </summary>
        public static void UpdateLanguage(Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("language", Language.CurrentLanguage().ToString());
            Send("Update Language", "account/language", parameters, callback);
        }

        /// <summary>
        /// Finds the accounts attached to any of the given social ids (empty ids are not looked
        /// for). The reply brings them as UsrAccount documents; they are then in snaAccounts.
        /// </summary>
        public static void RetrieveAccounts(string fbId, string gcId, string glId, Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("fbid", fbId);
            parameters.Add("gcid", gcId);
            parameters.Add("glid", glId);

            instance.snaAccounts = new UsrAccount[0];
            Send("Retrieve Accounts", "account/retrieve", parameters, (b) =>
            {
                if (b)
                {
                    instance.snaAccounts = RepositoryDao<UsrAccount>.GetAll().Values
                        .Where(e => (fbId != string.Empty && e.facebookId == fbId)
                            || (gcId != string.Empty && e.gameCentreId == gcId)
                            || (glId != string.Empty && e.googleId == glId))
                        .ToArray();
                }
                if (callback != null)
                {
                    callback(b);
                }
            });
        }

        /// <summary>
        /// Attaches the Facebook user signed in last (its id, name and icon are in PlayerPrefs).
        /// </summary>
        public static void AttachFacebook(Action<bool> callback)
        {
            string url = Constant.Url();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("fbid", PlayerPrefs.GetString(url + "FBId", string.Empty));
            parameters.Add("fbName", PlayerPrefs.GetString(url + "FBName", string.Empty));
            parameters.Add("fbIcon", PlayerPrefs.GetString(url + "FBIcon", string.Empty));
            Send("Attach Facebook", "account/attach/facebook", parameters, callback);
        }

        public static void AttachGoogle(Action<bool> callback)
        {
            string url = Constant.Url();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("glid", PlayerPrefs.GetString(url + "GoogleId", string.Empty));
            parameters.Add("glName", PlayerPrefs.GetString(url + "GoogleName", string.Empty));
            Send("Attach Google", "account/attach/google", parameters, callback);
        }

        public static void AttachGameCenter(Action<bool> callback)
        {
            string url = Constant.Url();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("gcid", PlayerPrefs.GetString(url + "GameCenterId", string.Empty));
            parameters.Add("gcName", PlayerPrefs.GetString(url + "GameCenterName", string.Empty));
            Send("Attach Game Center", "account/attach/gamecenter", parameters, callback);
        }

        public static void DetachFacebook(Action<bool> callback)
        {
            Detach("Detach Facebook", "account/detach/facebook", callback);
        }

        public static void DetachGoogle(Action<bool> callback)
        {
            Detach("Detach Google", "account/detach/google", callback);
        }

        public static void DetachGameCenter(Action<bool> callback)
        {
            Detach("Detach Game Center", "account/detach/gamecenter", callback);
        }

        static void Detach(string title, string path, Action<bool> callback)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The request body must not be empty.
            parameters.Add("x", "1");
            Send(title, path, parameters, callback);
        }

        /// <summary>
        /// One account request: status shows the title, then "...OK." or the server's error. The
        /// reply's instructions have updated the repositories when the callback runs.
        /// </summary>
        static void Send(string title, string path, Dictionary<string, string> parameters, Action<bool> callback)
        {
            Action<bool> requestCallback = (b) =>
            {
                instance.status = b ? instance.status + "...OK." : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };

            instance.status = title;
            Connector.Instance.RequestNeedToken(path, parameters, requestCallback, false, true);
        }

        #endregion
    }
}
