/*
 * Holds one serializable configuration record that ties a planet id to two pools of incident ids,
 * each with its own float chance. ZeroFormatter serializes the properties under Index keys 6 to
 * 10. Every setter passes the new value to SetDelayedProperty with a reference to the backing
 * field instead of assigning it directly. UpdateRepository hands the instance to
 * RepositoryDao<CfgIncidentGroup>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;


namespace Model.Atlas
{
    [ZeroFormattable]
    public class CfgIncidentGroup : CfgDoc
    {
        
        string _planetId;
        /// <summary>
        /// The Index numbers are the serialized keys, so renumbering or reusing one changes the
        /// binary layout that stored data was written with.
        /// </summary>
        [Index(6)]
        public virtual string planetId
        {
            get { return _planetId;}
            set { this.SetDelayedProperty(ref _planetId, value); }
        }
        
        float _normalChance;
        [Index(7)]
        public virtual float normalChance
        {
            get { return _normalChance;}
            set { this.SetDelayedProperty(ref _normalChance, value); }
        }
        
        string[] _normalIncidents;
        [Index(8)]
        public virtual string[] normalIncidents
        {
            get { return _normalIncidents;}
            set { this.SetDelayedProperty(ref _normalIncidents, value); }
        }
        
        
        float _rewardChance;
        [Index(9)]
        public virtual float rewardChance
        {
            get { return _rewardChance;}
            set { this.SetDelayedProperty(ref _rewardChance, value); }
        }
        
        string[] _rewardIncidents;
        [Index(10)]
        public virtual string[] rewardIncidents
        {
            get { return _rewardIncidents;}
            set { this.SetDelayedProperty(ref _rewardIncidents, value); }
        }
        public CfgIncidentGroup() 
        {
        }
        /// <summary>
        /// Passes this instance itself to the repository; whether an existing entry is kept or
        /// replaced is decided inside AddIfNotExist.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgIncidentGroup>.AddIfNotExist(this);
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, CfgIncidentGroup>();
        }
    }
}
