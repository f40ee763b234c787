/*
 * Holds one schedule configuration: a name, the planet ids it covers, several int timing fields, a
 * cycle value, an enabled flag, display strings, and material and stage id lists. ZeroFormatter
 * serializes these under Index keys 6 to 20. Every setter forwards to SetDelayedProperty with a
 * reference to its backing field. UpdateRepository offers the record to
 * RepositoryDao<CfgSchedule>.AddIfNotExist.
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
    public class CfgSchedule : CfgDoc
    {
        
        string _name;
        [Index(6)]
        public virtual string name
        {
            get { return _name;}
            set { this.SetDelayedProperty(ref _name, value); }
        }
        
        string[] _planetIds;
        [Index(7)]
        public virtual string[] planetIds
        {
            get { return _planetIds;}
            set { this.SetDelayedProperty(ref _planetIds, value); }
        }
        
        /// <summary>
        /// noticeAt, rankStartAt, rankEndAt and buffExpiredAt are plain ints. This class enforces
        /// no unit or ordering on them; for example, nothing here keeps rankStartAt at or below
        /// rankEndAt.
        /// </summary>
        int _noticeAt;
        [Index(8)]
        public virtual int noticeAt
        {
            get { return _noticeAt;}
            set { this.SetDelayedProperty(ref _noticeAt, value); }
        }
        
        int _rankStartAt;
        [Index(9)]
        public virtual int rankStartAt
        {
            get { return _rankStartAt;}
            set { this.SetDelayedProperty(ref _rankStartAt, value); }
        }
        
        int _rankEndAt;
        [Index(10)]
        public virtual int rankEndAt
        {
            get { return _rankEndAt;}
            set { this.SetDelayedProperty(ref _rankEndAt, value); }
        }
        
        int _buffExpiredAt;
        [Index(11)]
        public virtual int buffExpiredAt
        {
            get { return _buffExpiredAt;}
            set { this.SetDelayedProperty(ref _buffExpiredAt, value); }
        }
        
        int _cycle;
        [Index(12)]
        public virtual int cycle
        {
            get { return _cycle;}
            set { this.SetDelayedProperty(ref _cycle, value); }
        }
        
        /// <summary>
        /// enabled is only a stored flag; this class never reads it, so a disabled schedule still
        /// reaches the repository through UpdateRepository.
        /// </summary>
        bool _enabled;
        [Index(13)]
        public virtual bool enabled
        {
            get { return _enabled;}
            set { this.SetDelayedProperty(ref _enabled, value); }
        }
        
        /// <summary>
        /// initialDelay and cycleRestartDelay are separate ints from the timing fields above, and
        /// this code gives them no unit either.
        /// </summary>
        int _initialDelay;
        [Index(14)]
        public virtual int initialDelay
        {
            get { return _initialDelay;}
            set { this.SetDelayedProperty(ref _initialDelay, value); }
        }
        
        /// <summary>
        /// bg, banner and subTitle are kept as raw strings, and nothing here resolves them.
        /// </summary>
        string _bg;
        [Index(15)]
        public virtual string bg
        {
            get { return _bg;}
            set { this.SetDelayedProperty(ref _bg, value); }
        }
        
        string _banner;
        [Index(16)]
        public virtual string banner
        {
            get { return _banner;}
            set { this.SetDelayedProperty(ref _banner, value); }
        }
        
        string _subTitle;
        [Index(17)]
        public virtual string subTitle
        {
            get { return _subTitle;}
            set { this.SetDelayedProperty(ref _subTitle, value); }
        }
        
        /// <summary>
        /// materials and stages have the same string-array shape as on CfgPlanet, but under
        /// different Index keys: 18 and 19 here, 10 and 11 there.
        /// </summary>
        string[] _materials;
        [Index(18)]
        public virtual string[] materials
        {
            get { return _materials;}
            set { this.SetDelayedProperty(ref _materials, value); }
        }
        
        string[] _stages;
        [Index(19)]
        public virtual string[] stages
        {
            get { return _stages;}
            set { this.SetDelayedProperty(ref _stages, value); }
        }
        
        int _cycleRestartDelay;
        [Index(20)]
        public virtual int cycleRestartDelay
        {
            get { return _cycleRestartDelay;}
            set { this.SetDelayedProperty(ref _cycleRestartDelay, value); }
        }
        public CfgSchedule() 
        {
        }
        public override void UpdateRepository()
        {
            RepositoryDao<CfgSchedule>.AddIfNotExist(this);
        }
        void _unusedMethod()
        {
            var include = new Dictionary<string, CfgSchedule>();
        }
    }
}
