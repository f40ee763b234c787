/*
 * Root serializable document that keeps id, type, updatedAt and deleted in ZeroFormatter slots 0
 * to 3. It adds a repoId key and an UpdateRepository hook for subclasses to override.
 */
using System;
using ZeroFormatter;

namespace Model
{
    /// <summary>
    /// Base Definition of Document
    /// </summary>
    [ZeroFormattable]
    public class CbDocument : Document
    {
        #region type, _type

        private string _type;

        [Index(0 + 1)]
        public virtual string type { get { return _type; } set { this.SetDelayedProperty(ref _type, value); } }

        #endregion

        #region updatedAt, _updatedAt

        private DateTime _updatedAt;

        [Index(0 + 2)]
        public virtual DateTime updatedAt { get { return _updatedAt; } set { this.SetDelayedProperty(ref _updatedAt, value); } }

        #endregion

        #region deleted, _deleted

        private bool _deleted;

        [Index(0 + 3)]
        public virtual bool deleted { get { return _deleted; } set { this.SetDelayedProperty(ref _deleted, value); } }

        #endregion

        #region id, _id

        private string _id;

        /// <summary>
        /// Although declared last, id owns slot 0. The Index numbers, not declaration order, decide
        /// the layout.
        /// </summary>
        [Index(0)]
        public virtual string id { get { return _id; } set { this.SetDelayedProperty(ref _id, value); } }

        #endregion

        public CbDocument() { }

        /// <summary>
        /// Not serialized. The repository key defaults to id, and CfgDoc and UsrWeapon override it.
        /// </summary>
        [IgnoreFormat]
        public virtual string repoId { get { return id; } }

        /// <summary>
        /// Does nothing here. Derived documents such as CfgCurve override it to pass themselves to
        /// RepositoryDao AddIfNotExist.
        /// </summary>
        public virtual void UpdateRepository() { }
    }
}
