/*
 * Holds a serializable pair of a cfgSkillId and a star value under ZeroFormatter keys 0 and 1,
 * with setters routed through SetDelayedProperty.
 */
using System;
using Model;
using Model.Item;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Item
{
    [ZeroFormattable]
    public class LvlLock : Document
    {
        string _cfgSkillId;
        [Index(0)]
        public virtual string cfgSkillId
        {
            get { return _cfgSkillId; }
            set { SetDelayedProperty(ref _cfgSkillId, value); }
        }

        int _star;
        [Index(1)]
        public virtual int star
        {
            get { return _star; }
            set { SetDelayedProperty(ref _star, value); }
        }
    }
}
