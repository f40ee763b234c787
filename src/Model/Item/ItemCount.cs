/*
 * Pairs a cfgThingId with a count under ZeroFormatter keys 0 and 1. CfgRecipe and CfgSalvageRecipe
 * hold lists of these as their itemList.
 */
using System;
using System.Collections.Generic;
using Model;
using Model.Item;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Item
{
	[ZeroFormattable]
	public class ItemCount : Document
    {
        string _cfgThingId;
        [Index(0)]
        public virtual string cfgThingId
        {
            get { return _cfgThingId; }
            set { SetDelayedProperty(ref _cfgThingId, value); }
        }
        /// <summary>
        /// Nothing here checks the range of count.
        /// </summary>
        int _count;
        [Index(1)]
        public virtual int count
        {
            get { return _count; }
            set { SetDelayedProperty(ref _count, value); }
        }
		
		
		void _unusedMethod()
		{
			Dictionary<string, ItemCount> dict = new Dictionary<string, ItemCount>();
		}
    }
}
