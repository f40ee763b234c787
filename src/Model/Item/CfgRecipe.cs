/*
 * Holds the serializable config for a recipe: a cfgThingId, a list of ItemCount entries, and a
 * money amount plus three resource amounts. Each setter goes through SetDelayedProperty, and each
 * field has a fixed ZeroFormatter key. UpdateRepository hands the instance to
 * RepositoryDao<CfgRecipe>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using Model;
using ZeroFormatter;
using Newtonsoft.Json;

namespace Model.Item
{
	[ZeroFormattable]
	public class CfgRecipe : CfgDoc
	{
        string _cfgThingId;
        /// <summary>
        /// ZeroFormatter reads and writes fields by these Index keys, so renumbering or reusing one
        /// breaks data serialized earlier; this class's keys run from 6 to 11.
        /// </summary>
        [Index(6)]
        public virtual string cfgThingId
        {
            get { return _cfgThingId; }
            set { SetDelayedProperty(ref _cfgThingId, value); }
        }
		List<ItemCount> _itemList;
        [Index(7)]
        public virtual List<ItemCount> itemList
        {
            get { return _itemList; }
            set { SetDelayedProperty(ref _itemList, value); }
        }
        /// <summary>
        /// The four amounts are long here, while CfgThingLevel holds the same kinds of amount as
        /// int.
        /// </summary>
        long _money;
        [Index(8)]
        public virtual long money
        {
            get { return _money; }
            set { SetDelayedProperty(ref _money, value); }
        }
        long _resource1;
        [Index(9)]
        public virtual long resource1
        {
            get { return _resource1; }
            set { SetDelayedProperty(ref _resource1, value); }
        }
        long _resource2;
        [Index(10)]
        public virtual long resource2
        {
            get { return _resource2; }
            set { SetDelayedProperty(ref _resource2, value); }
        }
        long _resource3;
        [Index(11)]
        public virtual long resource3
        {
            get { return _resource3; }
            set { SetDelayedProperty(ref _resource3, value); }
        }
		public override void UpdateRepository()
		{
			RepositoryDao<CfgRecipe>.AddIfNotExist(this);
		}


		void _unusedMethod()
		{
			Dictionary<string, CfgRecipe> dict = new Dictionary<string, CfgRecipe>();
		}
	}
}
