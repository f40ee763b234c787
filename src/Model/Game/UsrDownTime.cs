/*
 * Stores a downtime window as a ZeroFormatter document with a start and a finish DateTime, each
 * written through SetDelayedProperty. UpdateRepository passes the instance to
 * RepositoryDao<UsrDownTime>.AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game {
    [ZeroFormattable]
    public class UsrDownTime : UsrDoc {
        DateTime _startedAt;
        [Index(5)]
        public virtual DateTime startedAt {
            get {
                return _startedAt;
            }
            set {
                this.SetDelayedProperty(ref _startedAt, value);
            }
        }

        /// <summary>
        /// No check ties finishedAt to startedAt. Either can be set alone, and an unset one stays
        /// DateTime.MinValue.
        /// </summary>
        DateTime _finishedAt;
        [Index(6)]
        public virtual DateTime finishedAt {
            get {
                return _finishedAt;
            }
            set {
                this.SetDelayedProperty(ref _finishedAt, value);
            }
        }

        public UsrDownTime() {
        }
        public override void UpdateRepository() {
            RepositoryDao<UsrDownTime>.AddIfNotExist(this);
        }
        void _unusedMethod() {
            var dict = new Dictionary<string, UsrDownTime>();
        }
    }
}
