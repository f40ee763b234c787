/*
 * Handles the tappable label of one planet on the galaxy map: its name, whether it is a stargate,
 * and a popup button bar. UpdateContent fills the name and scans CfgPath entries to set
 * isStargate. The static currentExpandedVM records which planet's bar is open. ToggleButtons hides
 * that bar, then either clears the record when the same planet is tapped again, or makes this
 * planet current and shows its bar. The current planet offers Mining, Battle and Info, while any
 * other planet offers Travel with an estimated time plus Info; each button ends by calling
 * ToggleButtons, which closes the bar.
 */
using Model;
using System.Collections.Generic;
using System.Linq;
using Model.Atlas;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.UiPlanetView))]
    public class UiPlanetVM : BaseVM
    {
        /// <summary>
        /// Shared by all planets; null when no planet bar is open through ToggleButtons.
        /// </summary>
        public static UiPlanetVM currentExpandedVM = null;

        #region observable properties
        public CfgPlanet cfgPlanet
        {
            get
            {
                return _cfgPlanet;
            }
            private set
            {
                SetProperty(ref _cfgPlanet, value, () => cfgPlanet);
            }
        }
        private CfgPlanet _cfgPlanet;

        public PlanetVM planetVm
        {
            get
            {
                return _planetVm;
            }
            private set
            {
                SetProperty(ref _planetVm, value, () => planetVm);
            }
        }
        private PlanetVM _planetVm;

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, () => name);
            }
        }
        private string _name = "name";

        public bool focus
        {
            get
            {
                return _focus;
            }
            set
            {
                SetProperty(ref _focus, value, () => focus);
            }
        }
        private bool _focus;

        public bool isStargate
        {
            get
            {
                return _isStargate;
            }
            set
            {
                SetProperty(ref _isStargate, value, () => isStargate);
            }
        }
        private bool _isStargate;
        #endregion

        #region Private Properties
        private PanelButtonBarVM panelButtonBarVm;
        #endregion

        #region Constructors
        public UiPlanetVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }
        #endregion

        public void UpdateContent(Parameters parameters)
        {
            cfgPlanet = parameters.cfgPlanet;
            planetVm = parameters.planetVm;
            name = cfgPlanet.name;
            // Decide if this is a stargate planet: linked to a planet of another system
            IEnumerable<KeyValuePair<string, CfgPath>> routes = from e in RepositoryDao<CfgPath>.GetAll()
                                                                where e.Value.@from == cfgPlanet.repoId || e.Value.to == cfgPlanet.repoId
                                                                select e;
            // Stops at the first path whose other end lies in a different system; for example, a
            // path from a planet in one system to a planet in another sets isStargate. isStargate
            // is only ever set to true here, so a planet with no such path keeps its current
            // value, which is false for a new instance.
            foreach(KeyValuePair<string, CfgPath> route in routes) {
                if(route.Value.from == cfgPlanet.repoId) {
                    CfgPlanet other = RepositoryDao<CfgPlanet>.Get(route.Value.to);
                    if(other.systemName != cfgPlanet.systemName) {
                        isStargate = true;
                        break;
                    }
                }
                else {
                    CfgPlanet other = RepositoryDao<CfgPlanet>.Get(route.Value.from);
                    if(other.systemName != cfgPlanet.systemName) {
                        isStargate = true;
                        break;
                    }
                }
            }
        }

        public void ToggleButtons()
        {
            // Hides the open bar first, whichever planet owns it.
            if (currentExpandedVM != null)
                currentExpandedVM.HideButtons();
            // Tapping the planet that is already expanded acts as a close: its bar was just
            // hidden, so only the static reference is cleared.
            if (currentExpandedVM == this) {
                currentExpandedVM = null;
                return;
            }
            currentExpandedVM = this;
            // Always true at this point, since currentExpandedVM was just set to this.
            focus = currentExpandedVM == this;
            ShowButtons();
        }

        public void HideButtons()
        {
            // Closes whatever popup PopupContainerVM holds and drops the cached bar, so
            // ShowButtons builds a new one next time.
            PopupContainerVM.ClosePopup();
            focus = false;
            panelButtonBarVm = null;
        }

        public override void Dispose()
        {
            if (panelButtonBarVm != null && !panelButtonBarVm.closed)
                panelButtonBarVm.Close();
            base.Dispose();
        }

        public void ShowButtons()
        {
            // If the popup is active and actually contains this viewmodel, don't create a new one
            if (panelButtonBarVm != null && !panelButtonBarVm.closed)
                return;

            // Close Existing buttonbar
            UiMapPlayerVM.CloseActiveButtonBar();

            // Which bar is built depends on whether the player's account is currently on this
            // planet.
            if (GameAccountService.GetUsrGameAccount().currentPlanetId == cfgPlanet.repoId) {
                panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(name,
                    "Mining", string.Empty, "v8_map_btn_icon_mining",
                    new EventDelegate.Callback(Mining), false, false, 0, "07_sfx/sfx generic click",
                    "Battle", string.Empty, "v8_map_btn_icon_battle",
                    new EventDelegate.Callback(Battle), false, false, 0, "07_sfx/sfx generic click",
                    "Info", string.Empty, "v8_map_btn_icon_info",
                    new EventDelegate.Callback(Info), false, false, 0, "07_sfx/sfx generic click");
                PopupContainerVM.SetPopup(panelButtonBarVm);
            }
            else {
                Model.Game.UsrGameAccount account = GameAccountService.GetUsrGameAccount();
                // For any other planet, a route is looked up from the player's planet, and its
                // travel estimate is shown in parentheses beside the Travel button.
                CfgRoute route = MapService.instance.FindRoute(account.currentPlanetId, cfgPlanet.repoId);
                string estimatedTime = string.Format("({0})", MapService.instance.EstimatedTravelTime(route));
                panelButtonBarVm = PanelButtonBarVM.CreateButtonBar(name, 
                    "Travel", estimatedTime, "v8_map_btn_icon_travel",
                    new EventDelegate.Callback(Travel), false, false, 0, "07_sfx/sfx generic click",
                    "Info", string.Empty, "v8_map_btn_icon_info",
                    new EventDelegate.Callback(Info), false, false, 0, "07_sfx/sfx generic click");
                PopupContainerVM.SetPopup(panelButtonBarVm);
            }
        }

        public void Info()
        {
            ToggleButtons();
        }

        public void Travel()
        {
            // Sends a travel request only when the player is elsewhere; the bar is closed either
            // way.
            if (GameAccountService.GetUsrGameAccount().currentPlanetId != cfgPlanet.repoId)
            {
                MapService.Travel(cfgPlanet.repoId, TravelCallback);
            }
            ToggleButtons();
        }

        void TravelCallback(bool res)
        {
            // Success shows nothing here. A failure shows MapService's status text in a notice.
            if (!res) {
                MessageVM.CreateMessage("Notice",
                    MapService.instance.status,
                    "OK", null, false,
                    "Cancel", null, false, true);
            }
        }

        public void Mining()
        {
            // Like Info and Battle, Mining only closes the bar through ToggleButtons, since this
            // planet is the expanded one.
            ToggleButtons();
        }

        public void Battle()
        {
            ToggleButtons();
        }

        #region Class Methods
        public static void CloseActiveButtonBar()
        {
            // Lets UiMapPlayerVM hide a planet bar before opening its own. currentExpandedVM is
            // not cleared here.
            if (currentExpandedVM != null) currentExpandedVM.HideButtons();
        }
        #endregion

        #region Nested
        public class Parameters
        {
            public CfgPlanet cfgPlanet;
            public PlanetVM planetVm;
        }
        #endregion
    }
}
