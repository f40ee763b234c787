/*
 * Config node of a buff tree, identified within its tree by index and placed on a column/row grid,
 * with childIndices giving the index of each child in the same tree. The thing property resolves
 * cfgThingId through the CfgThing repository on every read. Child finds a child among all
 * registered nodes, and IsChildUnlocked reports whether that child's first level has its
 * requirement met.
 */
using ZeroFormatter;
using System.Collections.Generic;
using Model.Item;
using System.Linq;

namespace Model.Farm {
    [ZeroFormattable]
    public class CfgTreeNode : CfgBaseDoc {
        #region instance fields
        BuffTreeType _treeType;
        int _index;
        int _column;
        int _row;
        int[] _childIndices;
        string _buffName;
        string _cfgThingId;
        #endregion
        [Index(6)]
        public virtual BuffTreeType treeType {
            get {
                return _treeType;
            }
            set {
                SetDelayedProperty(ref _treeType, value, "treeType");
            }
        }
        [Index(7)]
        public virtual int index {
            get {
                return _index;
            }
            set {
                SetDelayedProperty(ref _index, value, "index");
            }
        }
        [Index(8)]
        public virtual int column {
            get {
                return _column;
            }
            set {
                SetDelayedProperty(ref _column, value, "column");
            }
        }
        [Index(9)]
        public virtual int row {
            get {
                return _row;
            }
            set {
                SetDelayedProperty(ref _row, value, "row");
            }
        }
        /// <summary>
        /// Entries are index values of other nodes with the same treeType, resolved through Child;
        /// the array is compared by reference when set.
        /// </summary>
        [Index(10)]
        public virtual int[] childIndices {
            get {
                return _childIndices;
            }
            set {
                SetDelayedProperty(ref _childIndices, value, "childIndices");
            }
        }
        [Index(11)]
        public virtual string buffName {
            get {
                return _buffName;
            }
            set {
                SetDelayedProperty(ref _buffName, value, "buffName");
            }
        }
        [Index(12)]
        public virtual string cfgThingId {
            get {
                return _cfgThingId;
            }
            set {
                SetDelayedProperty(ref _cfgThingId, value, "cfgThingId");
            }
        }

        [IgnoreFormat]
        public CfgThing thing {
            get {
                // Чтобы не возникало циклической сериализации из - за вызова
                // этого свойства, мы добавим атрибут [IgnoreFormat] к этому
                // свойству. 
                return RepositoryDao<Model.Item.CfgThing>.Get(cfgThingId);
            }
        }

        public Model.Farm.CfgTreeNode Child(int childIndex) {
            // Scans every registered node on each call and takes the first whose treeType equals
            // this node's and whose index equals childIndex, so the same index may appear in
            // different trees.
            return RepositoryDao<CfgTreeNode>.GetAll().FirstOrDefault(e => e.Value.treeType == treeType && e.Value.index == childIndex).Value;
        }

        public bool IsChildUnlocked(int childIndex) {
            var cfgNode = Child(childIndex);
            if (cfgNode == null) return false;

            // Only level 0 is checked: a child counts as unlocked when its first level's
            // requirement is met, and a child with no level 0 stays locked.
            var cfgLevel = cfgNode.thing.Level(0);
            if (cfgLevel == null) return false;
            
            return cfgLevel.IsRequirementMet();
        }

        public override void UpdateRepository () {
            RepositoryDao<CfgTreeNode>.AddIfNotExist(this);
        }
        void _unusedMethod() {
            var test = new Dictionary<string,CfgTreeNode>();
        }
    }
}
