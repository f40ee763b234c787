/*
 * Describes a configured route between a from and a to end, each with an id and a name. It also
 * holds two string arrays of planet ids and names, a float array of distances and a float total.
 * ZeroFormatter serializes these under Index keys 6 to 13. Setters pass values to
 * SetDelayedProperty by reference, and UpdateRepository hands the record to
 * RepositoryDao<CfgRoute>.AddIfNotExist.
 */
using System;
using ZeroFormatter;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using Newtonsoft.Json;


namespace Model.Atlas
{
    [ZeroFormattable]
    public class CfgRoute : CfgDoc
    {
        
        string _fromId;
        [Index(6)]
        public virtual string fromId
        {
            get { return _fromId;}
            set { this.SetDelayedProperty(ref _fromId, value); }
        }
        
        string _fromName;
        [Index(7)]
        public virtual string fromName
        {
            get { return _fromName;}
            set { this.SetDelayedProperty(ref _fromName, value); }
        }
        
        string _toId;
        [Index(8)]
        public virtual string toId
        {
            get { return _toId;}
            set { this.SetDelayedProperty(ref _toId, value); }
        }
        
        string _toName;
        [Index(9)]
        public virtual string toName
        {
            get { return _toName;}
            set { this.SetDelayedProperty(ref _toName, value); }
        }
        
        /// <summary>
        /// planetIds and planetNames are separate arrays, and nothing in this class compares their
        /// lengths.
        /// </summary>
        string[] _planetIds;
        [Index(10)]
        public virtual string[] planetIds
        {
            get { return _planetIds;}
            set { this.SetDelayedProperty(ref _planetIds, value); }
        }
        
        string[] _planetNames;
        [Index(11)]
        public virtual string[] planetNames
        {
            get { return _planetNames;}
            set { this.SetDelayedProperty(ref _planetNames, value); }
        }
        
        
        float[] _dist;
        [Index(12)]
        public virtual float[] dist
        {
            get { return _dist;}
            set { this.SetDelayedProperty(ref _dist, value); }
        }
        
        /// <summary>
        /// totalDist is stored on its own; nothing in this class computes it from the dist array,
        /// and the two setters accept their values independently.
        /// </summary>
        float _totalDist;
        [Index(13)]
        public virtual float totalDist
        {
            get { return _totalDist;}
            set { this.SetDelayedProperty(ref _totalDist, value); }
        }
        public CfgRoute() 
        {
        }
        public override void UpdateRepository()
        {
            RepositoryDao<CfgRoute>.AddIfNotExist(this);
        }
    }
}
