/*
 * Records an attack reaching a sub map cell as a UsrEvent. It carries the positions, the cell id,
 * the attacker's id, full UsrInfo snapshots of attacker and defender, and the UsrWeapon used.
 * Properties take ZeroFormatter indexes 9 to 15. UpdateRepository registers the event and then
 * each nested document that is present.
 */
using Gamelogic.Grids2;
using Model.Item;
using Model.Multiplayer;
using UnityEngine;
using ZeroFormatter;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class UsrAttackArriveEvent : UsrEvent
    {
        private MapPoint2MF _position;
        private Vector3MF _phyPosition;

        private string _usrCellId;
        private string _attackerId;
        private UsrInfo _attacker;
        private UsrInfo _defender;
        
        private UsrWeapon _weapon;

        [Index(9)]
        public virtual MapPoint2MF position
        {
            get { return _position; }
            set { SetDelayedProperty(ref _position, value, "position"); }
        }
        [Index(10)]
        public virtual Vector3MF phyPosition
        {
            get { return _phyPosition; }
            set { SetDelayedProperty(ref _phyPosition, value, "phyPosition"); }
        }
        [Index(11)]
        public virtual string usrCellId
        {
            get { return _usrCellId; }
            set { SetDelayedProperty(ref _usrCellId, value, "usrCellId"); }
        }

        /// <summary>
        /// attackerId is stored apart from attacker, so the id stays available when the attacker
        /// snapshot is null; nothing here keeps the two in step.
        /// </summary>
        [Index(12)]
        public virtual string attackerId
        {
            get { return _attackerId; }
            set { SetDelayedProperty(ref _attackerId, value, "attackerId"); }
        }

        [Index(13)]
        public virtual UsrInfo attacker
        {
            get { return _attacker; }
            set { SetDelayedProperty(ref _attacker, value, "attacker"); }
        }

        [Index(14)]
        public virtual UsrInfo defender
        {
            get { return _defender; }
            set { SetDelayedProperty(ref _defender, value, "defender"); }
        }

        [Index(15)]
        public virtual UsrWeapon weapon
        {
            get { return _weapon; }
            set { SetDelayedProperty(ref _weapon, value, "weapon"); }
        }

        /// <summary>
        /// The event is added first, then attacker, defender and weapon, each skipped when null, so
        /// an event without a weapon or defender still registers without throwing. Each UsrInfo
        /// goes through its own virtual override, so a UsrRank in either slot lands in the UsrRank
        /// repository.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrAttackArriveEvent>.AddIfNotExist(this);
            if (attacker != null) attacker.UpdateRepository();
            if (defender != null) defender.UpdateRepository();
            if (weapon != null) weapon.UpdateRepository();
        }
    }
}
