/*
 * Maps one localization key to its text in each language, stored in a string dictionary. Both
 * properties write through SetDelayedProperty, and UpdateRepository registers the entry with its
 * repository. This class has no ZeroFormatter attributes, unlike its sibling config types.
 */
using System.Collections.Generic;
using CfgLocalizeDao = Model.RepositoryDao<Model.Game.CfgLocalize>;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    public class CfgLocalize : CfgDoc
    {
        public CfgLocalize()
        {
        }

        private string _key;
        private Dictionary<string, string> _values;


        public virtual string key
        {
            get { return _key; }
            set { SetDelayedProperty(ref _key, value, "key"); }
        }

        /// <summary>
        /// The whole dictionary is replaced on set; editing the returned dictionary in place does
        /// not go through SetDelayedProperty.
        /// </summary>
        public virtual Dictionary<string, string> values
        {
            get { return _values; }
            set { SetDelayedProperty(ref _values, value, "values"); }
        }


        /// <summary>
        /// Registers this entry by instance through AddIfNotExist.
        /// </summary>
        public override void UpdateRepository()
        {
            CfgLocalizeDao.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var dict = new Dictionary<string, CfgLocalize>();
            CfgLocalizeDao.MergeNonCbDictionary<string, string>(null, null);
            CfgLocalizeDao.MergeDictionary<string, string>(null, null);
            CfgLocalizeDao.DeleteDictionary<string, string>(new Dictionary<string, string>(), null, false);
        }
    }
}
