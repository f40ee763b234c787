/*
 * Records a fleet arriving on the sub map as a UsrEvent: the map position and physical position,
 * the target cell id, an alliance id, a game account id and the fleet type. Properties use
 * ZeroFormatter indexes 9 to 14, and UpdateRepository registers only this event in the
 * UsrArriveEvent repository.
 */
using Gamelogic.Grids2;
using UnityEngine;
using ZeroFormatter;

namespace Model.SubMap
{
    [ZeroFormattable]
    public class UsrArriveEvent : UsrEvent      // gameAccountId
    {
        private MapPoint2MF _position;
        private Vector3MF _phyPosition;

        private string _usrCellId;
        private string _allianceId;
        private string _usrGameAccountId;

        private FleetType _fleetType;

        /// <summary>
        /// position and phyPosition are separate values, a MapPoint2MF grid point and a Vector3MF,
        /// and setting one does not update the other.
        /// </summary>
        [Index(9)]
        public virtual MapPoint2MF position
        {
            get { return _position; }
            set { SetDelayedProperty(ref _position, value, "position"); }
        }
        [Index(10)]
        public virtual Vector3MF phyPosition
        {
            get { return _phyPosition; }
            set { SetDelayedProperty(ref _phyPosition, value, "phyPosition"); }
        }
        [Index(11)]
        public virtual string usrCellId
        {
            get { return _usrCellId; }
            set { SetDelayedProperty(ref _usrCellId, value, "usrCellId"); }
        }
        [Index(12)]
        public virtual string allianceId
        {
            get { return _allianceId; }
            set { SetDelayedProperty(ref _allianceId, value, "allianceId"); }
        }
        [Index(13)]
        public virtual string usrGameAccountId
        {
            get { return _usrGameAccountId; }
            set { SetDelayedProperty(ref _usrGameAccountId, value, "usrGameAccountId"); }
        }
        [Index(14)]
        public virtual FleetType fleetType
        {
            get { return _fleetType; }
            set { SetDelayedProperty(ref _fleetType, value, "fleetType"); }
        }
        public override void UpdateRepository()
        {
            RepositoryDao<UsrArriveEvent>.AddIfNotExist(this);
        }
    }
}
