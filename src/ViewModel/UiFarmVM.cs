/*
 * Backs the controls over the farm scene: it follows the farm's zoom mode, shows the current
 * planet's name, and shows the dock button only when that planet has a sub-map config. Changes to
 * the account's selected quest highlight either the map button or the land button. Land fetches
 * the sub-map, writes PlayerPrefs flags and loads the SubMap scene. Map makes sure planets for the
 * account's server are cached, then fades into the galaxy map after closing the farm. The
 * constructor must run UpdateContent before binding, because every zoom path uses farmVm.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(UiFarmView))]
    public class UiFarmVM : BaseVM
    {
        #region Parameters
        public class Parameters
        {
            public FarmVM farmVm;
        }
        #endregion Parameters
        private FarmVM.ZoomMode _zoom;
        public FarmVM.ZoomMode zoom
        {
            get { return _zoom; }
            private set { SetProperty(ref _zoom, value, () => zoom); }
        }

        private bool _questSelected;
        public bool questSelected
        {
            get { return _questSelected; }
            private set { SetProperty(ref _questSelected, value, () => questSelected); }
        }

        private bool _highlightMapBtn;
        public bool highlightMapBtn
        {
            get { return _highlightMapBtn; }
            private set { SetProperty(ref _highlightMapBtn, value, () => highlightMapBtn); }
        }

        private bool _highlightLandBtn;
        public bool highlightLandBtn
        {
            get { return _highlightLandBtn; }
            private set { SetProperty(ref _highlightLandBtn, value, () => highlightLandBtn); }
        }

        private string _dockBtnText;
        public string dockBtnText
        {
            get { return _dockBtnText; }
            private set { SetProperty(ref _dockBtnText, value, () => dockBtnText); }
        }

        private string _planetName;
        public string planetName
        {
            get { return _planetName; }
            private set { SetProperty(ref _planetName, value, () => planetName); }
        }

        private bool _showDockBtn;
        public bool showDockBtn
        {
            get { return _showDockBtn; }
            set { SetProperty(ref _showDockBtn, value, () => showDockBtn); }
        }

        private FarmVM farmVm;
        private Model.Game.UsrGameAccount acc;

        /// <summary>
        /// The order matters: UpdateContent supplies farmVm, which BindValue and UpdateZoomIfNeeded
        /// use. The account bindings come next, and the two initial calls fill the values that the
        /// bindings would otherwise set only on a later change.
        /// </summary>
        public UiFarmVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            BindValue(farmVm, (FarmVM c) => c.zoom, () => zoom);
            
            acc = Service.GameAccountService.GetUsrGameAccount();
            Bind(acc, (Model.Game.UsrGameAccount g) => g.selectedAdvQuest, UpdateZoomIfNeeded);
            Bind(acc, (Model.Game.UsrGameAccount g) => g.currentPlanetId, UpdatePlanet);

            dockBtnText = "Ground";

            UpdatePlanet();
            UpdateZoomIfNeeded();
        }

        private void UpdatePlanet()
        {
            // The dock button is shown only when a CfgSubMap exists for the current planet id.
            planetName = Service.MapService.GetPlanetName(acc.currentPlanetId);
            Model.SubMap.CfgSubMap cfg = Model.RepositoryDao<Model.SubMap.CfgSubMap>.Get(acc.currentPlanetId);
            if (cfg == null)
                showDockBtn = false;
            else
                showDockBtn = true;
        }

        /// <summary>
        /// Does nothing when no quest is selected, and quest types not listed here leave both flags
        /// as they are. Building-style quests also zoom the farm in. Land-type quests highlight
        /// only while unfinished: a Trade quest at 3 of 5 sets highlightLandBtn, while at 5 of 5
        /// both flags stay unchanged.
        /// </summary>
        private void UpdateZoomIfNeeded()
        {
            if (acc.selectedAdvQuest != null)
            {
                switch (acc.selectedAdvQuest.questType)
                {
                    case Model.QuestType.Building:
                    case Model.QuestType.Tech:
                    case Model.QuestType.ShipBuilding:
                    case Model.QuestType.ShipStar:
                    case Model.QuestType.CrewStar:
                    case Model.QuestType.ForgeModifier:
                    case Model.QuestType.TransformTroop:
                    case Model.QuestType.LandDefense:
                    case Model.QuestType.SpaceDefense:
                    {
                        farmVm.Zoom(FarmVM.ZoomMode.ZoomIn);
                        highlightMapBtn = false;
                        highlightLandBtn = false;
                    } break;
                    
                    case Model.QuestType.LandBattle:
                    case Model.QuestType.Trade:
                    case Model.QuestType.PvpLand:
                    case Model.QuestType.PveLand:
                    case Model.QuestType.TradeMin:
                    case Model.QuestType.ExamineLand:
                    {
                        if (acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        {
                            highlightLandBtn = true;
                            highlightMapBtn = false;
                        }
                    } break;

                    case Model.QuestType.Mining:
                    case Model.QuestType.Smuggling:
                    case Model.QuestType.Travel:
                    case Model.QuestType.MiningMin:
                    case Model.QuestType.SmugglingMin:
                    {
                        highlightMapBtn = true;
                        highlightLandBtn = false;
                    } break;
                }
            }
        }

        /// <summary>
        /// Removes cached fleet positions that belong to other accounts before requesting the
        /// sub-map of the current planet, so only this account's positions stay cached.
        /// </summary>
        public void GetCurrentUsrSubMap()
        {
            var allFP = Model.RepositoryDao<Model.SubMap.UsrFleetPos>.GetAll().Values;
            foreach (var fp in allFP)
            {
                if (fp.usrGameAccountId != acc.repoId)
                {
                    Model.RepositoryDao<Model.SubMap.UsrFleetPos>.RemoveFromDict(fp.repoId);
                }
            }
            Service.SubMapService.GetUsrSubMap(acc.currentPlanetId, GetUsrSubMapCallback);
        }

        /// <summary>
        /// On failure the message offers Retry, which runs the whole fetch again, including the
        /// cleanup of fleet positions.
        /// </summary>
        private void GetUsrSubMapCallback(bool status)
        {
            if (status)
            {
                LoadSubMapScene();
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.SubMapService.status, "Retry", (() => GetCurrentUsrSubMap()), true, "Cancel", null, false, true);
            }
        }

        public void Land()
        {
            GetCurrentUsrSubMap();
        }

        /// <summary>
        /// Same handling as GetUsrSubMapCallback, except that Retry calls Land.
        /// </summary>
        private void LandCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", Service.SubMapService.status, "Retry", (() => Land()), true, "Cancel", null, false, true);
            }
            else
            {
                LoadSubMapScene();
            }
        }

        /// <summary>
        /// The flags and the planet id are written before LoadLevel, so they are stored before the
        /// SubMap level is requested.
        /// </summary>
        private void LoadSubMapScene()
        {
            PlayerPrefs.SetInt("Home Show Land", 1);
            PlayerPrefs.SetInt("Home Show Map", 0);
            PlayerPrefs.SetString("SubMap planet", acc.currentPlanetId);
            AppVM.LoadLevel("SubMap");
        }

        /// <summary>
        /// Switches between ZoomIn and Zoom3D; any other mode leaves the zoom as it is. The map
        /// highlight is cleared in every case.
        /// </summary>
        public void Zoom()
        {
            switch (zoom)
            {
                case FarmVM.ZoomMode.ZoomIn:
                {
                    farmVm.Zoom(FarmVM.ZoomMode.Zoom3D);
                } break;

                case FarmVM.ZoomMode.Zoom3D:
                {
                    farmVm.Zoom(FarmVM.ZoomMode.ZoomIn);
                } break;
            }
            highlightMapBtn = false;
        }

        /// <summary>
        /// Counts the cached planets whose serverId matches the account's. With none, they are
        /// fetched first; otherwise the callback runs at once as if the fetch had succeeded.
        /// </summary>
        public void Map()
        {
            var found = Model.RepositoryDao<Model.Atlas.UsrPlanet>.GetAll();
            var planets = Enumerable.Where(found, e => e.Value.serverId == acc.serverId);
            if (Enumerable.Count(planets) == 0)
            {
                Service.MapService.GetUsrPlanets(GetUsrPlanetsCallback);
            }
            else
            {
                GetUsrPlanetsCallback(true);
            }
        }

        /// <summary>
        /// The flags are the reverse of LoadSubMapScene. The farm is closed before the galaxy map
        /// is created.
        /// </summary>
        private void LoadGalaxy()
        {
            PlayerPrefs.SetInt("Home Show Land", 0);
            PlayerPrefs.SetInt("Home Show Map", 1);
            farmVm.Close();
            GalaxyMapVM.Create(string.Empty, 0, false);
            highlightMapBtn = false;
        }

        /// <summary>
        /// On success LoadGalaxy runs through CallWithFade; on failure Retry calls Map again, which
        /// checks the cache again first.
        /// </summary>
        private void GetUsrPlanetsCallback(bool status)
        {
            if (status)
            {
                CallWithFade(LoadGalaxy, true, true);
            }
            else
            {
                MessageVM.CreateMessage("Error", Service.MapService.instance.status, "Retry", (() => Map()), true, "Cancel", null, false, true);
            }
        }
        
        #region Update
        /// <summary>
        /// Only stores the reference; the zoom binding made in the constructor is not made again
        /// here.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            farmVm = parameters.farmVm;
        }

        #endregion Update
    }
}
