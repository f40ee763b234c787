/*
 * Groups the UsrPlanet records for one serverId in a dictionary keyed by string, serialized by
 * ZeroFormatter under Index keys 5 and 6. UpdateRepository registers the container first and then
 * each planet value.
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
    public class UsrPlanets : UsrDoc
    {
        
        string _serverId;
        [Index(5)]
        public virtual string serverId
        {
            get { return _serverId;}
            set { this.SetDelayedProperty(ref _serverId, value); }
        }
        
        
        Dictionary<string, UsrPlanet> _planets;
        [Index(6)]
        public virtual Dictionary<string, UsrPlanet> planets
        {
            get { return _planets;}
            set { this.SetDelayedProperty(ref _planets, value); }
        }
        public UsrPlanets() 
        {
        }
        public override void UpdateRepository()
        {
            RepositoryDao<UsrPlanets>.AddIfNotExist(this);
            // This loop calls AddIfNotExist directly on each value rather than
            // UsrPlanet.UpdateRepository, so the ranks of those planets are not forwarded on this
            // path. planets must be non-null, and the dictionary keys are not used.
            foreach(var e in planets)
            {
                RepositoryDao<UsrPlanet>.AddIfNotExist(e.Value);
            }
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, UsrPlanets>();
            RepositoryDao<UsrPlanets>.MergeDictionary(default(Dictionary<string, UsrPlanet>),default(Dictionary<string, UsrPlanet>));
            RepositoryDao<UsrPlanets>.MergeNonCbDictionary(default(Dictionary<string, UsrPlanet>), null);
            RepositoryDao<UsrPlanets>.DeleteDictionary(new Dictionary<string, UsrPlanet>(), null);
        }
    }
}
