/*
 * Stores per-account achievement data as a ZeroFormatter document with three parts: an account id,
 * a string-to-string group map and a string-to-double stat map. Every setter passes its backing
 * field by ref to SetDelayedProperty instead of assigning the field directly. UpdateRepository
 * hands the instance to RepositoryDao<UsrAchievement>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game {
    [ZeroFormattable]
    public class UsrAchievement : UsrDoc {
        string _usrGameAccountId;
        /// <summary>
        /// ZeroFormatter reads and writes members by these Index numbers, so renumbering or reusing
        /// one changes the layout that stored bytes are decoded with.
        /// </summary>
        [Index(5)]
        public virtual string usrGameAccountId {
            get {
                return _usrGameAccountId;
            }
            set {
                this.SetDelayedProperty(ref _usrGameAccountId, value);
            }
        }

        Dictionary<string, string> _achievementGrpDict;
        [Index(6)]
        public virtual Dictionary<string, string> achievementGrpDict {
            get {
                return _achievementGrpDict;
            }
            set {
                this.SetDelayedProperty(ref _achievementGrpDict, value);
            }
        }


        Dictionary<string, double> _statDict;
        [Index(7)]
        public virtual Dictionary<string, double> statDict {
            get {
                return _statDict;
            }
            set {
                this.SetDelayedProperty(ref _statDict, value);
            }
        }
        
        public UsrAchievement() {
        }
        public override void UpdateRepository() {
            RepositoryDao<UsrAchievement>.AddIfNotExist(this);
        }
        void _unusedMethod() {
            var dict = new Dictionary<string, UsrAchievement>();
        }
    }
}
