/*
 * Stores one in-app purchase record for a game account as strings: the configured package id,
 * purchase token, package name, platform and order id. Each Index-marked virtual property returns
 * its backing field and writes through SetDelayedProperty with its name. UpdateRepository hands
 * the record to RepositoryDao AddIfNotExist and does nothing else.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class UsrPurchase : UsrDoc
    {
        private string _usrGameAccountId;
        
        private string _cfgIapPackageId;
        
        private string _purchaseToken;
        
        private string _packageName;
        
        private string _platform;

        private string _orderId;

        public UsrPurchase()
        {
        }

        /// <summary>
        /// Indices 5 through 10 fix each property's slot in the ZeroFormatter data, so they must
        /// stay stable for stored purchases to deserialize into the same fields.
        /// </summary>
        [Index(5)]
        public virtual String usrGameAccountId
        {
            get
            {
                return _usrGameAccountId;
            }

            set
            {
                // The String alias used in these property types is the same System.String as the
                // lowercase string used for orderId.
                this.SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");
            }
        }

        [Index(6)]
        public virtual String cfgIapPackageId
        {
            get
            {
                return _cfgIapPackageId;
            }

            set
            {
                this.SetDelayedProperty(ref _cfgIapPackageId, value, "cfgIapPackageId");
            }
        }

        [Index(7)]
        public virtual String purchaseToken
        {
            get
            {
                return _purchaseToken;
            }

            set
            {
                this.SetDelayedProperty(ref _purchaseToken, value, "purchaseToken");
            }
        }

        [Index(8)]
        public virtual String packageName
        {
            get
            {
                return _packageName;
            }

            set
            {
                this.SetDelayedProperty(ref _packageName, value, "packageName");
            }
        }

        [Index(9)]
        public virtual String platform
        {
            get
            {
                return _platform;
            }

            set
            {
                this.SetDelayedProperty(ref _platform, value, "platform");
            }
        }

        [Index(10)]
        public virtual string orderId
        {
            get
            {
                return _orderId;
            }

            set
            {
                this.SetDelayedProperty(ref _orderId, value, "orderId");
            }
        }

        /// <summary>
        /// Only this document is registered; unlike UsrMail, it holds no nested document to pass
        /// on.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrPurchase>.AddIfNotExist(this);
        }
        
        private void _unusedMethod()
        {
            var _tempdict = new Dictionary<string, UsrPurchase>();
        }
    }
}
