/*
 * Describes one configured link: a name, from and to strings and a float distance, serialized by
 * ZeroFormatter under Index keys 6 to 9. Setters route through SetDelayedProperty on the backing
 * field, and UpdateRepository offers the record to RepositoryDao<CfgPath>.AddIfNotExist.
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
    public class CfgPath : CfgDoc
    {
        
        string _name;
        [Index(6)]
        public virtual string name
        {
            get { return _name;}
            set { this.SetDelayedProperty(ref _name, value); }
        }
        
        string _from;
        [Index(7)]
        public virtual string from
        {
            get { return _from;}
            set { this.SetDelayedProperty(ref _from, value); }
        }
        
        string _to;
        [Index(8)]
        public virtual string to
        {
            get { return _to;}
            set { this.SetDelayedProperty(ref _to, value); }
        }
        
        float _dist;
        /// <summary>
        /// The properties stay virtual because ZeroFormatter needs virtual Index members on a
        /// ZeroFormattable class to build its formatter.
        /// </summary>
        [Index(9)]
        public virtual float dist
        {
            get { return _dist;}
            set { this.SetDelayedProperty(ref _dist, value); }
        }
        public CfgPath() 
        {
        }
        public override void UpdateRepository()
        {
            RepositoryDao<CfgPath>.AddIfNotExist(this);
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, CfgPath>();
        }
    }
}
