using System;
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids2;
using Model;
using Model.Game;
using Model.SubMap;
using UnityEngine;

namespace Service
{
    /// <summary>
    /// Static service for the planet surface (sub-map): grid coordinate helpers, the area type
    /// codes of CfgSubMap.areaTypes and Uai.a, and the surface requests. Every request sets
    /// status from the reply before its callback runs, as FarmService does.
    ///
    /// Grid points are axial coordinates of pointy-top hexes (East (1,0), NorthEast (0,1)). A
    /// point (X, Y) is stored in areaTypes[X + ceil(Y/2)][Y], the same conversion as
    /// CfgSubMap.GetAreaType and DynamicMap.GridPointXy. Area and cell keys are "X.Y", as
    /// MapPoint2MF.ToKey writes them.
    ///
    /// Area type codes: the hundreds give the kind and the value modulo 50 the tile variant
    /// (HexMap and PlanetMap add it to the sprite name), so the kind numbers match the terrain
    /// digits of the tile sprite names: 0-99 ground 1, 100-199 sea, 200-299 mountain, 300-399
    /// forest, 400-499 ground 2, 500-599 city, 600-699 capital. A public port is the terrain
    /// under it plus 900 (PlanetMap takes 900 off to find that terrain).
    /// </summary>
    public static class SubMapService
    {
        /// <summary>
        /// World size of one cell, the same layout as the surface map (PlanetMap and SubmapView
        /// pan 102 by 94 per cell): East is one cell width to the right, NorthEast half a width to
        /// the right and one row up.
        /// </summary>
        const float CellWidth = 102f;
        const float RowHeight = 94f;

        /// <summary>
        /// Cells this far from the edges are outside the playable area, as in CfgSubMap.IsValid.
        /// </summary>
        const int BorderSize = 6;

        const int PublicPortBase = 900;

        public static string status
        {
            get;
            private set;
        }

        #region grid

        /// <summary>
        /// The key of a point in UsrSubMap.areas and UsrEntity.cells, e.g. (3, -2) gives "3.-2".
        /// </summary>
        public static string PointToStr(GridPoint2 point)
        {
            return string.Format("{0}.{1}", point.X, point.Y);
        }

        public static GridPoint2 MapPointToGridPoint2(MapPoint2MF point)
        {
            return new GridPoint2(point.x, point.y);
        }

        /// <summary>
        /// The areaTypes indices of a grid point: (1, 3) gives [3][3].
        /// </summary>
        public static MapPoint2MF GridPointXy(int gx, int gy)
        {
            return new MapPoint2MF(gx + Mathf.CeilToInt(gy / 2f), gy);
        }

        /// <summary>
        /// The grid point stored at areaTypes[x][y]; the reverse of GridPointXy.
        /// </summary>
        public static GridPoint2 XyToGridPoint(int x, int y)
        {
            return new GridPoint2(x - Mathf.CeilToInt(y / 2f), y);
        }

        /// <summary>
        /// True when the point lies on a map of mapSize by mapSize cells; with withBorder it must
        /// also lie BorderSize cells inside the edges. The (-1, -1) marker is never valid.
        /// </summary>
        public static bool IsGridPointValid(GridPoint2 point, int mapSize, bool withBorder)
        {
            var xy = GridPointXy(point.X, point.Y);
            int border = withBorder ? BorderSize : 0;
            return xy.x >= border && xy.x < mapSize - border && xy.y >= border && xy.y < mapSize - border;
        }

        /// <summary>
        /// World position of a cell's centre, e.g. (1, 2) gives (204, 188, 0).
        /// </summary>
        public static Vector3 GridPointToPhyPos(GridPoint2 point)
        {
            return new Vector3(point.X * CellWidth + point.Y * CellWidth / 2f, point.Y * RowHeight, 0f);
        }

        /// <summary>
        /// The cell holding a world position: the reverse of GridPointToPhyPos, rounded to the
        /// nearest hex.
        /// </summary>
        public static GridPoint2 PhyPosToGridPoint(Vector3 phyPos)
        {
            float gy = phyPos.y / RowHeight;
            float gx = (phyPos.x - gy * CellWidth / 2f) / CellWidth;
            return Map.HexRound().Forward(new Vector3(gx, gy, 0f));
        }

        /// <summary>
        /// Name of one of the seven cells of a capital: the entity's name for the centre, with the
        /// direction added for the cells around it.
        /// </summary>
        public static string CellName(GridPoint2 point, UsrEntity usrEntity)
        {
            string entityName = Language.Get(usrEntity.name);
            var offset = point - MapPointToGridPoint2(usrEntity.position);
            string direction = string.Empty;
            if (offset == PointyHexPoint.NorthEast)
            {
                direction = "NorthEast";
            }
            else if (offset == PointyHexPoint.NorthWest)
            {
                direction = "NorthWest";
            }
            else if (offset == PointyHexPoint.West)
            {
                direction = "West";
            }
            else if (offset == PointyHexPoint.SouthWest)
            {
                direction = "SouthWest";
            }
            else if (offset == PointyHexPoint.SouthEast)
            {
                direction = "SouthEast";
            }
            else if (offset == PointyHexPoint.East)
            {
                direction = "East";
            }

            if (direction == string.Empty)
            {
                return entityName;
            }
            return string.Format("{0} {1}", entityName, Language.Get(direction));
        }

        #endregion

        #region area types

        static int Kind(int areaType)
        {
            return areaType < 0 ? -1 : areaType / 100;
        }

        public static bool IsGround1(int areaType)
        {
            return Kind(areaType) == 0;
        }

        public static bool IsSea(int areaType)
        {
            return Kind(areaType) == 1;
        }

        public static bool IsMountain(int areaType)
        {
            return Kind(areaType) == 2;
        }

        public static bool IsForrest(int areaType)
        {
            return Kind(areaType) == 3;
        }

        public static bool IsGround2(int areaType)
        {
            return Kind(areaType) == 4;
        }

        /// <summary>
        /// Cities and capitals: a capital is also a city (ThingType.City includes the capital).
        /// </summary>
        public static bool IsCity(int areaType)
        {
            return Kind(areaType) == 5 || Kind(areaType) == 6;
        }

        public static bool IsCapital(int areaType)
        {
            return Kind(areaType) == 6;
        }

        public static bool IsPublicPort(int areaType)
        {
            return areaType >= PublicPortBase;
        }

        #endregion

        #region local data

        /// <summary>
        /// Id of the stored sub-map of the planet on the account's server; empty when it has not
        /// been fetched.
        /// </summary>
        public static string GetUsrSubMapId(string planetId)
        {
            var acc = GameAccountService.GetUsrGameAccount();
            var usrSubMap = RepositoryDao<UsrSubMap>.GetAll().Values.FirstOrDefault(e =>
                e.planetId == planetId && (acc == null || string.IsNullOrEmpty(e.serverId) || e.serverId == acc.serverId));
            return usrSubMap != null ? usrSubMap.repoId : string.Empty;
        }

        /// <summary>
        /// The account's own mothership on the surface, or null when there is none.
        /// </summary>
        public static UsrFleetPos GetMothershipPos()
        {
            string gameAccountId = GameAccountService.GetUsrGameAccountId();
            return RepositoryDao<UsrFleetPos>.GetAll().Values.FirstOrDefault(e =>
                e.usrGameAccountId == gameAccountId && e.posType == PosType.Mothership);
        }

        /// <summary>
        /// Whether the account's mothership has landed on this planet.
        /// </summary>
        public static bool IsLanded(string planetId)
        {
            var mothership = GetMothershipPos();
            return mothership != null && mothership.planetId == planetId && mothership.IsLanded();
        }

        /// <summary>
        /// Id of the account's fleet position of this fleet type (FleetType name); empty when the
        /// fleet is not on a surface.
        /// </summary>
        public static string GetUsrFleetPosId(string fleetType)
        {
            string gameAccountId = GameAccountService.GetUsrGameAccountId();
            var usrFleetPos = RepositoryDao<UsrFleetPos>.GetAll().Values.FirstOrDefault(e =>
                e.usrGameAccountId == gameAccountId && e.fleetType.ToString() == fleetType);
            return usrFleetPos != null ? usrFleetPos.repoId : string.Empty;
        }

        /// <summary>
        /// Owner of a fleet position; empty for an empty id or a position not stored here.
        /// </summary>
        public static string UsrFleetPosIdToGameAccountId(string usrFleetPosId)
        {
            if (string.IsNullOrEmpty(usrFleetPosId))
            {
                return string.Empty;
            }
            var usrFleetPos = RepositoryDao<UsrFleetPos>.Get(usrFleetPosId);
            return usrFleetPos != null ? usrFleetPos.usrGameAccountId : string.Empty;
        }

        /// <summary>
        /// Moving fleets can take a speed multiplier; the mothership only arrives instantly (its
        /// items are InstantArrive ones, free during the landing quest).
        /// </summary>
        public static bool PosTypeCanSpeedUp(PosType posType)
        {
            return posType != PosType.Mothership;
        }

        /// <summary>
        /// Planets with a city whose trade gives the item: the consumable or item of the city
        /// entity's reward bundle, which is what PanelCityDetailVM shows a trade gives.
        /// </summary>
        public static List<string> PlanetsHavingMaterial(string cfgThingId)
        {
            var planetIds = new List<string>();
            foreach (var cfgSubMap in RepositoryDao<CfgSubMap>.GetAll().Values)
            {
                if (cfgSubMap.cityEntityIds == null)
                {
                    continue;
                }
                foreach (var cfgEntityId in cfgSubMap.cityEntityIds)
                {
                    var cfgEntity = RepositoryDao<CfgEntity>.Get(cfgEntityId);
                    if (cfgEntity == null || string.IsNullOrEmpty(cfgEntity.rewardBundleId))
                    {
                        continue;
                    }
                    var rewardBundle = RepositoryDao<CfgRewardBundle>.Get(cfgEntity.rewardBundleId);
                    if (rewardBundle == null)
                    {
                        continue;
                    }
                    if ((rewardBundle.consumableList != null && rewardBundle.consumableList.Contains(cfgThingId))
                        || (rewardBundle.itemList != null && rewardBundle.itemList.Contains(cfgThingId)))
                    {
                        planetIds.Add(cfgSubMap.repoId);
                        break;
                    }
                }
            }
            return planetIds;
        }

        #endregion

        #region requests

        static Action<bool> ReplyHandler(Action<bool> callback)
        {
            return (success) =>
            {
                status = success ? Language.Get("OK") : Connector.Instance.error;
                if (callback != null)
                {
                    callback(success);
                }
            };
        }

        /// <summary>
        /// Fetches the planet's sub-map: the reply's instructions store its UsrSubMap, entities,
        /// cells and fleet positions. A reply that stored no sub-map for the planet counts as a
        /// failure, since the surface scene cannot open without one.
        /// </summary>
        public static void GetUsrSubMap(string planetId, Action<bool> callback)
        {
            status = "Get SubMap";
            Action<bool> reply = (success) =>
            {
                if (success && GetUsrSubMapId(planetId) == string.Empty)
                {
                    status = Language.Get("This planet's surface is not available.");
                    success = false;
                }
                else
                {
                    status = success ? Language.Get("OK") : Connector.Instance.error;
                }
                if (callback != null)
                {
                    callback(success);
                }
            };
            var parameters = new Dictionary<string, string>();
            parameters.Add("planetId", planetId);
            Connector.Instance.RequestNeedToken("submap/get", parameters, reply, false);
        }

        /// <summary>
        /// Lands the mothership through a public port (landingPoint) onto a destination cell.
        /// </summary>
        public static void Land(string planetId, GridPoint2 landingPoint, GridPoint2 destPoint, Action<bool> callback)
        {
            status = "Land";
            var parameters = new Dictionary<string, string>();
            parameters.Add("planetId", planetId);
            parameters.Add("portX", landingPoint.X.ToString());
            parameters.Add("portY", landingPoint.Y.ToString());
            parameters.Add("x", destPoint.X.ToString());
            parameters.Add("y", destPoint.Y.ToString());
            Connector.Instance.RequestNeedToken("submap/land", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Sends a spy to a cell, at the fleet standing there when one is named.
        /// </summary>
        public static void Spy(string planetId, GridPoint2 point, string targetUsrFleetPosId, Action<bool> callback)
        {
            status = "Spy";
            var parameters = new Dictionary<string, string>();
            parameters.Add("planetId", planetId);
            parameters.Add("x", point.X.ToString());
            parameters.Add("y", point.Y.ToString());
            parameters.Add("targetUsrFleetPosId", targetUsrFleetPosId ?? string.Empty);
            Connector.Instance.RequestNeedToken("submap/spy", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Sends a fleet from the landed mothership to a target: another fleet (an attack) or an
        /// entity (an attack on it, or at a city a trade; the fleet then stays there mining until
        /// StopMine). The fleet's ships are set up beforehand with FleetService.UpdateUsrStage.
        /// </summary>
        public static void Deploy(string fleetType, string targetUsrFleetPosId, string targetEntityId, Action<bool> callback)
        {
            status = "Deploy";
            var parameters = new Dictionary<string, string>();
            parameters.Add("fleetType", fleetType);
            parameters.Add("targetUsrFleetPosId", targetUsrFleetPosId ?? string.Empty);
            parameters.Add("targetEntityId", targetEntityId ?? string.Empty);
            Connector.Instance.RequestNeedToken("submap/deploy", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Calls a fleet back from the city where it mines (trades).
        /// </summary>
        public static void StopMine(string usrFleetPosId, FleetType fleetType, Action<bool> callback)
        {
            status = "Stop Mining";
            var parameters = new Dictionary<string, string>();
            parameters.Add("usrFleetPosId", usrFleetPosId);
            parameters.Add("fleetType", fleetType.ToString());
            Connector.Instance.RequestNeedToken("submap/stop_mine", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Calls a fleet of this type (FleetType name) back to the mothership.
        /// </summary>
        public static void Recall(string fleetType, Action<bool> callback)
        {
            status = "Recall";
            var parameters = new Dictionary<string, string>();
            parameters.Add("fleetType", fleetType);
            Connector.Instance.RequestNeedToken("submap/recall", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Speeds a moving fleet up with a SubMapSpeedMult consumable, or gems when byGem.
        /// </summary>
        public static void SpeedUp(string fleetType, string cfgConsumableId, bool byGem, Action<bool> callback)
        {
            status = "Speed Up";
            var parameters = new Dictionary<string, string>();
            parameters.Add("fleetType", fleetType);
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("submap/speedup", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Makes a moving fleet arrive at once with an InstantArrive consumable, or gems when
        /// byGem.
        /// </summary>
        public static void InstantArrive(string fleetType, string cfgConsumableId, bool byGem, Action<bool> callback)
        {
            status = "Instant Arrive";
            var parameters = new Dictionary<string, string>();
            parameters.Add("fleetType", fleetType);
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("submap/instant_arrive", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Lifts the landed mothership off the planet at once with an InstantArrive consumable,
        /// or gems when byGem.
        /// </summary>
        public static void InstantTakeOff(string planetId, string cfgConsumableId, bool byGem, Action<bool> callback)
        {
            status = "Take Off";
            var parameters = new Dictionary<string, string>();
            parameters.Add("planetId", planetId);
            parameters.Add("cfgConsumableId", cfgConsumableId);
            parameters.Add("byGem", byGem ? "1" : "0");
            Connector.Instance.RequestNeedToken("submap/instant_takeoff", parameters, ReplyHandler(callback), false);
        }

        /// <summary>
        /// Tells the server the player has left the surface view, so it stops sending that map's
        /// updates. Nothing waits for the reply.
        /// </summary>
        public static void LeaveSubMap()
        {
            var parameters = new Dictionary<string, string>();
            // The request body must not be empty.
            parameters.Add("x", "1");
            Connector.Instance.RequestNeedToken("submap/leave", parameters, ReplyHandler(null), false, false);
        }

        /// <summary>
        /// Fetches a spy report (the id a spy mail carries) and passes it on; a report the reply
        /// did not store counts as a failure.
        /// </summary>
        public static void GetUsrSpyInfo(string usrSpyInfoId, Action<bool, UsrSpyInfo> callback)
        {
            status = "Get Spy Info";
            Action<bool> reply = (success) =>
            {
                UsrSpyInfo usrSpyInfo = success ? RepositoryDao<UsrSpyInfo>.Get(usrSpyInfoId) : null;
                if (success && usrSpyInfo == null)
                {
                    success = false;
                    status = Language.Get("The spy report is no longer available.");
                }
                else
                {
                    status = success ? Language.Get("OK") : Connector.Instance.error;
                }
                if (callback != null)
                {
                    callback(success, usrSpyInfo);
                }
            };
            Connector.Instance.RequestNeedToken(
                string.Format("usrdoc/{0}/{1}", typeof(UsrSpyInfo).FullName, usrSpyInfoId), null, reply, false);
        }

        #endregion
    }
}
