/*
 * Keeps a game account id and its list of PurchaseInfo entries as one serializable document, which
 * UpdateRepository hands to RepositoryDao AddIfNotExist.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Game
{
    [ZeroFormattable]
    public class UsrPurchaseHistory : UsrDoc
    {
        private string _usrGameAccountId;
        private List<PurchaseInfo> _purchaseInfos;

        public UsrPurchaseHistory()
        {
        }

        [Index(5)]
        public virtual string usrGameAccountId
        {
            get => _usrGameAccountId;
            set => SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId");
        }

        [Index(6)]
        public virtual List<PurchaseInfo> purchaseInfos
        {
            get => _purchaseInfos;
            // Assigning a new list goes through SetDelayedProperty, but adding to the existing
            // list changes it without calling this setter.
            set => SetDelayedProperty(ref _purchaseInfos, value, "purchaseInfos");
        }
        
        public override void UpdateRepository()
        {
            RepositoryDao<UsrPurchaseHistory>.AddIfNotExist(this);
        }
    }
}
