/*
 * Configuration record that pairs a CharacterClass and a level with a title string. These occupy
 * slots 6 to 8, after CfgDoc's 4 and 5, and the record's repoId is the dataId inherited from
 * CfgDoc.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Character
{
    /// <summary>
    /// Configuration of Class Title
    /// </summary>
    [ZeroFormattable]
    public class CfgClassTitle : CfgDoc
    {
        #region classType, _classType

        /// <summary>
        /// Starts as CharacterClass.Any, so an instance that is never given a class reports Any.
        /// </summary>
        private CharacterClass _classType = CharacterClass.Any;

        [Index(0 + 6)]
        public virtual CharacterClass classType { get { return _classType; } set { this.SetDelayedProperty(ref _classType, value); } }

        #endregion

        #region level, _level

        private int _level;

        [Index(0 + 7)]
        public virtual int level { get { return _level; } set { this.SetDelayedProperty(ref _level, value); } }

        #endregion

        #region title, _title

        private string _title;

        [Index(0 + 8)]
        public virtual string title { get { return _title; } set { this.SetDelayedProperty(ref _title, value); } }

        #endregion

        public CfgClassTitle() { }

        /// <summary>
        /// Passes itself to AddIfNotExist on the CfgClassTitle-typed RepositoryDao.
        /// </summary>
        public override void UpdateRepository() { RepositoryDao<CfgClassTitle>.AddIfNotExist(this); }

        void _unusedMethod()
        {
            var unused = new Dictionary<string, CfgClassTitle>();
        }
    }
}
