/*
 * Holds AI tuning config per character class: two doubles, decisive and hpRemain, and a
 * skillPriority map from SkillType to an int priority, all serialized by ZeroFormatter at indexes
 * 6 to 9. UpdateRepository adds the instance to the CfgAi repository only.
 */
using Model.Character;
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgAi : CfgDoc
    {
        private CharacterClass _characterClass;
        [IndexAttribute(6)] public virtual CharacterClass characterClass { get { return _characterClass; }set { this.SetDelayedProperty<CharacterClass>(ref _characterClass, value, "characterClass"); } }

        private double _decisive;
        [IndexAttribute(7)] public virtual double decisive { get { return _decisive; }set { this.SetDelayedProperty<double>(ref _decisive, value, "decisive"); } }

        private double _hpRemain;
        [IndexAttribute(8)] public virtual double hpRemain { get { return _hpRemain; }set { this.SetDelayedProperty<double>(ref _hpRemain, value, "hpRemain"); } }

        /// <summary>
        /// The whole dictionary passes through the setter. Changing its entries later mutates the
        /// same object without going through SetDelayedProperty.
        /// </summary>
        private Dictionary<SkillType, int> _skillPriority;
        [IndexAttribute(9)] public virtual Dictionary<SkillType, int> skillPriority { get { return _skillPriority; }set { this.SetDelayedProperty<Dictionary<SkillType, int>>(ref _skillPriority, value, "skillPriority"); } }

        /// <summary>
        /// Does not call the CfgDoc base version, so only RepositoryDao&lt;CfgAi&gt; receives the
        /// object.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<CfgAi>.AddIfNotExist(this);
        }
		
        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgAi>();
			RepositoryDao<CfgAi>.MergeNonCbDictionary<SkillType, Int32>(null, null);
			RepositoryDao<CfgAi>.MergeDictionary<SkillType, Int32>(null, null);
			RepositoryDao<CfgAi>.DeleteDictionary<SkillType, Int32>(new Dictionary<SkillType, Int32>(), null, false);
        }
    }
}
