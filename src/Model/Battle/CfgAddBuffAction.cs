/*
 * Extends the battle action config with the id of a buff to add, stored at index 31, the first
 * index after CfgBattleAction's last one (30). UpdateRepository registers the object in the base
 * CfgBattleAction repository first, then in its own.
 */
using Model.Character;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Battle
{
    [ZeroFormattableAttribute]
    public class CfgAddBuffAction : CfgBattleAction
    {
        private string _buffId;
        [IndexAttribute(31)] public virtual string buffId { get { return _buffId; }set { this.SetDelayedProperty<string>(ref _buffId, value, "buffId"); } }

        public override void UpdateRepository()
        {
            base.UpdateRepository();
            RepositoryDao<CfgAddBuffAction>.AddIfNotExist(this);
        }

        private void _unusedMethod()
        {
            var _members = new Dictionary<string, CfgBattleAction>();
        }
    }
}
