/*
 * Serializable record of one attack: attacker id and name, the fleet under attack, the game state
 * and the last update time. Every setter goes through SetDelayedProperty, so a change is stored at
 * once but announced only on the next NotifyChanges.
 */
using ZeroFormatter;
using System;

namespace Model.Game {
    [ZeroFormattable]
    public class BattleState : Document {
        #region instance fields
        string _attackerId;
        string _attackerName;
        string _fleetUnderAttack;
        GameState _gameState;
        DateTime _updatedAt;
        #endregion
        /// <summary>
        /// ZeroFormatter reads and writes each property by its Index key, so renumbering or reusing
        /// a key changes the stored layout and breaks reading data written with the old keys.
        /// </summary>
        [Index(0)]
        public virtual string attackerId {
            get {
                return _attackerId;
            }
            set {
                SetDelayedProperty(ref _attackerId, value, "attackerId");
            }
        }
        [Index(1)]
        public virtual string attackerName {
            get {
                return _attackerName;
            }
            set {
                SetDelayedProperty(ref _attackerName, value, "attackerName");
            }
        }
        [Index(2)]
        public virtual string fleetUnderAttack {
            get {
                return _fleetUnderAttack;
            }
            set {
                SetDelayedProperty(ref _fleetUnderAttack, value, "fleetUnderAttack");
            }
        }
        [Index(3)]
        public virtual GameState gameState {
            get {
                return _gameState;
            }
            set {
                SetDelayedProperty(ref _gameState, value, "gameState");
            }
        }
        [Index(4)]
        public virtual DateTime updatedAt {
            get {
                return _updatedAt;
            }
            set {
                SetDelayedProperty(ref _updatedAt, value, "updatedAt");
            }
        }
    }
}
