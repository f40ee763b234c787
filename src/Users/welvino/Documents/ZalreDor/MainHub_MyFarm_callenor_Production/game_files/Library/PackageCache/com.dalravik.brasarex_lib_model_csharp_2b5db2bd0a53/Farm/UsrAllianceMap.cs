/*
 * User document for an alliance map on a planet, holding buildings keyed by string and a table of
 * VarType values. UpdateRepository registers the map and then each of its buildings, so one call
 * on the map also fills the UsrBuilding repository.
 */
using ZeroFormatter;
using System.Collections.Generic;
using Model.Item;

namespace Model.Farm {
    [ZeroFormattable]
    public class UsrAllianceMap : UsrDoc {
        #region instance fields
        string _allianceId;
        string _planetId;
        /// <summary>
        /// Must be non-null when UpdateRepository runs, since that method enumerates it.
        /// </summary>
        Dictionary<string, UsrBuilding> _buildingDict;
        Dictionary<VarType, double> _vals;
        #endregion
        [Index(5)]
        public virtual string allianceId {
            get {
                return _allianceId;
            }
            set {
                SetDelayedProperty(ref _allianceId, value, "allianceId");
            }
        }
        [Index(6)]
        public virtual string planetId {
            get {
                return _planetId;
            }
            set {
                SetDelayedProperty(ref _planetId, value, "planetId");
            }
        }
        [Index(7)]
        public virtual Dictionary<string, UsrBuilding> buildingDict {
            get {
                return _buildingDict;
            }
            set {
                SetDelayedProperty(ref _buildingDict, value, "buildingDict");
            }
        }
        [Index(8)]
        public virtual Dictionary<VarType, double> vals {
            get {
                return _vals;
            }
            set {
                SetDelayedProperty(ref _vals, value, "vals");
            }
        }

        public override void UpdateRepository () {
            RepositoryDao<Model.Farm.UsrAllianceMap>.AddIfNotExist(this);

            // Each building's own UpdateRepository adds it to RepositoryDao<UsrBuilding> when
            // absent; the map itself is added before any of its buildings.
            foreach (var kv in this.buildingDict) {
                kv.Value.UpdateRepository();
            }
        }
        void _unusedMethod() {
            // This method is needed for Il2Cpp platforms (iOS, Consoles) as they don't
            // support ahead of time subclasses compilation, so instances of these types
            // need to be referenced for generic types to be included in the build.
            var test = new Dictionary<string,UsrAllianceMap>();
            // Each dictionary property's key and value types, string to UsrBuilding and VarType to
            // double, get MergeDictionary, MergeNonCbDictionary and DeleteDictionary
            // instantiations; a new dictionary property would need its own three lines here.
            RepositoryDao<Model.Farm.UsrAllianceMap>.MergeDictionary<string, UsrBuilding>(null, null);
            RepositoryDao<Model.Farm.UsrAllianceMap>.MergeNonCbDictionary<string, UsrBuilding>(null, null);
            RepositoryDao<Model.Farm.UsrAllianceMap>.DeleteDictionary<string, UsrBuilding>(new Dictionary<string, UsrBuilding>(), null, false);
            RepositoryDao<Model.Farm.UsrAllianceMap>.MergeNonCbDictionary<VarType, double>(null, null);
            RepositoryDao<Model.Farm.UsrAllianceMap>.MergeDictionary<VarType, double>(null, null);
            RepositoryDao<Model.Farm.UsrAllianceMap>.DeleteDictionary<VarType, double>(new Dictionary<VarType, double>(), null, false);
        }
    }
}
