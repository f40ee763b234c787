/*
 * Defines a serializable modifier record and builds its readable description. Each attribute a
 * modifier affects has a lower value in valsFrom and, optionally, an upper value in valsTo. Desc
 * walks valsFrom, pairs each key with valsTo when present, and hands names and numbers to
 * FarmService for formatting. The other fields are stored at ZeroFormatter indexes 6 to 20 through
 * setters that call SetDelayedProperty, and UpdateRepository registers the record with
 * RepositoryDao<CfgModifier>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using Service;
using UnityEngine;
using ZeroFormatter;

/*!
 * 请用CodeGenerateor的工具来生成，不要修改，以确保和Server端的一致性.
 */

namespace Model.Item
{

    [ZeroFormattable]
    public class CfgModifier : CfgBaseDoc
    {
        #region [[ ------- getter and setter bean begin ------- ]]

        [Index(6)] 
        public virtual ModifierType modifierType
        {
            get { return _modifierType; }
            set { SetDelayedProperty(ref _modifierType, value, "modifierType"); }
        }

        [Index(7)] 
        public virtual string icon
        {
            get { return _icon; }
            set { SetDelayedProperty(ref _icon, value, "icon"); }
        }

        [Index(8)] 
        public virtual string name
        {
            get { return _name; }
            set { SetDelayedProperty(ref _name, value, "name"); }
        }

        [Index(9)] 
        public virtual string desc
        {
            get { return _desc; }
            set { SetDelayedProperty(ref _desc, value, "desc"); }
        }

        /// <summary>
        /// valsFrom drives Desc: only its keys are listed, so an attribute present only in valsTo
        /// never appears.
        /// </summary>
        [Index(10)] 
        public virtual Dictionary<VarType, double> valsFrom
        {
            get { return _valsFrom; }
            set { SetDelayedProperty(ref _valsFrom, value, "valsFrom"); }
        }

        /// <summary>
        /// A key here turns the matching valsFrom entry into a range, shown from the valsFrom value
        /// to this one.
        /// </summary>
        [Index(11)] 
        public virtual Dictionary<VarType, double> valsTo
        {
            get { return _valsTo; }
            set { SetDelayedProperty(ref _valsTo, value, "valsTo"); }
        }

        [Index(12)] 
        public virtual string salvageThingId
        {
            get { return _salvageThingId; }
            set { SetDelayedProperty(ref _salvageThingId, value, "salvageThingId"); }
        }

        [Index(13)] 
        public virtual int salvageAmount
        {
            get { return _salvageAmount; }
            set { SetDelayedProperty(ref _salvageAmount, value, "salvageAmount"); }
        }

        [Index(14)] 
        public virtual long money
        {
            get { return _money; }
            set { SetDelayedProperty(ref _money, value, "money"); }
        }

        [Index(15)] 
        public virtual long resource1
        {
            get { return _resource1; }
            set { SetDelayedProperty(ref _resource1, value, "resource1"); }
        }

        [Index(16)]
        public virtual long resource2
        {
            get { return _resource2; }
            set { SetDelayedProperty(ref _resource2, value, "resource2"); }
        }

        [Index(17)]
        public virtual long resource3
        {
            get { return _resource3; }
            set { SetDelayedProperty(ref _resource3, value, "resource3"); }
        }

        [Index(18)]
        public virtual int star
        {
            get { return _star; }
            set { SetDelayedProperty(ref _star, value, "star"); }
        }

        /// <summary>
        /// weight is always the first item of the description, formatted as VarType.ModifierWeight.
        /// </summary>
        [Index(19)]
        public virtual int weight
        {
            get { return _weight; }
            set { SetDelayedProperty(ref _weight, value, "weight"); }
        }

        [Index(20)]
        public virtual string iconShard
        {
            get { return _iconShard; }
            set { SetDelayedProperty(ref _iconShard, value, "iconShard"); }
        }
        #endregion [[ ------- getter and setter bean end ------- ]]

        /// <summary>
        /// Returns the weight part followed by one part per valsFrom entry, in the dictionary's
        /// enumeration order. For weight 5, valsFrom {A: 1, B: 2}, valsTo {A: 3} and false, the
        /// result is the weight text, then " | " with A's name and FormatAttributeRange(1, 3), then
        /// " | " with B's name and its colored 2. Both valsFrom and valsTo must be non-null.
        /// </summary>
        public string Desc(bool separateWithLineBreak = true)
        {
            string desc = $"{FarmService.GetAttributeName(VarType.ModifierWeight)} {FarmService.FormatAttributeColored(VarType.ModifierWeight, this.weight)}";
            foreach (var valFromPair in this.valsFrom)
            {
                //遍历每一个属性
                VarType attrType = valFromPair.Key;
                double fromValue = valFromPair.Value;
                
                // The separator is added before each attribute's text rather than after it, so the
                // string never ends in a stray newline or bar.
                if(separateWithLineBreak)
                    desc += "\n";
                else
                    desc += " | ";
                
                // ContainsKey is checked first so that a missing upper value falls back to the
                // fixed-value format instead of making the indexer throw KeyNotFoundException.
                if (this.valsTo.ContainsKey(attrType))
                {
                    double toValue = this.valsTo[attrType];
                    desc += string.Format($"{FarmService.GetAttributeName(attrType)} {FarmService.FormatAttributeRange(fromValue, toValue)}");
                }
                else
                {
                    //只显示固定值
                    desc += string.Format($"{FarmService.GetAttributeName(attrType)} {FarmService.FormatAttributeColored(attrType, fromValue)}");
                }
                
            }

            return desc;
        }

        #region [[ ======= basic begin ======= ]]

        #endregion [[ ======= basic end ======= ]]

        #region [[ ------- bean field begin ------- ]]

        private ModifierType _modifierType;

        private string _icon;

        private string _name;

        private string _desc;

        private Dictionary<VarType, double> _valsFrom;

        private Dictionary<VarType, double> _valsTo;

        private string _salvageThingId;

        private int _salvageAmount;

        private long _money;

        private long _resource1;

        private long _resource2;

        private long _resource3;

        private int _star;

        private int _weight;

        private string _iconShard;

        #endregion [[ ------- bean field end ------- ]]


        #region ------------ methods begin...

        /// <summary>
        /// Registers only in the CfgModifier repository, and no base implementation is called.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgModifier>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var updateIdDic = new Dictionary<string, CfgModifier>();
            RepositoryDao<CfgModifier>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<CfgModifier>.MergeDictionary<VarType, double>(null, null);
        }

        #endregion ------------ methods end...
    }
}
