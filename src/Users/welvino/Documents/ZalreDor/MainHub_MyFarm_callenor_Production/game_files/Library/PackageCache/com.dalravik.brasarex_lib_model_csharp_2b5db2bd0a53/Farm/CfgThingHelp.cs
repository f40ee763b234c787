/*
 * Config document tied to one ThingType, holding an ordered list of VarType values and a list of
 * VarType tables; UpdateRepository adds it to its repository when absent.
 */
using ZeroFormatter;
using System.Collections.Generic;

namespace Model.Farm {
    [ZeroFormattable]
    public class CfgThingHelp : CfgDoc {
        #region instance fields
        ThingType _thingType;
        List<VarType> _varOrder;
        List<List<VarType>> _tables;
        #endregion
        [Index(6)]
        public virtual ThingType thingType {
            get {
                return _thingType;
            }
            set {
                SetDelayedProperty(ref _thingType, value, "thingType");
            }
        }
        [Index(7)]
        public virtual List<VarType> varOrder {
            get {
                return _varOrder;
            }
            set {
                SetDelayedProperty(ref _varOrder, value, "varOrder");
            }
        }
        /// <summary>
        /// Each inner list is one table; only assigning a new outer list raises a change notice,
        /// not editing the tables in place.
        /// </summary>
        [Index(8)]
        public virtual List<List<VarType>> tables {
            get {
                return _tables;
            }
            set {
                SetDelayedProperty(ref _tables, value, "tables");
            }
        }
        public override void UpdateRepository () {
            RepositoryDao<CfgThingHelp>.AddIfNotExist(this);
        }
    }
}
