/*
 * Carries the configuration for one planet: a system number and name, positions, material and
 * stage id lists, incident group ids, reward ids, climates, costs and requirements. ZeroFormatter
 * serializes these under Index keys 6 to 23, and each setter hands its value to SetDelayedProperty
 * by reference to the backing field. The usrPlanet property is excluded from serialization and
 * links this config to player state by scanning every UsrPlanet in the repository for one whose
 * planetId equals this record's repoId. UpdateRepository offers the record to
 * RepositoryDao<CfgPlanet>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;
using System.Linq;


namespace Model.Atlas
{
    [ZeroFormattable]
    public class CfgPlanet : CfgDoc
    {
        
        int _system;
        /// <summary>
        /// The indexes run from 6 through 23 without gaps, and existing serialized data is read by
        /// these keys, so a new field takes a new number rather than reusing one.
        /// </summary>
        [Index(6)]
        public virtual int system
        {
            get { return _system;}
            set { this.SetDelayedProperty(ref _system, value); }
        }
        
        string _systemName;
        [Index(7)]
        public virtual string systemName
        {
            get { return _systemName;}
            set { this.SetDelayedProperty(ref _systemName, value); }
        }
        
        string _name;
        [Index(8)]
        public virtual string name
        {
            get { return _name;}
            set { this.SetDelayedProperty(ref _name, value); }
        }
        
        /// <summary>
        /// This is a single Vector3MF position, serialized as one value; the mapPos list below can
        /// hold several.
        /// </summary>
        Vector3MF _pos;
        [Index(9)]
        public virtual Vector3MF pos
        {
            get { return _pos;}
            set { this.SetDelayedProperty(ref _pos, value); }
        }
        
        string[] _materials;
        [Index(10)]
        public virtual string[] materials
        {
            get { return _materials;}
            set { this.SetDelayedProperty(ref _materials, value); }
        }
        
        string[] _stages;
        [Index(11)]
        public virtual string[] stages
        {
            get { return _stages;}
            set { this.SetDelayedProperty(ref _stages, value); }
        }
        
        List<Vector3MF> _mapPos;
        [Index(12)]
        public virtual List<Vector3MF> mapPos
        {
            get { return _mapPos;}
            set { this.SetDelayedProperty(ref _mapPos, value); }
        }
        
        string[] _miningIncidentGroups;
        [Index(13)]
        public virtual string[] miningIncidentGroups
        {
            get { return _miningIncidentGroups;}
            set { this.SetDelayedProperty(ref _miningIncidentGroups, value); }
        }
        
        string[] _cfgRewardValIds;
        [Index(14)]
        public virtual string[] cfgRewardValIds
        {
            get { return _cfgRewardValIds;}
            set { this.SetDelayedProperty(ref _cfgRewardValIds, value); }
        }
        
        
        /// <summary>
        /// PlanetClimate documents are serialized inline as part of this record, and each carries
        /// its own status, chance, duration range and value map.
        /// </summary>
        List<PlanetClimate> _climates;
        [Index(15)]
        public virtual List<PlanetClimate> climates
        {
            get { return _climates;}
            set { this.SetDelayedProperty(ref _climates, value); }
        }
        
        int _exploreCost;
        [Index(16)]
        public virtual int exploreCost
        {
            get { return _exploreCost;}
            set { this.SetDelayedProperty(ref _exploreCost, value); }
        }
        
        int _levelReq;
        [Index(17)]
        public virtual int levelReq
        {
            get { return _levelReq;}
            set { this.SetDelayedProperty(ref _levelReq, value); }
        }
        
        string _smugglingRewardId;
        [Index(18)]
        public virtual string smugglingRewardId
        {
            get { return _smugglingRewardId;}
            set { this.SetDelayedProperty(ref _smugglingRewardId, value); }
        }
        
        int _moneyPerCargo;
        [Index(19)]
        public virtual int moneyPerCargo
        {
            get { return _moneyPerCargo;}
            set { this.SetDelayedProperty(ref _moneyPerCargo, value); }
        }
        
        int _scorePerSmuggle;
        [Index(20)]
        public virtual int scorePerSmuggle
        {
            get { return _scorePerSmuggle;}
            set { this.SetDelayedProperty(ref _scorePerSmuggle, value); }
        }
        
        string _nextPlanetId;
        [Index(21)]
        public virtual string nextPlanetId
        {
            get { return _nextPlanetId;}
            set { this.SetDelayedProperty(ref _nextPlanetId, value); }
        }
        
        string _requiredPlanet;
        [Index(22)]
        public virtual string requiredPlanet
        {
            get { return _requiredPlanet;}
            set { this.SetDelayedProperty(ref _requiredPlanet, value); }
        }
        
        string _oneTimeRewardBundleId;
        [Index(23)]
        public virtual string oneTimeRewardBundleId
        {
            get { return _oneTimeRewardBundleId;}
            set { this.SetDelayedProperty(ref _oneTimeRewardBundleId, value); }
        }
        
        /// <summary>
        /// This value is not cached: every read calls GetAll and walks its values, so the cost
        /// grows with the number of UsrPlanet records. FirstOrDefault returns null when no
        /// UsrPlanet has a planetId equal to repoId. When several match, the result is whichever
        /// one the enumeration yields first. [IgnoreFormat] keeps this property out of the
        /// ZeroFormatter output.
        /// </summary>
        [IgnoreFormat]
        public UsrPlanet usrPlanet { get { return RepositoryDao<UsrPlanet>.GetAll().Values.FirstOrDefault(e => e.planetId == repoId); } }

        public CfgPlanet() 
        {
        }
        /// <summary>
        /// Only the planet record is passed on here; the PlanetClimate entries in climates are not
        /// offered to any repository.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgPlanet>.AddIfNotExist(this);
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, CfgPlanet>();
            RepositoryDao<CfgPlanet>.MergeDictionary(default(Dictionary<int, string>),default(Dictionary<int, string>));
            RepositoryDao<CfgPlanet>.MergeNonCbDictionary(default(Dictionary<int, string>), null);
            RepositoryDao<CfgPlanet>.DeleteDictionary(new Dictionary<int, string>(), null);
        }
    }
}
