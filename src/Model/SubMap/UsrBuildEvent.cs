/*
 * Records a build at a sub map cell as a UsrEvent with the map position, the cell id, an alliance
 * id and a game account id, serialized at ZeroFormatter indexes 9 to 12.
 */
using Gamelogic.Grids2;
using UnityEngine;
using ZeroFormatter;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class UsrBuildEvent : UsrEvent      // gameAccountId
    {
        private MapPoint2MF _position;

        private string _usrCellId;
        private string _allianceId;
        private string _usrGameAccountId;

        /// <summary>
        /// Same fields as UsrArriveEvent but without the physical position and fleet type, so
        /// shared fields sit at different indexes: usrCellId is 10 here, not 11.
        /// </summary>
        [Index(9)]
        public virtual MapPoint2MF position
        {
            get { return _position; }
            set { SetDelayedProperty(ref _position, value, "position"); }
        }
        [Index(10)]
        public virtual string usrCellId
        {
            get { return _usrCellId; }
            set { SetDelayedProperty(ref _usrCellId, value, "usrCellId"); }
        }
        [Index(11)]
        public virtual string allianceId
        {
            get { return _allianceId; }
            set { SetDelayedProperty(ref _allianceId, value, "allianceId"); }
        }
        [Index(12)]
        public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }
        /// <summary>
        /// Registers only this event with RepositoryDao&lt;UsrBuildEvent&gt;; it holds no nested
        /// documents to cascade to.
        /// </summary>
        public override void UpdateRepository()
        {
            RepositoryDao<UsrBuildEvent>.AddIfNotExist(this);
        }
    }
}
