/*
 * Serializable config entry for one building of an initial farm: config thing id, thing types,
 * level, category, position and position id, prefab and icon. Each setter defers its notice
 * through SetDelayedProperty, and CfgInitialFarm holds these entries in its two lists.
 */
using ZeroFormatter;
using System.Collections.Generic;

namespace Model.Farm {
    [ZeroFormattable]
    public class CfgInitialBuilding : Document {
        #region instance fields
        string _cfgThingId;
        List<ThingType> _thingTypes;
        int _level;
        string _category;
        Vector3MF _position;
        string _positionId;
        string _prefab;
        string _icon;
        #endregion
        [Index(0)]
        public virtual string cfgThingId {
            get {
                return _cfgThingId;
            }
            set {
                SetDelayedProperty(ref _cfgThingId, value, "cfgThingId");
            }
        }
        /// <summary>
        /// The list is compared by reference in SetDelayedProperty, so adding or removing items in
        /// place is kept but raises no change notice; only assigning a different list does.
        /// </summary>
        [Index(1)]
        public virtual List<ThingType> thingTypes {
            get {
                return _thingTypes;
            }
            set {
                SetDelayedProperty(ref _thingTypes, value, "thingTypes");
            }
        }
        [Index(2)]
        public virtual int level {
            get {
                return _level;
            }
            set {
                SetDelayedProperty(ref _level, value, "level");
            }
        }
        [Index(3)]
        public virtual string category {
            get {
                return _category;
            }
            set {
                SetDelayedProperty(ref _category, value, "category");
            }
        }
        /// <summary>
        /// Whether assigning an equal-valued new position is ignored depends on Vector3MF's own
        /// Equals, since the default equality comparer uses it.
        /// </summary>
        [Index(4)]
        public virtual Vector3MF position {
            get {
                return _position;
            }
            set {
                SetDelayedProperty(ref _position, value, "position");
            }
        }
        [Index(5)]
        public virtual string positionId {
            get {
                return _positionId;
            }
            set {
                SetDelayedProperty(ref _positionId, value, "positionId");
            }
        }
        [Index(6)]
        public virtual string prefab {
            get {
                return _prefab;
            }
            set {
                SetDelayedProperty(ref _prefab, value, "prefab");
            }
        }
        [Index(7)]
        public virtual string icon {
            get {
                return _icon;
            }
            set {
                SetDelayedProperty(ref _icon, value, "icon");
            }
        }
        void _unusedMethod() {
            var test = new Dictionary<string,CfgInitialBuilding>();
        }
    }
}
