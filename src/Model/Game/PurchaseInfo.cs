/*
 * Records one purchase: the CfgIapPackage id, a time, a status, a store string and an order id. It
 * derives from Document rather than CfgDoc, so its ZeroFormatter indices run from 0 to 4, and it
 * has no UpdateRepository override.
 */
using System;
using Newtonsoft.Json;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class PurchaseInfo : Document
    {
        public PurchaseInfo()
        {
        }

        private string _cfgIapPackageId;
        private DateTime _time;
        private PurchaseStatus _status;
        private string _store;
        private string _orderId;

        /// <summary>
        /// The package is referenced only by its id string; nothing here resolves it to a
        /// CfgIapPackage.
        /// </summary>
        [Index(0)]
        public virtual string cfgIapPackageId
        {
            get
            {
                return _cfgIapPackageId;
            }
            set
            {
                SetDelayedProperty(ref _cfgIapPackageId, value, "cfgIapPackageId");
            }
        }

        [Index(1)]
        public virtual DateTime time {
            get
            {
                return _time;
            }
            set
            {
                SetDelayedProperty(ref _time, value, "_time");
            }
        }

        [Index(2)]
        public virtual PurchaseStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                SetDelayedProperty(ref _status, value, "status");
            }
        }

        [Index(3)]
        public virtual string store
        {
            get
            {
                return _store;
            }
            set
            {
                SetDelayedProperty(ref _store, value, "store");
            }
        }

        /// <summary>
        /// Stored as given; nothing in this class checks it for uniqueness across purchases.
        /// </summary>
        [Index(4)]
        public virtual string orderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                SetDelayedProperty(ref _orderId, value, "orderId");
            }
        }
    }
}
