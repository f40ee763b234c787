/*
 * Links a game account id to a cfgDrawLotListId and a nextDrawLotListAt time in a ZeroFormatter
 * document. All three setters go through SetDelayedProperty. UpdateRepository passes the instance
 * to RepositoryDao<UsrDrawLotList>.AddIfNotExist.
 */
using System;
using Model.Item;
using ZeroFormatter;
using System.Collections.Generic;

namespace Model.Game {
    [ZeroFormattable]
    public class UsrDrawLotList : UsrDoc {
        string _usrGameAccountId;
        [Index(5)]
        public virtual string usrGameAccountId {
            get {
                return _usrGameAccountId;
            }
            set {
                this.SetDelayedProperty(ref _usrGameAccountId, value);
            }
        }

        string _cfgDrawLotListId;
        [Index(6)]
        public virtual string cfgDrawLotListId {
            get {
                return _cfgDrawLotListId;
            }
            set {
                this.SetDelayedProperty(ref _cfgDrawLotListId, value);
            }
        }

        /// <summary>
        /// nextDrawLotListAt stays DateTime.MinValue until it is assigned, because the constructor
        /// sets nothing.
        /// </summary>
        DateTime _nextDrawLotListAt;
        [Index(7)]
        public virtual DateTime nextDrawLotListAt {
            get {
                return _nextDrawLotListAt;
            }
            set {
                this.SetDelayedProperty(ref _nextDrawLotListAt, value);
            }
        }

        public UsrDrawLotList() {
        }
        /// <summary>
        /// Only this document is passed on; the two ids are plain strings, and no related object is
        /// updated here.
        /// </summary>
        public override void UpdateRepository() {
            RepositoryDao<UsrDrawLotList>.AddIfNotExist(this);
        }

        void _unusedMethod() {
            var dict = new Dictionary<string, UsrDrawLotList>();
        }
    }
}
