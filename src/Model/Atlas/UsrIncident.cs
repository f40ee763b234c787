/*
 * Records one incident outcome: a config incident id, a DateTime, a win flag and an attack event
 * id, serialized by ZeroFormatter under Index keys 0 to 3. The cfgIncident property is excluded
 * from serialization and looks up the matching CfgIncident through RepositoryDao on every read.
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
    public class UsrIncident : Document
    {
        
        string _cfgIncidentId;
        [Index(0)]
        public virtual string cfgIncidentId
        {
            get { return _cfgIncidentId;}
            set { this.SetDelayedProperty(ref _cfgIncidentId, value); }
        }
        
        DateTime _time;
        [Index(1)]
        public virtual DateTime time
        {
            get { return _time;}
            set { this.SetDelayedProperty(ref _time, value); }
        }
        
        bool _win;
        [Index(2)]
        public virtual bool win
        {
            get { return _win;}
            set { this.SetDelayedProperty(ref _win, value); }
        }
        
        string _usrAttackEventId;
        [Index(3)]
        public virtual string usrAttackEventId
        {
            get { return _usrAttackEventId;}
            set { this.SetDelayedProperty(ref _usrAttackEventId, value); }
        }
        /// <summary>
        /// The lookup is not cached, so a change to cfgIncidentId shows on the next read; the
        /// result is whatever RepositoryDao&lt;CfgIncident&gt;.Get returns for that id.
        /// </summary>
        [IgnoreFormat]
        public CfgIncident cfgIncident { get { return RepositoryDao<CfgIncident>.Get(cfgIncidentId); } }

    }
}
