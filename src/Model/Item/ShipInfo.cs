/*
 * Holds a serializable record of one ship entry: cfgThingId, level, star and stack under
 * ZeroFormatter keys 0 to 3. level and star are the same pair that CfgThing's static multiplier
 * and cost formulas take.
 */
using System;
using ZeroFormatter;
using Newtonsoft.Json;

namespace Model.Item
{
    [ZeroFormattable]
    public class ShipInfo : Document
    {
        string _cfgThingId;
        [Index(0)]
        public virtual string cfgThingId
        {
            get { return _cfgThingId; }
            set { SetDelayedProperty(ref _cfgThingId, value); }
        }
        int _level;
        [Index(1)]
        public virtual int level
        {
            get { return _level; }
            set { SetDelayedProperty(ref _level, value); }
        }
        int _star;
        [Index(2)]
        public virtual int star
        {
            get { return _star; }
            set { SetDelayedProperty(ref _star, value); }
        }
        int _stack;
        [Index(3)]
        public virtual int stack
        {
            get { return _stack; }
            set { SetDelayedProperty(ref _stack, value); }
        }
    }
}
