/*
 * Models one player quest: persisted fields such as type, target thing, reward bundle id, achieved
 * count, required amount, level and start time, plus client-only display values that ZeroFormatter
 * skips. UpdateProgress recomputes progress, minutes left and a time string according to the quest
 * type: time quests use the time elapsed since startAt, building and tech quests borrow the
 * figures of a matching upgrading or demolishing item, and other quests use achieved over req. The
 * reward bundle is looked up from its repository on every read.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using Model.Farm;

namespace Model.Game
{
    [ZeroFormattable]
    public class UsrQuest : UsrDoc
    {
        private string _setId;

        private QuestType _questType;

        private string _title;

        private int _grade;

        private string _cfgQuestId;

        private string _cfgThingId;

        private string _cfgRewardBundleId;

        private int _achieved;

        private int _level;

        private int _order;

        private int _req;

        private bool _started;

        private DateTime _startAt;

        private string[] _featuresToUnlock;

        private string[] _story;

        private bool _mandatory;

        // Client-side only
        [IgnoreFormat]
        public virtual double minutesToFinishProgress { get => _minutesToFinishProgress; set => SetProperty(ref _minutesToFinishProgress, value, "minutesToFinishProgress"); }
        
        /// <summary>
        /// These IgnoreFormat values are written with SetProperty rather than SetDelayedProperty,
        /// are not serialized with the quest, and are refilled by UpdateProgress.
        /// </summary>
        private double _minutesToFinishProgress;
        
        [IgnoreFormat]
        public virtual float progress { get => _progress; private set => SetProperty(ref _progress, value, "progress"); }
        
        /// <summary>
        /// Only the time branch clamps this to the range 0 to 1; the other branches either copy a
        /// borrowed value or divide achieved by req without clamping, and the private setter leaves
        /// this class as the only writer.
        /// </summary>
        private float _progress;

        [IgnoreFormat]
        public virtual string timeToFinishProgress { get => _timeToFinishProgress; set => SetProperty(ref _timeToFinishProgress, value, "timeToFinishProgress"); }
        
        /// <summary>
        /// Starts empty rather than null, so a quest that has never gone through a timed branch
        /// still returns a non-null string.
        /// </summary>
        private string _timeToFinishProgress = string.Empty;

        [IgnoreFormat]
        public CfgRewardBundle cfgRewardBundle => RepositoryDao<CfgRewardBundle>.Get(this.cfgRewardBundleId);

        public UsrQuest()
        {
        }

        /// <summary>
        /// Persisted properties use Index 5 to 20; the client-only properties above carry
        /// IgnoreFormat instead and have no index.
        /// </summary>
        [Index(5)]
        public virtual string setId
        {
            get => _setId;
            set => SetDelayedProperty(ref _setId, value, "setId");
        }

        [Index(6)]
        public virtual QuestType questType
        {
            get => _questType;
            set => SetDelayedProperty(ref _questType, value, "questType");
        }

        [Index(7)]
        public virtual string title
        {
            get => _title;
            set => SetDelayedProperty(ref _title, value, "title");
        }

        [Index(8)]
        public virtual int grade
        {
            get => _grade;
            set => SetDelayedProperty(ref _grade, value, "grade");
        }

        [Index(9)]
        public virtual string cfgQuestId
        {
            get => _cfgQuestId;
            set => SetDelayedProperty(ref _cfgQuestId, value, "cfgQuestId");
        }

        [Index(10)]
        public virtual string cfgThingId
        {
            get => _cfgThingId;
            set => SetDelayedProperty(ref _cfgThingId, value, "cfgThingId");
        }

        [Index(11)]
        public virtual string cfgRewardBundleId
        {
            get => _cfgRewardBundleId;
            set => SetDelayedProperty(ref _cfgRewardBundleId, value, "cfgRewardBundleId");
        }

        [Index(12)]
        public virtual int achieved
        {
            get => _achieved;
            set => SetDelayedProperty(ref _achieved, value, "achieved");
        }

        [Index(13)]
        public virtual int level
        {
            get => _level;
            set => SetDelayedProperty(ref _level, value, "level");
        }

        [Index(14)]
        public virtual int order
        {
            get => _order;
            set => SetDelayedProperty(ref _order, value, "order");
        }

        [Index(15)]
        public virtual int req
        {
            get => _req;
            set => SetDelayedProperty(ref _req, value, "req");
        }

        [Index(16)]
        public virtual bool started
        {
            get => _started;
            set => SetDelayedProperty(ref _started, value, "started");
        }

        [Index(17)]
        public virtual DateTime startAt
        {
            get => _startAt;
            set => SetDelayedProperty(ref _startAt, value, "startAt");
        }

        [Index(18)]
        public virtual string[] featuresToUnlock
        {
            get => _featuresToUnlock;
            set => SetDelayedProperty(ref _featuresToUnlock, value, "featuresToUnlock");
        }

        [Index(19)]
        public virtual string[] story
        {
            get => _story;
            set => SetDelayedProperty(ref _story, value, "story");
        }

        [Index(20)]
        public virtual bool mandatory
        {
            get => _mandatory;
            set => SetDelayedProperty(ref _mandatory, value, "mandatory");
        }

        /// <summary>
        /// acc is read only in the building and tech branches, for its in-progress id lists and the
        /// dictionaries those ids index.
        /// </summary>
        public virtual void UpdateProgress(UsrGameAccount acc)
        {
            if (questType == QuestType.Time)
            {
                // An unstarted time quest keeps whatever progress values it already had.
                if (!started) return;
                // The total is req multiplied by TimeFactor and is treated as seconds by the later
                // division by 60; the floor of 1 keeps the progress division from dividing by
                // zero.
                float totalTimeQuestToFinish = UnityEngine.Mathf.Max(1, req * Service.GameAccountService.TimeFactor);
                // Remaining minutes use the scaled total. With a total of 300 and 4 minutes elapsed,
                // 5 minus 4 gives 1.
                minutesToFinishProgress =
                    UnityEngine.Mathf.Max((totalTimeQuestToFinish / 60f) - (float)Service.TimeService.TimeElapsed(startAt).TotalMinutes, 0f);
                // With 1 minute left and a total of 300, 1 minus 60/300 gives 0.8.
                progress = UnityEngine.Mathf.Clamp(1 - ((float)minutesToFinishProgress * 60 / totalTimeQuestToFinish), 0, 1);
                // Because of the Max above, remaining minutes never drop below 0, so the formatted
                // time bottoms out at zero once the duration has passed.
                timeToFinishProgress = Helpers.FormatTime(minutesToFinishProgress);
            }
            else if (questType == QuestType.Building)
            {
                // Picks an in-progress building that has the quest's cfgThingId, a level below the
                // quest level and an upgrading or demolishing status; for a level 5 quest with
                // matches at levels 3 and 4, the level 4 building wins.
                var buildingInProgress = acc.buildingInProgress;
                UsrBuilding buildingInfo = null;
                if (buildingInProgress != null)
                {
                    foreach (var buildingId in buildingInProgress)
                    {
                        // Uses the indexer, so every id in buildingInProgress is expected to be a
                        // key of buildingDict.
                        var usrBuildingInProgress = acc.buildingDict[buildingId];
                        if (usrBuildingInProgress.cfgThingId == cfgThingId && usrBuildingInProgress.level < level)
                        {
                            if (usrBuildingInProgress.status == BuildingStatus.Upgrading ||
                                usrBuildingInProgress.status == BuildingStatus.Demolishing)
                            {
                                if (buildingInfo == null || buildingInfo.level < usrBuildingInProgress.level)
                                    buildingInfo = usrBuildingInProgress;
                            }
                        }
                    }
                }

                // Borrowed timing applies only when req is 1 or less; with req 4 and 3 achieved,
                // progress becomes 0.75 and the minutes and time text keep their earlier values.
                if (req > 1 || buildingInfo == null)
                {
                    progress = achieved / (float) req;
                }
                else
                {
                    progress = buildingInfo.progress;
                    minutesToFinishProgress = buildingInfo.minutesToFinishProgress;
                    timeToFinishProgress = buildingInfo.timeToFinishProgress;
                }
            }
            else if (questType == QuestType.Tech)
            {
                // Uses the same selection as the building branch, but over research ids and
                // thingDict, and it skips ids missing from thingDict instead of looking them up.
                var researchInProgress = acc.researchInProgress;
                Item.UsrThing researchInfo = null;
                foreach (var researchId in researchInProgress)
                {
                    if(!acc.thingDict.ContainsKey(researchId))
                        continue;
                    var usrResearchInProgress = acc.thingDict[researchId];
                    // Compares the thing's cfgThingId with the quest's cfgThingId.
                    if (usrResearchInProgress.cfgThingId == cfgThingId && usrResearchInProgress.level < level)
                    {
                        if (usrResearchInProgress.status == BuildingStatus.Upgrading ||
                            usrResearchInProgress.status == BuildingStatus.Demolishing)
                        {
                            if (researchInfo == null || researchInfo.level < usrResearchInProgress.level)
                                researchInfo = usrResearchInProgress;
                        }
                    }
                }

                // Unlike the building branch, a matched research supplies its timing whatever req
                // is; without a match, progress is achieved divided by req.
                if (researchInfo == null)
                {
                    progress = achieved / (float) req;
                }
                else
                {
                    progress = researchInfo.progress;
                    minutesToFinishProgress = researchInfo.minutesToFinishProgress;
                    timeToFinishProgress = researchInfo.timeToFinishProgress;
                }
            }
            else if (req > 0)
            {
                // The req > 0 guard leaves progress unchanged for a req of 0 instead of dividing
                // by it.
                progress = achieved / (float) req;
            }
        }

        /// <summary>
        /// Only the quest itself is registered; cfgRewardBundle reads the bundle from its own
        /// repository and does not add it here.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrQuest>.AddIfNotExist(this);
        }
        
        private void _unusedMethod()
        {
            var _tempdict = new Dictionary<string, UsrQuest>();
        }
    }
}
