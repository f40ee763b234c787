/*
 * Holds a serializable offer record: an offer series id and a cfgThingId, with a stack size, a gem
 * count, a price with a currency id, an end time and a bought flag, under ZeroFormatter keys 0 to
 * 7. It holds data only; each setter goes through SetDelayedProperty, and nothing here checks any
 * value.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using Newtonsoft.Json;

namespace Model.Item
{
    [ZeroFormattable]
    public class ItemOffer : Document
    {
        string _cfgOfferSeriesId;
        [Index(0)]
        public virtual string cfgOfferSeriesId
        {
            get { return _cfgOfferSeriesId; }
            set { SetDelayedProperty(ref _cfgOfferSeriesId, value); }
        }
        string _cfgThingId;
        [Index(1)]
        public virtual string cfgThingId
        {
            get { return _cfgThingId; }
            set { SetDelayedProperty(ref _cfgThingId, value); }
        }
        int _stack;
        [Index(2)]
        public virtual int stack
        {
            get { return _stack; }
            set { SetDelayedProperty(ref _stack, value); }
        }
        int _gemCount;
        [Index(3)]
        public virtual int gemCount
        {
            get { return _gemCount; }
            set { SetDelayedProperty(ref _gemCount, value); }
        }
        /// <summary>
        /// price and gemCount are separate fields, and nothing here relates them to each other or
        /// to currencyId.
        /// </summary>
        int _price;
        [Index(4)]
        public virtual int price
        {
            get { return _price; }
            set { SetDelayedProperty(ref _price, value); }
        }
        string _currencyId;
        [Index(5)]
        public virtual string currencyId
        {
            get { return _currencyId; }
            set { SetDelayedProperty(ref _currencyId, value); }
        }
        /// <summary>
        /// endAt is a plain DateTime with no time-zone handling here, so its Kind is whatever was
        /// assigned or deserialized.
        /// </summary>
        DateTime _endAt;
        [Index(6)]
        public virtual DateTime endAt
        {
            get { return _endAt; }
            set { SetDelayedProperty(ref _endAt, value); }
        }
        bool _bought;
        [Index(7)]
        public virtual bool bought
        {
            get { return _bought; }
            set { SetDelayedProperty(ref _bought, value); }
        }

		
		void _unusedMethod()
		{
			Dictionary<string, ItemOffer> dict = new Dictionary<string, ItemOffer>();
		}
    }
}
