/*
 * Holds the per-level config of a thing: its type and level, the things it requires with their
 * minimum levels, build time, money and three resource costs, consumed items, gem price, art,
 * might and a stat map keyed by VarType. The static checks read a UsrGameAccount, using
 * buildingDict for buildings and thingDict for other entries. IsRequirementMet combines a cost
 * check against the current account with a reqDict pass through IsRequirementFullfilled.
 */
using System;
using System.Collections.Generic;
using Model.Farm;
using ZeroFormatter;
using Newtonsoft.Json;
using Model.Game;
using Service;

namespace Model.Item
{
    [ZeroFormattable]
    public class CfgThingLevel : CfgBaseDoc
    {

        ThingType _thingType;
        [Index(6)]
        public virtual ThingType thingType
        {
            get { return _thingType; }
            set { SetDelayedProperty(ref _thingType, value); }
        }
        int _level;
        [Index(7)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value); }
        }
        /// <summary>
        /// Keys are cfgThingIds, and values are the minimum level each one must reach;
        /// IsRequirementMet walks every entry.
        /// </summary>
        Dictionary<string, int> _reqDict;
        [Index(8)]
        public virtual Dictionary<string, int> reqDict
        {
            get { return _reqDict; }
            set { SetDelayedProperty(ref _reqDict, value); }
        }
        int _time;
        [Index(9)]
        public virtual int time
        {
            get { return _time; }
            set { SetDelayedProperty(ref _time, value); }
        }
        int _money;
        [Index(10)]
        public virtual int money
        {
            get { return _money; }
            set { SetDelayedProperty(ref _money, value); }
        }
        int _resource1;
        [Index(11)]
        public virtual int resource1
        {
            get { return _resource1; }
            set { SetDelayedProperty(ref _resource1, value); }
        }
        int _resource2;
        [Index(12)]
        public virtual int resource2
        {
            get { return _resource2; }
            set { SetDelayedProperty(ref _resource2, value); }
        }
        int _resource3;
        [Index(13)]
        public virtual int resource3
        {
            get { return _resource3; }
            set { SetDelayedProperty(ref _resource3, value); }
        }

        /// <summary>
        /// IsRequirementMet does not read consumeDict or gemCount; it compares only the four
        /// amounts and reqDict.
        /// </summary>
        Dictionary<string, int> _consumeDict;
        [Index(14)]
        public virtual Dictionary<string, int> consumeDict
        {
            get { return _consumeDict; }
            set { SetDelayedProperty(ref _consumeDict, value); }
        }
        int _gemCount;
        [Index(15)]
        public virtual int gemCount
        {
            get { return _gemCount; }
            set { SetDelayedProperty(ref _gemCount, value); }
        }
        string _prefab;
        [Index(16)]
        public virtual string prefab
        {
            get { return _prefab; }
            set { SetDelayedProperty(ref _prefab, value); }
        }
        string _icon;
        [Index(17)]
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value); }
        }
        int _might;
        [Index(18)]
        public virtual int might
        {
            get { return _might; }
            set { SetDelayedProperty(ref _might, value); }
        }
        Dictionary<VarType, double> _vals;
        [Index(19)]
        public virtual Dictionary<VarType, double> vals
        {
            get { return _vals; }
            set { SetDelayedProperty(ref _vals, value); }
        }


        /// <summary>
        /// Takes the account as a parameter instead of fetching one, so IsRequirementMet can check
        /// every entry against a single account.
        /// </summary>
        public static bool IsRequirementFullfilled(string cfgThingId, int level, UsrGameAccount acc)
        {
            // A null account fails every requirement.
            if (acc == null)
                return false;
            // Buildings are searched first, matched by cfgThingId. Any one matching building at or
            // above the level is enough, so other copies of the same building need not qualify.
            foreach (var pair in acc.buildingDict)
            {
                UsrBuilding building = pair.Value;
                if (building.cfgThingId == cfgThingId && building.level >= level)
                {
                    return true;
                }
            }
            // If no building matches, the thing map is checked by the same id, which covers
            // entries held outside buildingDict.
            if (acc.thingDict.ContainsKey(cfgThingId) && acc.thingDict[cfgThingId].level >= level)
            {
                return true;
            }
            return false;
        }
        //requirements fullfilled
        public static bool IsBldgRequirementFullfilled(string cfgThingId, int level)
        {
            // An id whose CfgThing is not a building counts as fulfilled here.
            if (!CfgThing.IsBlding(RepositoryDao<CfgThing>.Get(cfgThingId).thingType))
                return true;

            // Unlike IsRequirementFullfilled, this fetches the account from GameAccountService and
            // looks only at buildingDict.
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            foreach (var pair in acc.buildingDict)
            {
                UsrBuilding building = pair.Value;
                if (building.cfgThingId == cfgThingId && building.level >= level)
                {
                    return true;
                }
            }
            return false;
        }
        //requirements fullfilled
        public static bool IsTechRequirementFullfilled(string cfgThingId, int level)
        {
            // A non-tech id counts as fulfilled; a tech id is checked only against thingDict.
            if (!CfgThing.IsTech(RepositoryDao<CfgThing>.Get(cfgThingId).thingType))
                return true;

            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();

            if (acc.thingDict.ContainsKey(cfgThingId) && acc.thingDict[cfgThingId].level >= level)
            {
                return true;
            }
            return false;
        }

        public bool IsRequirementMet()
        {
            UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
            // Any single cost above the balance fails at once, and equal amounts pass. For
            // example, money 500 against a balance of 500 passes, and 501 fails.
            if (this.money > acc.money
                || this.resource1 > acc.resource1
                || this.resource2 > acc.resource2
                || this.resource3 > acc.resource3)
                return false;
            // Each requirement is checked against the account fetched above; an empty reqDict
            // leaves only the cost check.
            foreach (KeyValuePair<string, int> pair in this.reqDict)
            {
                if (!IsRequirementFullfilled(pair.Key, pair.Value, acc))
                {
                    return false;
                }
            }
            return true;
        }

        public int GemCountForInstantUpgrade(int star)
        {
            // The gem price scales linearly with star: gemCount 20 at star 3 costs 60, and star 0
            // costs nothing.
            return gemCount * star;
        }
		
		public override void UpdateRepository()
		{
			RepositoryDao<CfgThingLevel>.AddIfNotExist(this);
		}
		
		
		void _unusedMethod()
		{
			Dictionary<string, CfgThingLevel> dict = new Dictionary<string, CfgThingLevel>();
			RepositoryDao<CfgThingLevel>.MergeNonCbDictionary<string, int>(null, null);
			RepositoryDao<CfgThingLevel>.MergeDictionary<string, int>(null, null);
			RepositoryDao<CfgThingLevel>.DeleteDictionary<string, int>(new Dictionary<string, int>(), null, false);
			RepositoryDao<CfgThingLevel>.MergeNonCbDictionary<VarType, double>(null, null);
			RepositoryDao<CfgThingLevel>.MergeDictionary<VarType, double>(null, null);
			RepositoryDao<CfgThingLevel>.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
		}
    }

}
