/*
 * Holds per-player details serialized with ZeroFormatter: the game account and player ids, a clan
 * id, the player's UsrShip, a pet config id and the last activity time. UpdateRepository registers
 * the details and then cascades to the nested ship, so one call stores both documents.
 */
using System.Collections.Generic;
using Gamelogic.Grids2;
using UnityEngine;
using ZeroFormatter;
using Model.Item;

namespace Model.Multiplayer
{
    [ZeroFormattable]
    public class UsrDetails : UsrDoc    // playerId
    {
        private string _usrGameAccountId;
        private string _playerId;
        private string _clanId;
        private UsrShip _usrShip;

        private string _petCfgId;

        private System.DateTime _activeAt;

        /// <summary>
        /// Indexes 5 to 10 fix each property's slot in the ZeroFormatter layout; renumbering one
        /// makes data written with the old numbers read into the wrong property.
        /// </summary>
        [Index(5)]
        public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { this.SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }
        [Index(6)]
        public virtual string playerId
        {
            get { return _playerId; }
            set { this.SetDelayedProperty(ref _playerId, value, "playerId"); }
        }
        [Index(7)]
        public virtual string clanId
        {
            get { return _clanId; }
            set { this.SetDelayedProperty(ref _clanId, value, "clanId"); }
        }
        [Index(8)]
        public virtual UsrShip usrShip
        {
            get { return _usrShip; }
            set { this.SetDelayedProperty(ref _usrShip, value, "usrShip"); }
        }
        [Index(9)]
        public virtual string petCfgId
        {
            get { return _petCfgId; }
            set { this.SetDelayedProperty(ref _petCfgId, value, "petCfgId"); }
        }
        [Index(10)]
        public virtual System.DateTime activeAt
        {
            get { return _activeAt;}
            set{this.SetDelayedProperty(ref _activeAt, value, "activeAt"); }
        }

        

        public override void UpdateRepository()
        {
            
            // The details are added before the ship is updated. usrShip must be set here, because
            // the next line calls it with no null check and a null ship throws a
            // NullReferenceException.
            RepositoryDao<UsrDetails>.AddIfNotExist(this);
            usrShip.UpdateRepository();
        }

        /// <summary>
        /// Builds the generic forms that deserialization needs: a string-keyed dictionary of
        /// UsrDetails, and MergeNonCbObject over a UsrShip with a null second argument.
        /// </summary>
        private void _unusedMethod()
        {
            // NEEDED for deserialize
            var dict1 = new Dictionary<string, UsrDetails>();
            var item = new UsrShip();
            RepositoryDao<CbDocument>.MergeNonCbObject(ref item, null);
            
        }
    }
}
