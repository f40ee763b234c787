/*
 * Collects the markers of the sector overview map from the repositories for one planet.
 * UpdateContent takes the planet id from the account's sector data, or else from the sector
 * config. It then sorts the fleets that are in operation into the account's mothership, the
 * account's other fleets and the other players' motherships. Last it reads the cities from the
 * sector's area table. The grid, icon and info lists are filled in step, so equal indexes describe
 * the same marker. OnTap hands a map position to the open sector map and closes the overview.
 */
using System.Collections.Generic;
using System.Linq;
using Gamelogic.Grids2;
using Model;
using Model.SubMap;
using Service;
using UnityEngine;

namespace ViewModel
{
    /// <summary>
    /// Overview of the sector map: the capital, the account's mothership and fleets, the other
    /// motherships and the cities, each marked "s" (own), "a" (ally), "e" (enemy) or "" (free).
    /// A tap moves the sector map there.
    /// </summary>
    [ViewModel(typeof(View.PanelMiniMapView))]
    public class PanelMiniMapVM : MainTopPopupVM
    {
        public class Parameters
        {
            public CfgSubMap cfgSubMap;
            public UsrSubMap usrSubMap;
        }

        public PanelMiniMapVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title { get { return _title; } private set { SetProperty(ref _title, value, () => title); } }

        public CfgSubMap cfgSubMap;
        public UsrSubMap usrSubMap;
        /// <summary>
        /// Holds the account's own mothership; if several match, the last one in the loop is kept.
        /// </summary>
        public UsrFleetPos mothershipPos;
        public List<GridPoint2> mothershipGrids = new List<GridPoint2>();
        public List<string> mothershipsInfo = new List<string>();
        public List<GridPoint2> cityGrids = new List<GridPoint2>();
        public List<string> cityIcons = new List<string>();
        public List<string> cityInfo = new List<string>();
        public List<UsrFleetPos> fleetPoses = new List<UsrFleetPos>();

        public void UpdateContent(Parameters parameters)
        {
            cfgSubMap = parameters.cfgSubMap;
            usrSubMap = parameters.usrSubMap;
            // cfgSubMap must be set whenever usrSubMap is null.
            var planetId = usrSubMap != null ? usrSubMap.planetId : cfgSubMap.repoId;
            title = MapService.GetPlanetName(planetId);

            var acc = GameAccountService.GetUsrGameAccount();
            var myId = GameAccountService.GetUsrGameAccountId();
            var myAllianceId = acc != null ? acc.allianceId : string.Empty;

            foreach (var fleetPos in RepositoryDao<UsrFleetPos>.GetAll().Values.Where(e => e.planetId == planetId && e.InOperation()))
            {
                // Update runs before currentGridPos is read, so the recorded grid position is
                // refreshed first.
                fleetPos.Update();
                if (fleetPos.usrGameAccountId == myId)
                {
                    if (fleetPos.fleetType == FleetType.Mothership)
                    {
                        mothershipPos = fleetPos;
                    }
                    else
                    {
                        fleetPoses.Add(fleetPos);
                    }
                }
                else if (fleetPos.fleetType == FleetType.Mothership)
                {
                    mothershipGrids.Add(fleetPos.currentGridPos);
                    mothershipsInfo.Add(!string.IsNullOrEmpty(myAllianceId) && fleetPos.allianceId == myAllianceId ? "a" : "e");
                }
            }

            // Without sector data there are no cities, but the fleet markers gathered above are
            // kept.
            if (usrSubMap == null || usrSubMap.areas == null)
            {
                return;
            }
            // The config's area table gives the size of the grid walked here. Each cell is looked
            // up by the string key of its grid point.
            for (int i = 0; i < cfgSubMap.areaTypes.Length; i++)
            {
                for (int j = 0; j < cfgSubMap.areaTypes[i].Length; j++)
                {
                    var point = SubMapService.XyToGridPoint(i, j);
                    Uai uai;
                    // The capital is left out here. A city is kept only if it has a non-empty
                    // icon.
                    if (usrSubMap.areas.TryGetValue(SubMapService.PointToStr(point), out uai)
                        && SubMapService.IsCity(uai.a) && !SubMapService.IsCapital(uai.a) && !string.IsNullOrEmpty(uai.i))
                    {
                        cityGrids.Add(point);
                        cityIcons.Add(uai.i);
                        // Cities use only three marks: empty when the city has no owner, "s" when
                        // the account owns it, and "e" for any other owner, allies included.
                        cityInfo.Add(string.IsNullOrEmpty(uai.u) ? string.Empty : (uai.u == myId ? "s" : "e"));
                    }
                }
            }
        }

        /// <summary>
        /// Moves the sector map to the tapped place and closes the overview.
        /// </summary>
        public void OnTap(Vector3 phyPos)
        {
            var submap = VMManager.ResolveSingle<SubmapVM>(e => !e.closed);
            if (submap != null)
            {
                submap.ScrollTo(SubMapService.PhyPosToGridPoint(phyPos));
            }
            // The overview closes even when no open sector map is found.
            Close();
        }

        private string _title = string.Empty;
    }
}
