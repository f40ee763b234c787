/*
 * Holds one saved modifier: the id of a config entry, a modifier type, a map of attribute values
 * and a weight, each stored through SetDelayedProperty. Desc turns the weight and values into
 * display text using FarmService. ShipType sorts the modifier into one of three ship classes by
 * its first recognised key. UpdateRepository registers the instance with RepositoryDao.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Item
{
    [ZeroFormattable]
    public class UsrModifier : UsrDoc
    {
        #region [Save Game] Properties
        private string          _cfgModifierId;
        /// <summary>
        /// Index values set the ZeroFormatter member positions, and the properties are virtual as
        /// ZeroFormatter requires. Renumbering them changes the saved layout, so existing saves
        /// would no longer read back.
        /// </summary>
        [Index(5)] public virtual string cfgModifierId
        {
            get { return _cfgModifierId; }
            set { SetDelayedProperty(ref _cfgModifierId, value, "cfgModifierId"); }
        }

        private ModifierType    _modifierType;
        [Index(6)] public virtual ModifierType modifierType
        {
            get { return _modifierType; }
            set { SetDelayedProperty(ref _modifierType, value, "modifierType"); }
        }

        private Dictionary<VarType, double> _vals;
        [Index(7)] public virtual Dictionary<VarType, double> vals
        {
            get { return _vals; }
            set { SetDelayedProperty(ref _vals, value, "vals"); }
        }

        private int             _weight;
        [Index(8)] public virtual int weight
        {
            get { return _weight; }
            set { SetDelayedProperty(ref _weight, value, "weight"); }
        }
        #endregion

        /// <summary>
        /// Looked up on every read instead of being stored, so it always follows cfgModifierId.
        /// IgnoreFormat keeps it out of the save.
        /// </summary>
        [IgnoreFormat] public CfgModifier cfgModifier
        {
            get { return RepositoryDao<CfgModifier>.Get(cfgModifierId); }
        }

        public string Desc(bool separateWithLineBreak = true)
        {
            // Only the line-break form opens with the weight entry. The compact form starts empty
            // and leaves the weight out entirely.
            string desc = separateWithLineBreak
                ? string.Format("{0} {1}", Service.FarmService.GetAttributeName(VarType.ModifierWeight), Service.FarmService.FormatAttributeColored(VarType.ModifierWeight, weight))
                : string.Empty;
            // vals must be non-null, because foreach over a null dictionary throws.
            foreach (KeyValuePair<VarType, double> pair in vals)
            {
                VarType varType = pair.Key;
                double val = pair.Value;
                if (separateWithLineBreak)
                    desc += "\n";
                else
                {
                    // The separator is added only once desc already holds text, so the compact
                    // form never starts with " | ". Two values give "A x | B y".
                    if (desc != string.Empty)
                        desc += " | ";
                }
                desc += string.Format("{0} {1}", Service.FarmService.GetAttributeName(varType), Service.FarmService.FormatAttributeColored(varType, val));
            }
            return desc;
        }

        public CharacterClass ShipType()
        {
            // Returns on the first key that falls in one of the three groups. The order is the
            // dictionary's enumeration order, so if keys from two groups are present, the result
            // depends on that order.
            foreach (KeyValuePair<VarType, double> pair in vals)
            {
                if (pair.Key == VarType.BsCvAtk || pair.Key == VarType.BsCvAtkMult
                || pair.Key == VarType.BsCvDf   || pair.Key == VarType.BsCvDfMult
                || pair.Key == VarType.BsCvHp   || pair.Key == VarType.BsCvHpMult)
                    return CharacterClass.BsTank;
                else if (pair.Key == VarType.BsDsAtk || pair.Key == VarType.BsDsAtkMult
                     ||  pair.Key == VarType.BsDsDf  || pair.Key == VarType.BsDsDfMult
                     ||  pair.Key == VarType.BsDsHp  || pair.Key == VarType.BsDsHpMult)
                    return CharacterClass.BsSpeeder;
                else if (pair.Key == VarType.BsFgAtk || pair.Key == VarType.BsFgAtkMult
                     ||  pair.Key == VarType.BsFgDf  || pair.Key == VarType.BsFgDfMult
                     ||  pair.Key == VarType.BsFgHp  || pair.Key == VarType.BsFgHpMult)
                    return CharacterClass.BsRanger;
            }
            // Reached when vals is empty or holds no key from the three groups.
            return CharacterClass.Any;
        }

        public override void UpdateRepository()
        {
            RepositoryDao<UsrModifier>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            Dictionary<string, UsrModifier> _1 = new Dictionary<string, UsrModifier>();
            RepositoryDao<UsrModifier>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<UsrModifier>.MergeDictionary<VarType, double>(null, null);
        }
    }
}
