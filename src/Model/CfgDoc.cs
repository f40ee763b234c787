/*
 * Abstract configuration document that adds dataId and ver in slots 4 and 5, right after
 * CbDocument's 0 to 3. It keys the repository by dataId instead of id.
 */
using System;
using ZeroFormatter;

namespace Model
{
    /// <summary>
    /// Configuration Document Base
    /// </summary>
    [ZeroFormattable]
    public abstract class CfgDoc : CbDocument
    {
        #region dataId, _dataId

        private string _dataId;

        [Index(4 + 0)]
        public virtual string dataId { get { return _dataId; } set { this.SetDelayedProperty(ref _dataId, value); } }

        #endregion

        #region ver, _ver

        private int _ver;

        [Index(4 + 1)]
        public virtual int ver { get { return _ver; } set { this.SetDelayedProperty(ref _ver, value); } }

        #endregion

        protected CfgDoc() { }

        /// <summary>
        /// A configuration document without a dataId therefore has a null repoId even when id is
        /// set.
        /// </summary>
        [IgnoreFormat]
        public override string repoId { get { return dataId; } }

        void _unusedMethod()
        {
            var unused = new System.Collections.Generic.Dictionary<string, CfgDoc>();
        }
    }
}
