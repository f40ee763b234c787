/*
 * Describes one server entry: its name, an integer config version and a ServerStatus value. Each
 * property writes through SetDelayedProperty under ZeroFormatter indices 6 to 8, and
 * UpdateRepository registers the entry with its repository.
 */
using System;
using System.Collections.Generic;
using CfgServerDao = Model.RepositoryDao<Model.Game.CfgServer>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class CfgServer : CfgDoc
    {
        public CfgServer()
        {
        }

        private string _name;
        private int _cfgVer;
        private ServerStatus _status;

        [Index(6)]
        public virtual string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetDelayedProperty(ref _name, value, "name");
            }
        }

        /// <summary>
        /// A plain int set as given; nothing in this class compares it with any other version
        /// value.
        /// </summary>
        [Index(7)]
        public virtual int cfgVer
        {
            get
            {
                return _cfgVer;
            }
            set
            {
                SetDelayedProperty(ref _cfgVer, value, "cfgVer");
            }
        }

        [Index(8)]
        public virtual ServerStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                SetDelayedProperty(ref _status, value, "status");
            }
        }

        /// <summary>
        /// Registers this server entry through AddIfNotExist on its repository.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgServerDao.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgServer>();
        }
    }
}
