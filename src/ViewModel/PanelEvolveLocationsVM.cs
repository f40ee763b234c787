/*
 * Shows a popup that lists the star systems where the shard for a given ship or crew config can be
 * found, and lets the player jump to one on the galaxy map. Create packs the config id and thing
 * type into a VMBundle, and the constructor reads them back into UpdateContent. UpdateContent sets
 * the title and description, finds the matching planets and builds one SystemEntryVM entry per
 * distinct system. Each entry calls back into LocationSelected, which stores the chosen system and
 * asks for confirmation. ConfirmGo then focuses or opens the galaxy map, closes other open panels
 * and closes this popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Service;
using Model;
using Model.Atlas;
using Model.Game;
using Model.Item;
using View;

namespace ViewModel
{
    [ViewModel(typeof(PanelEvolveLocationsView))]
    public class PanelEvolveLocationsVM : PopupVM
    {
        /// <summary>
        /// Replaced as a whole array by UpdateContent, so the setter raises a single change
        /// notification per rebuild.
        /// </summary>
        private SystemEntryVM.Parameters[] _systemEntrys;
        public SystemEntryVM.Parameters[] systemEntrys
        {
            get { return this._systemEntrys; }
            set { SetProperty(ref this._systemEntrys, value, () => systemEntrys); }
        }
        
        /// <summary>
        /// Payload carried inside the VMBundle from Create to the constructor.
        /// </summary>
        public class Parameters
        {
            public string cfgThingId;
            public ThingType thingType;
        }

        private string _title = "title";
        public string title
        {
            get { return this._title; }
            set { SetProperty(ref this._title, value, () => title); }
        }

        private string _desc = "desc";
        public string desc
        {
            get { return this._desc; }
            set { SetProperty(ref this._desc, value, () => desc); }
        }

        private string _cfgThingId = string.Empty;
        public string cfgThingId
        {
            get { return this._cfgThingId; }
            set { SetProperty(ref this._cfgThingId, value, () => cfgThingId); }
        }
        
        private ThingType _thingType;
        public ThingType thingType
        {
            get { return this._thingType; }
            set { SetProperty(ref this._thingType, value, () => thingType); }
        }
        
        /// <summary>
        /// With no bundle, title and desc keep their placeholder defaults and no entries are built.
        /// </summary>
        public PanelEvolveLocationsVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<PanelEvolveLocationsVM.Parameters>());
            }
        }
        
        public static PanelEvolveLocationsVM Create(string kCfgThingId, ThingType kThingType)
        {
            VMBundle bundle = new VMBundle();
            Parameters p = new Parameters {cfgThingId = kCfgThingId, thingType = kThingType };
            bundle.Write(p);
            return CreateViewModel<PanelEvolveLocationsVM>(bundle);
        }

        public void UpdateContent(PanelEvolveLocationsVM.Parameters parameters)
        {
            thingType = parameters.thingType;
            cfgThingId = parameters.cfgThingId;
            IEnumerable<CfgPlanet> colPlanets = null;
            // For ships, a planet qualifies when its materials list contains the ship's shard id.
            if (thingType == ThingType.Ship)
            {
                CfgShip shipCfg = ShipService.GetCfgShip(cfgThingId);
                string shardCfg = shipCfg.shardId;
                CfgThing cfgThing = ItemService.GetCfgThingByCfgId(shardCfg);
                title = shipCfg.name;
                desc = string.Format(Language.Get("You may find {0} when mining in the following systems."), Language.Get(cfgThing.name));
                colPlanets = from e in RepositoryDao<CfgPlanet>.GetAll().Values where e.materials.Contains(shardCfg) select e;
            }
            else if(thingType == ThingType.Crew)
            {
                // For crew the match takes two steps: find the reward bundles whose item list
                // contains the shard, then the planets whose smugglingRewardId is one of those
                // bundle ids. For example, a shard in bundles A and B selects planets with
                // smugglingRewardId A or B.
                CfgEquipment crewCfg = CrewService.GetCfgCrew(cfgThingId);
                string shardCfg = crewCfg.shardId;
                CfgThing cfgThing = ItemService.GetCfgThingByCfgId(shardCfg);
                title = crewCfg.name;
                desc = string.Format(Language.Get("You may find {0} when smuggling in the following systems."), Language.Get(cfgThing.name));
                var rewardBundle = from e in RepositoryDao<CfgRewardBundle>.GetAll().Values where e.itemList.Contains(shardCfg) select e;
                List<string> rewardBundleIds = new List<string>();
                foreach (var bundle in rewardBundle)
                {
                    rewardBundleIds.Add(bundle.repoId);
                }
                colPlanets = from e in RepositoryDao<CfgPlanet>.GetAll().Values where rewardBundleIds.Contains(e.smugglingRewardId) select e;
            }
            List<SystemEntryVM.Parameters> systemEntrysParam = new List<SystemEntryVM.Parameters>();
            // Used as a set of system numbers already seen; only the keys are read. Planets in
            // systems 3, 3 and 5 give two entries, 3 then 5, in first-seen order, each named after
            // the first planet found in that system.
            Dictionary<int, int> dicSys = new Dictionary<int, int>();
            foreach (CfgPlanet cfgPlanet in colPlanets)
            {
                if (!dicSys.ContainsKey(cfgPlanet.system))
                {
                    dicSys[cfgPlanet.system] = 1;
                    // Binding the command to LocationSelected makes each entry report its own
                    // system number when chosen.
                    SystemEntryVM.Parameters param = new SystemEntryVM.Parameters{system = cfgPlanet.system, name = cfgPlanet.systemName, command = this.LocationSelected};
                    systemEntrysParam.Add(param);
                }
            }

            systemEntrys = systemEntrysParam.ToArray();
        }

        /// <summary>
        /// Written by LocationSelected and read later by ConfirmGo once the confirmation callback
        /// runs.
        /// </summary>
        private int systemSelected;
        
        private void ConfirmGo()
        {
            // An open galaxy map is reused and refocused; otherwise a new map is created centred
            // on the chosen system.
            GalaxyMapVM galaxyMapVM = VMManager.ResolveSingle<GalaxyMapVM>(e => !e.closed);
            if (galaxyMapVM != null)
            {
                galaxyMapVM.FocusSystem(systemSelected);
            }
            else
            {
                GalaxyMapVM.Create(string.Empty, systemSelected, false);
            }

            {
                // Open panels that would stay above the map are closed so the map is visible.
                FarmVM farmVM = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
                if (farmVM != null)
                {
                    farmVM.Close();
                }
            }

            {
                FarmVM farmVM = VMManager.ResolveSingle<FarmVM>(e => !e.closed);
                if (farmVM != null)
                {
                    farmVM.Close();
                }
            }

            {
                PanelBattleshipTechVM backpackloVM =
                    VMManager.ResolveSingle<PanelBattleshipTechVM>(e => !e.closed);
                if (backpackloVM != null)
                {
                    backpackloVM.Close();
                }
            }

            {
                PanelCrewsVM backpackloVM = VMManager.ResolveSingle<PanelCrewsVM>(e => !e.closed);
                if (backpackloVM != null)
                {
                    backpackloVM.Close();
                }
            }
            // The popup closes itself last, after the map is ready.
            Close();
        }

        public void LocationSelected(int kSystemSelected)
        {
            this.systemSelected = kSystemSelected;
            // ConfirmGo runs only on OK, inside a fade transition; Cancel leaves the stored system
            // unused.
            MessageVM.CreateMessage("Confirmation", "Locate the system in map?", 
                confirmText: "OK", confirm: () =>
                {
                    CallWithFade(ConfirmGo, true, true);
                }, 
                hasCancelButton: true, cancelText: "Cancel");
        }
    }
}
