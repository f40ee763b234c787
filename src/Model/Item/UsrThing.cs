/*
 * Base saved item. The config id, type, stack, level, status and status start time are stored via
 * SetDelayedProperty. The progress fields are transient: they are set with SetProperty and
 * excluded by IgnoreFormat. UpdateProgress rebuilds those transient fields from the time elapsed
 * since statusStartAt. The level lookups and canLevelUp read data from the CfgThing resolved
 * through cfgThingId, and subclasses such as UsrShip override the level lookups.
 */
using System.Collections.Generic;
using Model.Game;
using UnityEngine;
using ZeroFormatter;

namespace Model.Item
{
    [ZeroFormattable]
    public class UsrThing : UsrDoc
    {
        #region [Save Game] Properties
        private string _cfgThingId;
        [Index(5)] public virtual string cfgThingId
        {
            get { return _cfgThingId; }
            set { this.SetDelayedProperty(ref _cfgThingId, value, "cfgThingId"); }
        }

        private ThingType           _thingType;
        [Index(6)] public virtual ThingType thingType
        {
            get { return _thingType;  }
            set { this.SetDelayedProperty(ref _thingType, value, "thingType"); }
        }

        private int _stack;
        [Index(7)] public virtual int stack
        {
            get { return _stack; }
            set { this.SetDelayedProperty(ref _stack, value, "stack"); }
        }

        private int _level;
        [Index(8)] public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value, "level"); }
        }

        private BuildingStatus _status;
        [Index(9)] public virtual BuildingStatus status
        {
            get { return _status; }
            set
            {
                // Progress resets to 0 only when the status actually changes to Upgrading or
                // Demolishing, and this happens before the new status is stored. Setting the same
                // status again keeps the current progress.
                if (value != _status)
                {
                    if (value == BuildingStatus.Upgrading || value == BuildingStatus.Demolishing)
                        this.progress = 0f;
                }
                this.SetDelayedProperty(ref _status, value, "status");
            }
        }

        private System.DateTime _statusStartAt;
        [Index(10)] public virtual System.DateTime statusStartAt
        {
            get { return _statusStartAt; }
            set { this.SetDelayedProperty(ref _statusStartAt, value, "statusStartAt"); }
        }
        #endregion

        #region Transient properties
        /// <summary>
        /// Starts at double.MaxValue until UpdateProgress first runs, so a fresh item reads as far
        /// from finished rather than done.
        /// </summary>
        private double _minutesToFinishProgress = double.MaxValue;
        [IgnoreFormat] public virtual double minutesToFinishProgress
        {
            get { return _minutesToFinishProgress; }
            set { SetProperty(ref _minutesToFinishProgress, value, "minutesToFinishProgress"); }
        }

        private float _progress;
        [IgnoreFormat] public virtual float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, "progress"); }
        }

        private string _timeToFinishProgress;
        [IgnoreFormat] public virtual string timeToFinishProgress
        {
            get { return _timeToFinishProgress; }
            set { SetProperty(ref _timeToFinishProgress, value, "timeToFinishProgress"); }
        }
        #endregion

        public virtual void UpdateProgress(UsrGameAccount acc)
        {
            var cfgThing = RepositoryDao<CfgThing>.Get(cfgThingId);

            // The branch is chosen by the config's thing type, not by this item's thingType field.
            // The ship path ignores status completely.
            if (cfgThing.thingType == ThingType.Ship)
            {
                CfgThingLevel cfgThingLevel = cfgThing.Level(0);
                // A ship-typed config must belong to a UsrShip instance. Otherwise the as-cast
                // gives null and the next line throws.
                UsrShip usrShip = this as UsrShip;
                // The base time always comes from the level-0 config and is scaled for the next
                // level and the ship's star. Dividing by 60 puts it on the same scale as the
                // TotalMinutes it is compared with.
                float time = cfgThingLevel.time * CfgThing.TimeNeededForUpgrade(usrShip.level + 1, usrShip.star) / 60f;
                time *= Service.GameAccountService.TimeFactor;
                minutesToFinishProgress = time - Service.TimeService.TimeElapsed(statusStartAt).TotalMinutes;
                // With time 30 and 12 minutes elapsed, the remaining time is 18 and progress is 1
                // - 18/30 = 0.4. Once elapsed time passes 30, the remaining time goes negative and
                // progress clamps to 1.
                progress = Mathf.Clamp(1f - (float)minutesToFinishProgress / time, 0f, 1f);
                timeToFinishProgress = Helpers.FormatTime(minutesToFinishProgress);
            }
            else
            {
                // The multiplier stays 0 for types that are neither building nor tech, so their
                // durations are not sped up.
                float researchSpdMult = 0f;
                if (CfgThing.IsBlding(thingType))
                    researchSpdMult = (float)(Service.GameAccountService.GetAttribute(VarType.ConstructSpdMult));
                else if (CfgThing.IsTech(thingType))
                    researchSpdMult = (float)(Service.GameAccountService.GetAttribute(VarType.ResearchSpdMult));

                if (status == BuildingStatus.Upgrading)
                {
                    // thingLevelIds is indexed by the current level, so an upgrade from level 2
                    // uses entry 2. level must be below the array length.
                    var cfgThingLevel = RepositoryDao<CfgThingLevel>.Get(cfgThing.thingLevelIds[level]);
                    // For example, config time 1200 with multiplier 0.5 gives 1200 / 1.5 / 60 ≈
                    // 13.3 before TimeFactor is applied.
                    float time = (cfgThingLevel.time) / (1f + researchSpdMult) / 60f;
                    time *= Service.GameAccountService.TimeFactor;
                    minutesToFinishProgress = time - Service.TimeService.TimeElapsed(statusStartAt).TotalMinutes;
                    progress = Mathf.Clamp(1f - (float)minutesToFinishProgress / time, 0f, 1f);
                    timeToFinishProgress = Helpers.FormatTime(minutesToFinishProgress);
                }
                else if (status == BuildingStatus.Demolishing)
                {
                    // Demolishing uses the current level's entry, which is level - 1 floored at 0.
                    // It takes half the upgrade time with a floor of 5 before TimeFactor. Config
                    // time 1200 with multiplier 0 gives 10, while 300 gives 2.5 and is raised to
                    // 5.
                    var cfgThingLevel = RepositoryDao<CfgThingLevel>.Get(cfgThing.thingLevelIds[Mathf.Max(0, level - 1)]);
                    float time = Mathf.Max(cfgThingLevel.time / (1f + researchSpdMult) / (60f * 2f), 5f);
                    time *= Service.GameAccountService.TimeFactor;
                    minutesToFinishProgress = time - Service.TimeService.TimeElapsed(statusStartAt).TotalMinutes;
                    progress = Mathf.Clamp(1f - (float)minutesToFinishProgress / time, 0f, 1f);
                    timeToFinishProgress = Helpers.FormatTime(minutesToFinishProgress);
                }
                else
                {
                    // Any other status counts as finished: nothing remains and progress is full.
                    minutesToFinishProgress = 0;
                    progress = 1f;
                    timeToFinishProgress = string.Empty;
                }
            }
        }

        [IgnoreFormat] public CfgThing cfgThing
        {
            get { return RepositoryDao<CfgThing>.Get(cfgThingId); }
        }

        [IgnoreFormat] public virtual CfgThingLevel currentLevel
        {
            get
            {
                // Level L maps to config index L - 1. Level 0 is floored to index 0, so it shares
                // level 1's config.
                return cfgThing.Level(Mathf.Max(0, level - 1));
            }
        }

        [IgnoreFormat] public virtual CfgThingLevel nextLevel
        {
            // Indexing by level itself gives the entry one past currentLevel.
            get { return cfgThing.Level(level); }
        }

        [IgnoreFormat] public virtual bool levelMaxed
        {
            // Only the first cap is checked, and with equality, so a level above levelMax[0] does
            // not count as maxed here.
            get { return cfgThing.levelMax[0] == level; }
        }

        [IgnoreFormat] public virtual bool canLevelUp
        {
            get
            {
                // Checks run in this order: maxed, no account or no next level, any of the four
                // currencies short, any required consumable missing or short. The result is true
                // only if every check passes, and an empty consumeDict adds no requirement.
                if (levelMaxed)
                    return false;
                CfgThingLevel cfgThingLevel = nextLevel;
                UsrGameAccount usrGameAccount = Service.GameAccountService.GetUsrGameAccount();
                if (usrGameAccount == null || cfgThingLevel == null)
                    return false;
                if (usrGameAccount.money < cfgThingLevel.money
                || usrGameAccount.resource1 < cfgThingLevel.resource1
                || usrGameAccount.resource2 < cfgThingLevel.resource2
                || usrGameAccount.resource3 < cfgThingLevel.resource3)
                    return false;
                foreach (var pair in cfgThingLevel.consumeDict)
                {
                    string consumeId = pair.Key;
                    if (!usrGameAccount.consumableDict.ContainsKey(consumeId))
                        return false;
                    else if (usrGameAccount.consumableDict[consumeId] < pair.Value)
                        return false;
                }
                return true;
            }
        }

        public override void UpdateRepository()
        {
            RepositoryDao<UsrThing>.AddIfNotExist(this);
        }

        public virtual string HelpHash()
        {
            UsrGameAccount acc = Service.GameAccountService.GetUsrGameAccount();
            // The second field is always empty. Account "a1", config "c9" and level 2 give
            // "a1..c9.3". Requires a non-null account.
            return string.Format("{0}.{1}.{2}.{3}", acc.id, string.Empty, cfgThingId, level + 1);
        }
        
        private void _unusedMethod()
        {
            Dictionary<string, UsrThing> _1 = new Dictionary<string, UsrThing>();
        }
    }
}
