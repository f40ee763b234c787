/*
 * Config document holding two lists of CfgInitialBuilding, emptyBldgs and bldgs, serialized under
 * keys 6 and 7.
 */
using ZeroFormatter;
using System.Collections.Generic;

namespace Model.Farm {
    [ZeroFormattable]
    public class CfgInitialFarm : CfgDoc {
        #region instance fields
        List<CfgInitialBuilding> _emptyBldgs;
        List<CfgInitialBuilding> _bldgs;
        #endregion
        [Index(6)]
        public virtual List<CfgInitialBuilding> emptyBldgs {
            get {
                return _emptyBldgs;
            }
            set {
                SetDelayedProperty(ref _emptyBldgs, value, "emptyBldgs");
            }
        }
        [Index(7)]
        public virtual List<CfgInitialBuilding> bldgs {
            get {
                return _bldgs;
            }
            set {
                SetDelayedProperty(ref _bldgs, value, "bldgs");
            }
        }
        /// <summary>
        /// Adds only this farm to its repository when absent; the CfgInitialBuilding entries in its
        /// lists are not registered by this call.
        /// </summary>
        public override void UpdateRepository () {
            RepositoryDao<CfgInitialFarm>.AddIfNotExist(this);
        }
        void _unusedMethod() {
            var test = new Dictionary<string,CfgInitialFarm>();
            var test2 = new List<CfgInitialBuilding>();
        }
    }
}
