/*
 * Holds the serializable salvage config: an int money amount and an ItemCount list under
 * ZeroFormatter keys 6 and 7. UpdateRepository passes the instance to
 * RepositoryDao<CfgSalvageRecipe>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using Newtonsoft.Json;

namespace Model.Item
{
	[ZeroFormattable]
	public class CfgSalvageRecipe : CfgDoc
	{
		/// <summary>
		/// money is an int here, unlike the long amounts in CfgRecipe.
		/// </summary>
		int _money;
        [Index(6)]
        public virtual int money
        {
            get { return _money; }
            set { SetDelayedProperty(ref _money, value); }
        }
		List<ItemCount> _itemList;
        [Index(7)]
        public virtual List<ItemCount> itemList
        {
            get { return _itemList; }
            set { SetDelayedProperty(ref _itemList, value); }
        }
		public override void UpdateRepository()
		{
			RepositoryDao<CfgSalvageRecipe>.AddIfNotExist(this);
		}


		void _unusedMethod()
		{
			Dictionary<string, CfgSalvageRecipe> dict = new Dictionary<string, CfgSalvageRecipe>();
		}
	}
}
