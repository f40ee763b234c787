/*
 * Runs the overlay on the galaxy map. It shows the current planet's name, decides whether the
 * ground button appears, highlights buttons for the selected quest, and switches to the farm or
 * sub-map scene. UpdateContent takes the GalaxyMapVM from the bundle, reads the player's account,
 * and hands UpdatePlanet and UpdateAdvQuest to Bind for the current planet and the selected quest.
 * Land fetches the sub-map for the current planet; on success it records the target in PlayerPrefs
 * and loads the SubMap level, and on failure it offers a retry. Dispose closes the wrapped galaxy
 * map along with this view model.
 */
using UnityEngine;
using Model;
using Model.Atlas;
using Model.Item;
using Model.SubMap;
using Model.Game;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.UiGalaxyMapView))]
    public class UiGalaxyMapVM : BaseVM
    {
        #region Properties
        #endregion

        #region Private Properties
        /// <summary>
        /// Read once in UpdateContent. The methods that use acc assume UpdateContent has already
        /// run.
        /// </summary>
        private UsrGameAccount acc;
        #endregion

        #region Constructors
        public UiGalaxyMapVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }
        #endregion

        #region observable properties
        public GalaxyMapVM galaxyMapVm
        {
            get
            {
                return _galaxyMapVm;
            }
            private set
            {
                SetProperty(ref _galaxyMapVm, value, () => galaxyMapVm);
            }
        }

        private GalaxyMapVM _galaxyMapVm;

        public MapPlayerVM mapPlayerVm
        {
            get
            {
                return _mapPlayerVm;
            }
            private set
            {
                SetProperty(ref _mapPlayerVm, value, () => mapPlayerVm);
            }
        }

        private MapPlayerVM _mapPlayerVm;

        public string dockBtnText
        {
            get
            {
                return _dockBtnText;
            }
            private set
            {
                SetProperty(ref _dockBtnText, value, () => dockBtnText);
            }
        }

        private string _dockBtnText;

        public bool highlightLandBtn
        {
            get
            {
                return _highlightLandBtn;
            }
            private set
            {
                SetProperty(ref _highlightLandBtn, value, () => highlightLandBtn);
            }
        }

        private bool _highlightLandBtn;

        public bool highlightInteriorBtn
        {
            get
            {
                return _highlightInteriorBtn;
            }
            private set
            {
                SetProperty(ref _highlightInteriorBtn, value, () => highlightInteriorBtn);
            }
        }

        private bool _highlightInteriorBtn;

        public string planetName
        {
            get
            {
                return _planetName;
            }
            private set
            {
                SetProperty(ref _planetName, value, () => planetName);
            }
        }

        private string _planetName;

        public bool showDockBtn
        {
            get
            {
                return _showDockBtn;
            }
            set
            {
                SetProperty(ref _showDockBtn, value, () => showDockBtn);
            }
        }

        private bool _showDockBtn;
        #endregion

        #region Methods
        public void Focus()
        {
            // Delegates to the galaxy map and assumes UpdateContent has set it.
            galaxyMapVm.FocusToCurrentPlanet();
        }

        public void Farm()
        {
            // Both home flags are cleared before the farm view opens, the opposite of
            // LoadSubMapScene, which sets the land flag.
            PlayerPrefs.SetInt("Home Show Map", 0);
            PlayerPrefs.SetInt("Home Show Land", 0);
            FarmVM.Create();
            Close();
        }

        public void GetCurrentUsrSubMap()
        {
            // Drops cached fleet positions that belong to other accounts, so only this player's
            // entries remain before the sub-map request.
            var list = RepositoryDao<UsrFleetPos>.GetAll().Values;
            foreach (var us in list)
            {
                if (us.usrGameAccountId != acc.repoId)
                {
                    RepositoryDao<UsrFleetPos>.RemoveFromDict(us.repoId);
                }
            }
            // The result reaches GetUsrSubMapCallback as a success flag.
            SubMapService.GetUsrSubMap(acc.currentPlanetId, GetUsrSubMapCallback);
        }

        void GetUsrSubMapCallback(bool status)
        {
            if (status)
            {
                LoadSubMapScene();
            }
            else
            {
                // Retry calls GetCurrentUsrSubMap again, repeating both the cleanup and the
                // request. The message text comes from SubMapService.status.
                MessageVM.CreateMessage("Error",
                    SubMapService.status,
                    "Retry", new EventDelegate.Callback(GetCurrentUsrSubMap), true,
                    "Cancel", null, false, true);
            }
        }

        public void Land()
        {
            // Landing is the same as fetching the current sub-map; the scene loads from the
            // callback.
            GetCurrentUsrSubMap();
        }

        void LandCallback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error",
                    SubMapService.status,
                    "Retry", new EventDelegate.Callback(Land), true,
                    "Cancel", null, false, true);
            }
            else
            {
                LoadSubMapScene();
            }
        }

        void LoadSubMapScene()
        {
            // Records land mode and the current planet id in PlayerPrefs before AppVM.LoadLevel
            // starts the SubMap level.
            PlayerPrefs.SetInt("Home Show Land", 1);
            PlayerPrefs.SetInt("Home Show Map", 0);
            PlayerPrefs.SetString("SubMap planet", acc.currentPlanetId);
            AppVM.LoadLevel("SubMap", true, true);
        }

        public override void Dispose()
        {
            // Closes the wrapped galaxy map first. This assumes UpdateContent ran, since
            // galaxyMapVm is otherwise null.
            galaxyMapVm.Close();
            base.Dispose();
        }

        public void UpdateContent(Parameters parameters)
        {
            galaxyMapVm = parameters.galaxyMapVm;
            // Parameters.galaxyMapVm must be non-null, because the player marker is read from it
            // straight away.
            mapPlayerVm = galaxyMapVm.mapPlayerVm;
            acc = GameAccountService.GetUsrGameAccount();
            // Bind receives the account, a selector for the watched property and the method to
            // call: one pair for the selected quest and one for the current planet.
            Bind(acc, g => g.selectedAdvQuest, UpdateAdvQuest);
            Bind(acc, g => g.currentPlanetId, UpdatePlanet);

            dockBtnText = "Ground"; //设置进入战场的按钮显示

            UpdatePlanet(); //设置显示的星球名称，判断战场按钮是否需要显示
        }

        void UpdatePlanet()
        {
            planetName = MapService.GetPlanetName(acc.currentPlanetId);
            CfgSubMap cfgsub = RepositoryDao<CfgSubMap>.Get(acc.currentPlanetId);
            // The ground button appears only when a CfgSubMap is stored under the current planet's
            // id.
            showDockBtn = cfgsub != null;
        }
        #endregion
        /// <summary>
        /// Building, tech, ship, crew, defense and troop quest types fade into the farm view and
        /// highlight the interior button. Land battle, PvP land, PvE land, examine land and trade
        /// types highlight the land button. A null quest or any other type leaves both highlights
        /// as they were.
        /// </summary>
        void UpdateAdvQuest()
        {
            if (acc.selectedAdvQuest != null)
            {
                if (acc.selectedAdvQuest.questType == QuestType.Building ||
                acc.selectedAdvQuest.questType == QuestType.Tech ||
                acc.selectedAdvQuest.questType == QuestType.ShipBuilding ||
                acc.selectedAdvQuest.questType == QuestType.CrewLevel ||
                acc.selectedAdvQuest.questType == QuestType.CrewStar ||
                acc.selectedAdvQuest.questType == QuestType.ShipStar ||
                acc.selectedAdvQuest.questType == QuestType.ShipLevel ||
                acc.selectedAdvQuest.questType == QuestType.LandDefense ||
                acc.selectedAdvQuest.questType == QuestType.SpaceDefense ||
                acc.selectedAdvQuest.questType == QuestType.TransformTroop)
                {
                    // Farm runs through CallWithFade, so the switch to the farm view is wrapped in
                    // the base class's fade with these flags and timings.
                    CallWithFade(Farm, true, true, 0.15f, 0.4f);
                    highlightLandBtn = false;
                    highlightInteriorBtn = true;
                }
            }
            if (acc.selectedAdvQuest != null)
            {
                if (acc.selectedAdvQuest.questType == QuestType.LandBattle ||
                    acc.selectedAdvQuest.questType == QuestType.PvpLand ||
                    acc.selectedAdvQuest.questType == QuestType.PveLand ||
                    acc.selectedAdvQuest.questType == QuestType.ExamineLand ||
                    acc.selectedAdvQuest.questType == QuestType.Trade||
                    acc.selectedAdvQuest.questType == QuestType.TradeMin)
                {
                    highlightLandBtn = true;
                    highlightInteriorBtn = false;
                }
            }
        }


        #region Nested
        public class Parameters
        {
            public GalaxyMapVM galaxyMapVm;
        }
        #endregion
    }
}
