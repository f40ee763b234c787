/*
 * Defines one smuggling configuration between a from and a to string. It holds a float distance,
 * an item name, float money and score per cargo, and a reward bundle id, serialized by
 * ZeroFormatter under Index keys 6 to 12. Setters forward to SetDelayedProperty by reference, and
 * UpdateRepository passes the record to RepositoryDao<CfgSmuggling>.AddIfNotExist.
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
    public class CfgSmuggling : CfgDoc
    {
        
        string _from;
        [Index(6)]
        public virtual string from
        {
            get { return _from;}
            set { this.SetDelayedProperty(ref _from, value); }
        }
        
        string _to;
        [Index(7)]
        public virtual string to
        {
            get { return _to;}
            set { this.SetDelayedProperty(ref _to, value); }
        }
        
        float _dist;
        [Index(8)]
        public virtual float dist
        {
            get { return _dist;}
            set { this.SetDelayedProperty(ref _dist, value); }
        }
        
        string _itemName;
        [Index(9)]
        public virtual string itemName
        {
            get { return _itemName;}
            set { this.SetDelayedProperty(ref _itemName, value); }
        }
        
        /// <summary>
        /// moneyPerCargo is a float here, while CfgPlanet declares a field of the same name as int.
        /// Turning this value into that int needs an explicit cast, which truncates toward zero, so
        /// 12.9 becomes 12.
        /// </summary>
        float _moneyPerCargo;
        [Index(10)]
        public virtual float moneyPerCargo
        {
            get { return _moneyPerCargo;}
            set { this.SetDelayedProperty(ref _moneyPerCargo, value); }
        }
        
        float _scorePerCargo;
        [Index(11)]
        public virtual float scorePerCargo
        {
            get { return _scorePerCargo;}
            set { this.SetDelayedProperty(ref _scorePerCargo, value); }
        }
        
        string _rewardBundleId;
        [Index(12)]
        public virtual string rewardBundleId
        {
            get { return _rewardBundleId;}
            set { this.SetDelayedProperty(ref _rewardBundleId, value); }
        }
        public CfgSmuggling() 
        {
        }
        public override void UpdateRepository()
        {
            RepositoryDao<CfgSmuggling>.AddIfNotExist(this);
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, CfgSmuggling>();
        }
    }
}
