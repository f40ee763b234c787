/*
 * Stores a version number and a map of named timestamps for configuration data. It is serialized
 * with ZeroFormatter and registered in its repository.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model
{
    [ZeroFormattable]
    public class ConfigDataVersion : CbDocument
    {
        private int                         _ver;
        private Dictionary<string, DateTime>      _timeStamps;

        public ConfigDataVersion() { }
        
        /// <summary>
        /// ZeroFormatter keys this member by index 4 and the next by index 5, and it requires these
        /// properties to be virtual.
        /// </summary>
        [Index(4)]
        public virtual int ver
        {
            get { return _ver; }
            set { SetDelayedProperty(ref _ver, value); }
        }

        [Index(5)]
        public virtual Dictionary<string, DateTime> timeStamps
        {
            get { return _timeStamps; }
            set { SetDelayedProperty(ref _timeStamps, value); }
        }

        public override void UpdateRepository()
        {
            // This registers the instance unless the repository already holds an entry, as
            // AddIfNotExist decides.
            RepositoryDao<ConfigDataVersion>.AddIfNotExist(this);
        }
    }
}
