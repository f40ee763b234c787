/*
 * Holds the state of one planet for a serverId. It stores the config planet id, the current and
 * next PlanetStatus with start and end times, a VarType-to-double value map, a period counter and
 * a schedule id. It also keeps a ranking list of UsrInfo entries, alliance identity and logo
 * strings, and a battle flag, all serialized by ZeroFormatter under Index keys 5 to 20.
 * currentSchedule is excluded from serialization and resolves usrScheduleId through
 * RepositoryDao<UsrSchedule>.Get. UpdateRepository registers the planet and then calls
 * UpdateRepository on every ranks entry.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;
using Model.Multiplayer;

namespace Model.Atlas
{
    [ZeroFormattable]
    public class UsrPlanet : UsrDoc
    {
        
        string _serverId;
        [Index(5)]
        public virtual string serverId
        {
            get { return _serverId;}
            set { this.SetDelayedProperty(ref _serverId, value); }
        }
        
        /// <summary>
        /// CfgPlanet.usrPlanet compares this planetId against its own repoId, so changing it
        /// changes which config planet finds this record.
        /// </summary>
        string _planetId;
        [Index(6)]
        public virtual string planetId
        {
            get { return _planetId;}
            set { this.SetDelayedProperty(ref _planetId, value); }
        }
        
        /// <summary>
        /// status and nextStatus are stored independently of statusStartAt and statusEndAt; this
        /// class does not move nextStatus into status when statusEndAt passes.
        /// </summary>
        PlanetStatus _status;
        [Index(7)]
        public virtual PlanetStatus status
        {
            get { return _status;}
            set { this.SetDelayedProperty(ref _status, value); }
        }
        
        DateTime _statusStartAt;
        [Index(8)]
        public virtual DateTime statusStartAt
        {
            get { return _statusStartAt;}
            set { this.SetDelayedProperty(ref _statusStartAt, value); }
        }
        
        DateTime _statusEndAt;
        [Index(9)]
        public virtual DateTime statusEndAt
        {
            get { return _statusEndAt;}
            set { this.SetDelayedProperty(ref _statusEndAt, value); }
        }
        
        PlanetStatus _nextStatus;
        [Index(10)]
        public virtual PlanetStatus nextStatus
        {
            get { return _nextStatus;}
            set { this.SetDelayedProperty(ref _nextStatus, value); }
        }
        
        Dictionary<VarType, double> _vals;
        [Index(11)]
        public virtual Dictionary<VarType, double> vals
        {
            get { return _vals;}
            set { this.SetDelayedProperty(ref _vals, value); }
        }
        
        int _currentPeriod;
        [Index(12)]
        public virtual int currentPeriod
        {
            get { return _currentPeriod;}
            set { this.SetDelayedProperty(ref _currentPeriod, value); }
        }
        
        string _usrScheduleId;
        [Index(13)]
        public virtual string usrScheduleId
        {
            get { return _usrScheduleId;}
            set { this.SetDelayedProperty(ref _usrScheduleId, value); }
        }
        
        
        /// <summary>
        /// ranks is serialized inline with the planet, and UpdateRepository also pushes each of its
        /// entries to the repository.
        /// </summary>
        List<UsrInfo> _ranks;
        [Index(14)]
        public virtual List<UsrInfo> ranks
        {
            get { return _ranks;}
            set { this.SetDelayedProperty(ref _ranks, value); }
        }
        
        string _allianceId;
        [Index(15)]
        public virtual string allianceId
        {
            get { return _allianceId;}
            set { this.SetDelayedProperty(ref _allianceId, value); }
        }
        
        string _allianceName;
        [Index(16)]
        public virtual string allianceName
        {
            get { return _allianceName;}
            set { this.SetDelayedProperty(ref _allianceName, value); }
        }
        
        string _allianceTag;
        [Index(17)]
        public virtual string allianceTag
        {
            get { return _allianceTag;}
            set { this.SetDelayedProperty(ref _allianceTag, value); }
        }
        
        string _logoCrest;
        [Index(18)]
        public virtual string logoCrest
        {
            get { return _logoCrest;}
            set { this.SetDelayedProperty(ref _logoCrest, value); }
        }
        
        string _logoBase;
        [Index(19)]
        public virtual string logoBase
        {
            get { return _logoBase;}
            set { this.SetDelayedProperty(ref _logoBase, value); }
        }
        
        bool _battleStarted;
        [Index(20)]
        public virtual bool battleStarted
        {
            get { return _battleStarted;}
            set { this.SetDelayedProperty(ref _battleStarted, value); }
        }
        
        /// <summary>
        /// The lookup is not cached, so it follows usrScheduleId after any change.
        /// </summary>
        [IgnoreFormat]
        public UsrSchedule currentSchedule { get { return RepositoryDao<UsrSchedule>.Get(usrScheduleId); } }


        public UsrPlanet() 
        {
        }
        /// <summary>
        /// The planet is offered before its rankers. ranks must be non-null when this runs, because
        /// foreach over a null list throws NullReferenceException; an empty list just registers the
        /// planet.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrPlanet>.AddIfNotExist(this);

            // Each ranker's own UpdateRepository decides where that ranker is stored.
            foreach(var ranker in ranks)
            {
                ranker.UpdateRepository();
            }

        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, UsrPlanet>();
            RepositoryDao<UsrPlanet>.MergeDictionary(default(Dictionary<VarType, double>),default(Dictionary<VarType, double>));
            RepositoryDao<UsrPlanet>.MergeNonCbDictionary(default(Dictionary<VarType, double>), null);
            RepositoryDao<UsrPlanet>.DeleteDictionary(new Dictionary<VarType, double>(), null);
        }
    }
}
