/*
 * Records one attack between two players as a ZeroFormatter document. It holds matching attacker
 * and defender identity, level, score and power fields, the outcome flags, and money plus three
 * resources, each with a protected counterpart. It also holds the ships and crews each side lost.
 * The properties are virtual and indexed from 5 to 42 without gaps, and each setter passes its
 * backing field by ref to SetDelayedProperty. UpdateRepository adds the event to
 * RepositoryDao<UsrAttackEvent> and then calls UpdateRepository on every UsrShip and UsrEquipment
 * in the four loss and crew dictionaries.
 */
using Model.Item;
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game {
    /// <summary>
    /// ZeroFormatter requires indexed properties on a class to be virtual, so [ZeroFormattable]
    /// works here only together with the virtual modifiers below.
    /// </summary>
    [ZeroFormattable]
    public class UsrAttackEvent : UsrDoc {
        /// <summary>Version part of the ids, as in "UsrAttackEvent_v1_12".</summary>
        public const int version = 1;
        /// <summary>
        /// Each backing field in this class is read and written only through its own property, and
        /// every write goes through SetDelayedProperty.
        /// </summary>
        string _attackerId;
        /// <summary>
        /// Indexes 5 to 12 describe the attacker, and 13 to 20 repeat the same eight fields in the
        /// same order for the defender. Each pair is therefore 8 apart: attackerLevel is 11 and
        /// defenderLevel is 19.
        /// </summary>
        [Index(5)]
        public virtual string attackerId {
            get {
                return _attackerId;
            }
            set {
                // SetDelayedProperty receives the field by ref, so the stored value changes only
                // inside that call. Assigning _attackerId directly would skip that call.
                this.SetDelayedProperty(ref _attackerId, value);
            }
        }

        string _attackerName;
        [Index(6)]
        public virtual string attackerName {
            get {
                return _attackerName;
            }
            set {
                this.SetDelayedProperty(ref _attackerName, value);
            }
        }

        string _attackerIcon;
        [Index(7)]
        public virtual string attackerIcon {
            get {
                return _attackerIcon;
            }
            set {
                this.SetDelayedProperty(ref _attackerIcon, value);
            }
        }

        /// <summary>
        /// The alliance id, name and tag are three independent strings; nothing here keeps them
        /// consistent. Each one is null until it is set.
        /// </summary>
        string _attackerAllianceId;
        [Index(8)]
        public virtual string attackerAllianceId {
            get {
                return _attackerAllianceId;
            }
            set {
                this.SetDelayedProperty(ref _attackerAllianceId, value);
            }
        }

        string _attackerAllianceName;
        [Index(9)]
        public virtual string attackerAllianceName {
            get {
                return _attackerAllianceName;
            }
            set {
                this.SetDelayedProperty(ref _attackerAllianceName, value);
            }
        }

        string _attackerAllianceTag;
        [Index(10)]
        public virtual string attackerAllianceTag {
            get {
                return _attackerAllianceTag;
            }
            set {
                this.SetDelayedProperty(ref _attackerAllianceTag, value);
            }
        }

        int _attackerLevel;
        [Index(11)]
        public virtual int attackerLevel {
            get {
                return _attackerLevel;
            }
            set {
                this.SetDelayedProperty(ref _attackerLevel, value);
            }
        }

        int _attackerScore;
        [Index(12)]
        public virtual int attackerScore {
            get {
                return _attackerScore;
            }
            set {
                this.SetDelayedProperty(ref _attackerScore, value);
            }
        }

        string _defenderId;
        [Index(13)]
        public virtual string defenderId {
            get {
                return _defenderId;
            }
            set {
                this.SetDelayedProperty(ref _defenderId, value);
            }
        }

        string _defenderName;
        [Index(14)]
        public virtual string defenderName {
            get {
                return _defenderName;
            }
            set {
                this.SetDelayedProperty(ref _defenderName, value);
            }
        }

        string _defenderIcon;
        [Index(15)]
        public virtual string defenderIcon {
            get {
                return _defenderIcon;
            }
            set {
                this.SetDelayedProperty(ref _defenderIcon, value);
            }
        }

        string _defenderAllianceId;
        [Index(16)]
        public virtual string defenderAllianceId {
            get {
                return _defenderAllianceId;
            }
            set {
                this.SetDelayedProperty(ref _defenderAllianceId, value);
            }
        }

        string _defenderAllianceName;
        [Index(17)]
        public virtual string defenderAllianceName {
            get {
                return _defenderAllianceName;
            }
            set {
                this.SetDelayedProperty(ref _defenderAllianceName, value);
            }
        }

        string _defenderAllianceTag;
        [Index(18)]
        public virtual string defenderAllianceTag {
            get {
                return _defenderAllianceTag;
            }
            set {
                this.SetDelayedProperty(ref _defenderAllianceTag, value);
            }
        }

        int _defenderLevel;
        [Index(19)]
        public virtual int defenderLevel {
            get {
                return _defenderLevel;
            }
            set {
                this.SetDelayedProperty(ref _defenderLevel, value);
            }
        }

        int _defenderScore;
        [Index(20)]
        public virtual int defenderScore {
            get {
                return _defenderScore;
            }
            set {
                this.SetDelayedProperty(ref _defenderScore, value);
            }
        }

        /// <summary>
        /// attackTime is default(DateTime), which equals DateTime.MinValue, until it is assigned,
        /// because the constructor sets nothing.
        /// </summary>
        DateTime _attackTime;
        [Index(21)]
        public virtual DateTime attackTime {
            get {
                return _attackTime;
            }
            set {
                this.SetDelayedProperty(ref _attackTime, value);
            }
        }

        /// <summary>
        /// attackerWin and draw (index 41) are independent flags, and this class does not derive
        /// one from the other.
        /// </summary>
        bool _attackerWin;
        [Index(22)]
        public virtual bool attackerWin {
            get {
                return _attackerWin;
            }
            set {
                this.SetDelayedProperty(ref _attackerWin, value);
            }
        }

        /// <summary>
        /// attackerPower and defenderPower sit at 23 and 24, outside the two 5 to 20 per-side
        /// blocks, so the offset-of-8 pairing does not apply to them.
        /// </summary>
        int _attackerPower;
        [Index(23)]
        public virtual int attackerPower {
            get {
                return _attackerPower;
            }
            set {
                this.SetDelayedProperty(ref _attackerPower, value);
            }
        }

        int _defenderPower;
        [Index(24)]
        public virtual int defenderPower {
            get {
                return _defenderPower;
            }
            set {
                this.SetDelayedProperty(ref _defenderPower, value);
            }
        }

        /// <summary>
        /// Only the defender has a fleet type field; there is no attacker counterpart.
        /// </summary>
        string _defenderFleetType;
        [Index(25)]
        public virtual string defenderFleetType {
            get {
                return _defenderFleetType;
            }
            set {
                this.SetDelayedProperty(ref _defenderFleetType, value);
            }
        }

        /// <summary>
        /// UpdateRepository visits every value in this map, so each entry must hold a non-null
        /// UsrShip, or the cascade throws at that entry.
        /// </summary>
        Dictionary<string, UsrShip> _attackerShipLost;
        [Index(26)]
        public virtual Dictionary<string, UsrShip> attackerShipLost {
            get {
                return _attackerShipLost;
            }
            set {
                this.SetDelayedProperty(ref _attackerShipLost, value);
            }
        }

        /// <summary>
        /// The crew maps hold UsrEquipment values and are cascaded the same way as the ship maps.
        /// </summary>
        Dictionary<string, UsrEquipment> _attackerCrews;
        [Index(27)]
        public virtual Dictionary<string, UsrEquipment> attackerCrews {
            get {
                return _attackerCrews;
            }
            set {
                this.SetDelayedProperty(ref _attackerCrews, value);
            }
        }

        Dictionary<string, UsrShip> _defenderShipLost;
        [Index(28)]
        public virtual Dictionary<string, UsrShip> defenderShipLost {
            get {
                return _defenderShipLost;
            }
            set {
                this.SetDelayedProperty(ref _defenderShipLost, value);
            }
        }

        Dictionary<string, UsrEquipment> _defenderCrews;
        [Index(29)]
        public virtual Dictionary<string, UsrEquipment> defenderCrews {
            get {
                return _defenderCrews;
            }
            set {
                this.SetDelayedProperty(ref _defenderCrews, value);
            }
        }

        /// <summary>
        /// thingStack maps string keys to int counts. UpdateRepository does not walk it, because
        /// int values have no repository call of their own.
        /// </summary>
        Dictionary<string, int> _thingStack;
        [Index(30)]
        public virtual Dictionary<string, int> thingStack {
            get {
                return _thingStack;
            }
            set {
                this.SetDelayedProperty(ref _thingStack, value);
            }
        }

        /// <summary>
        /// money and resource1 to resource3 (indexes 31 to 34) each pair with a Protected field at
        /// index plus 4. For example, resource2 at 33 pairs with resource2Protected at 37. All
        /// eight are long, so amounts above int's 2,147,483,647 still fit.
        /// </summary>
        long _money;
        [Index(31)]
        public virtual long money {
            get {
                return _money;
            }
            set {
                this.SetDelayedProperty(ref _money, value);
            }
        }

        long _resource1;
        [Index(32)]
        public virtual long resource1 {
            get {
                return _resource1;
            }
            set {
                this.SetDelayedProperty(ref _resource1, value);
            }
        }

        long _resource2;
        [Index(33)]
        public virtual long resource2 {
            get {
                return _resource2;
            }
            set {
                this.SetDelayedProperty(ref _resource2, value);
            }
        }

        long _resource3;
        [Index(34)]
        public virtual long resource3 {
            get {
                return _resource3;
            }
            set {
                this.SetDelayedProperty(ref _resource3, value);
            }
        }

        long _moneyProtected;
        [Index(35)]
        public virtual long moneyProtected {
            get {
                return _moneyProtected;
            }
            set {
                this.SetDelayedProperty(ref _moneyProtected, value);
            }
        }

        long _resource1Protected;
        [Index(36)]
        public virtual long resource1Protected {
            get {
                return _resource1Protected;
            }
            set {
                this.SetDelayedProperty(ref _resource1Protected, value);
            }
        }

        long _resource2Protected;
        [Index(37)]
        public virtual long resource2Protected {
            get {
                return _resource2Protected;
            }
            set {
                this.SetDelayedProperty(ref _resource2Protected, value);
            }
        }

        long _resource3Protected;
        [Index(38)]
        public virtual long resource3Protected {
            get {
                return _resource3Protected;
            }
            set {
                this.SetDelayedProperty(ref _resource3Protected, value);
            }
        }

        /// <summary>
        /// These ShipInfo lists are separate from the UsrShip dictionaries at 26 and 28, and
        /// UpdateRepository does not walk them.
        /// </summary>
        List<ShipInfo> _attackerLost;
        [Index(39)]
        public virtual List<ShipInfo> attackerLost {
            get {
                return _attackerLost;
            }
            set {
                this.SetDelayedProperty(ref _attackerLost, value);
            }
        }

        List<ShipInfo> _defenderLost;
        [Index(40)]
        public virtual List<ShipInfo> defenderLost {
            get {
                return _defenderLost;
            }
            set {
                this.SetDelayedProperty(ref _defenderLost, value);
            }
        }

        bool _draw;
        [Index(41)]
        public virtual bool draw {
            get {
                return _draw;
            }
            set {
                this.SetDelayedProperty(ref _draw, value);
            }
        }

        /// <summary>
        /// underProtection holds the highest index, 42, so a new property would take 43. Reusing a
        /// lower number would misread events that are already stored.
        /// </summary>
        bool _underProtection;
        [Index(42)]
        public virtual bool underProtection {
            get {
                return _underProtection;
            }
            set {
                this.SetDelayedProperty(ref _underProtection, value);
            }
        }

        /// <summary>
        /// The constructor leaves every dictionary and list null. Callers must assign
        /// attackerShipLost, attackerCrews, defenderShipLost and defenderCrews before
        /// UpdateRepository runs, or its first foreach over a null map throws
        /// NullReferenceException.
        /// </summary>
        public UsrAttackEvent() {
        }
        /// <summary>
        /// Registers this event, then calls UpdateRepository on each value of the four maps in this
        /// order: attacker ships, attacker crews, defender ships, defender crews. Keys are ignored;
        /// only values are visited.
        /// </summary>
        public override void UpdateRepository() {
            // AddIfNotExist runs before any child. If a later loop throws on a null dictionary or
            // a null value, the event is already passed on while the remaining children are not.
            RepositoryDao<UsrAttackEvent>.AddIfNotExist(this);

            // child

            foreach (var item in this.attackerShipLost) {
                // Each child's own UpdateRepository decides how that child is stored; this loop
                // only forwards the call.
                item.Value.UpdateRepository();
            }

            foreach (var item in this.attackerCrews) {
                item.Value.UpdateRepository();
            }

            foreach (var item in this.defenderShipLost) {
                item.Value.UpdateRepository();
            }

            foreach (var item in this.defenderCrews) {
                item.Value.UpdateRepository();
            }
        }
        void _unusedMethod() {
            var dict = new Dictionary<string, UsrAttackEvent>();
            RepositoryDao<UsrAttackEvent>.MergeNonCbDictionary<string, UsrShip>(null, null);
            RepositoryDao<UsrAttackEvent>.MergeDictionary<string, UsrShip>(null, null);
            RepositoryDao<UsrAttackEvent>.DeleteDictionary(new Dictionary<string, UsrShip>(), null, false);
            RepositoryDao<UsrAttackEvent>.MergeNonCbDictionary<string, int>(null, null);
            RepositoryDao<UsrAttackEvent>.MergeDictionary<string, int>(null, null);
            RepositoryDao<UsrAttackEvent>.DeleteDictionary(new Dictionary<string, int>(), null, false);
            RepositoryDao<UsrGameAccount>.MergeDictionary<string, UsrModifier>(null, null);
            RepositoryDao<UsrGameAccount>.MergeNonCbDictionary<string, UsrModifier>(null, null);
            RepositoryDao<UsrAttackEvent>.DeleteDictionary(new Dictionary<string, UsrModifier>(), null, false);
        }
    }
}
