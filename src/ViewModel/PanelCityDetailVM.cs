/*
 * Builds the text and flags for a popup that describes one UsrEntity on the submap, and passes the
 * player's trade, scout, attack, recall and profile actions on to other view models and services.
 * The static Create packs the entity into a VMBundle. The constructor reads it back through
 * UpdateContent before anything else, because every later step reads usrEntity. The constructor
 * fills the title, the coordinate and the reward labels once, from CfgEntity and its
 * CfgRewardBundle. It then binds the cell's fleet-position ids and the entity's mineTimes so that
 * occupancy and capacity refresh when the model changes. usrFleetPos, taken from the cell's first
 * fleet-position id, is shared by the occupier text, ViewProfile, Scout and Recall.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Model;
using Model.Battle;
using Model.Game;
using Model.Item;
using Model.SubMap;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelCityDetailView))]
    public class PanelCityDetailVM : MainTopPopupVM
    {
        /// <summary>
        /// Carrier that Create writes into the VMBundle and the constructor reads back; it holds
        /// only the entity to describe.
        /// </summary>
        public class Parameters
        {
            public UsrEntity usrEntity;
        }

        /// <summary>
        /// Each bound property below follows this pattern: the getter returns its backing field,
        /// and the setter goes through SetProperty together with an expression naming the property.
        /// </summary>
        public string desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, () => desc); }
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string coordinate
        {
            get { return _coordinate; }
            set { SetProperty(ref _coordinate, value, () => coordinate); }
        }

        public string occupier
        {
            get { return _occupier; }
            set { SetProperty(ref _occupier, value, () => occupier); }
        }

        /// <summary>
        /// The From pair shows one resource from the reward bundle, while the To and To2 pairs show
        /// its first consumable and its first item.
        /// </summary>
        public string iconResFrom
        {
            get { return _iconResFrom; }
            set { SetProperty(ref _iconResFrom, value, () => iconResFrom); }
        }

        public string lblResFrom
        {
            get { return _lblResFrom; }
            set { SetProperty(ref _lblResFrom, value, () => lblResFrom); }
        }

        public string iconResTo
        {
            get { return _iconResTo; }
            set { SetProperty(ref _iconResTo, value, () => iconResTo); }
        }

        public string lblResTo
        {
            get { return _lblResTo; }
            set { SetProperty(ref _lblResTo, value, () => lblResTo); }
        }

        public string iconResTo2
        {
            get { return _iconResTo2; }
            set { SetProperty(ref _iconResTo2, value, () => iconResTo2); }
        }

        public string lblResTo2
        {
            get { return _lblResTo2; }
            set { SetProperty(ref _lblResTo2, value, () => lblResTo2); }
        }

        /// <summary>
        /// Written only by UpdateCapacity, as current and maximum counts for both produced things.
        /// </summary>
        public string capacity
        {
            get { return _capacity; }
            set { SetProperty(ref _capacity, value, () => capacity); }
        }

        /// <summary>
        /// These four flags are recomputed together by UpdateOccupied from the cell's fleet ids and
        /// owner id.
        /// </summary>
        public bool occupied
        {
            get { return _occupied; }
            set { SetProperty(ref _occupied, value, () => occupied); }
        }

        public bool canBeEnemy
        {
            get { return _canBeEnemy; }
            set { SetProperty(ref _canBeEnemy, value, () => canBeEnemy); }
        }

        public bool canViewProfile
        {
            get { return _canViewProfile; }
            set { SetProperty(ref _canViewProfile, value, () => canViewProfile); }
        }

        public bool myOwnFleet
        {
            get { return _myOwnFleet; }
            set { SetProperty(ref _myOwnFleet, value, () => myOwnFleet); }
        }

        public string lblViewProfile
        {
            get { return _lblViewProfile; }
            set { SetProperty(ref _lblViewProfile, value, () => lblViewProfile); }
        }

        public string lblSpy
        {
            get { return _lblSpy; }
            set { SetProperty(ref _lblSpy, value, () => lblSpy); }
        }

        public string lblAttack
        {
            get { return _lblAttack; }
            set { SetProperty(ref _lblAttack, value, () => lblAttack); }
        }

        /// <summary>
        /// The constructor assigns these fields directly, which bypasses SetProperty while the
        /// defaults are set.
        /// </summary>
        private string _desc, _title, _coordinate, _occupier, 
                        _iconResFrom, _lblResFrom, 
                        _iconResTo, _lblResTo,
                        _iconResTo2, _lblResTo2, _capacity;
        private bool _occupied, _canBeEnemy, _canViewProfile, _myOwnFleet;
        private string _lblViewProfile;
        private string _lblSpy;
        private string _lblAttack;
        /// <summary>
        /// Set only through UpdateContent; the constructor dereferences it straight afterwards, so
        /// the bundle must carry Parameters with an entity.
        /// </summary>
        private UsrEntity usrEntity;
        /// <summary>
        /// First fleet position on the entity's own cell; stays null when the cell has no fleet ids
        /// or the repository lookup finds nothing.
        /// </summary>
        private UsrFleetPos usrFleetPos;
        private UsrCell usrCell;

        /// <summary>
        /// Profile popup opened by ViewProfile; Dispose closes it so it does not stay open after
        /// this panel is gone.
        /// </summary>
        public BaseVM popupVm;

        public PanelCityDetailVM(VMBundle parameterBundle = null)
        {
            _desc = "desc";
            _title = "title";
            _coordinate = "coordinate";
            _occupier = String.Empty;
            _iconResFrom = String.Empty;
            _lblResFrom = String.Empty;
            _iconResTo = String.Empty;
            _lblResTo = String.Empty;
            _iconResTo2 = String.Empty;
            _lblResTo2 = String.Empty;
            _capacity = String.Empty;
            _lblViewProfile = "View Profile";
            _lblSpy = "Spy_verb";
            _lblAttack = "Attack_verb";
            if (parameterBundle != null)
            {
                // Must run before the title and coordinate steps, which read usrEntity.
                UpdateContent(parameterBundle.Read<Parameters>());
            }
            // acc is needed by UpdateOccupied for the ownership comparisons and by Trade for the
            // cargo and planet checks.
            acc = GameAccountService.GetUsrGameAccount();
            // For a level-3 entity this gives the localized name, a space, the localized "lv" text
            // and then 3.
            title = string.Format("{0} {1}{2}", Language.Get(usrEntity.name), Language.Get("lv"), usrEntity.level);
            coordinate = string.Format("{0}\t X:{1}\tY:{2}", MapService.GetPlanetName(usrEntity.planetId), usrEntity.position.x, usrEntity.position.y);
            cfgEntity = RepositoryDao<CfgEntity>.Get(usrEntity.cfgEntityId);
            // The entity's own cell is found by its position key; it supplies the fleet ids and
            // the owner id that UpdateOccupied compares.
            usrCell = usrEntity.cells[usrEntity.position.ToKey()];
            if (usrCell.usrFleetPosIds.Count > 0)
            {
                usrFleetPos = RepositoryDao<UsrFleetPos>.Get(usrCell.usrFleetPosIds[0]);
            }
            // The reward labels and desc are built only when the config exists; otherwise they
            // keep their constructor defaults.
            if (cfgEntity != null)
            {
                var iconRes = string.Empty;
                // Each quantity stays 0 when its part of the bundle is empty, so desc still
                // formats, with zeros and empty names.
                long quantFrom = 0;
                long quantTo = 0;
                long quantTo2 = 0;
                var rewardBundle = RepositoryDao<CfgRewardBundle>.Get(cfgEntity.rewardBundleId);
                if (rewardBundle != null)
                {
                    // Only the first positive amount in the order resource1, resource2, resource3,
                    // money is shown; for example, resource1 = 0 and resource2 = 500 gives the
                    // metal icon and "x 500", and any dark matter or money is ignored.
                    if (rewardBundle.resource1 > 0)
                    {
                        iconResFrom = "icon_res_power1";
                        lblResFrom = string.Format("{0}\nx {1:N0}", Language.Get("Energy"), rewardBundle.resource1);
                        iconRes = Language.Get("Energy");
                        quantFrom = rewardBundle.resource1;
                    }
                    else if (rewardBundle.resource2 > 0)
                    {
                        iconResFrom = "icon_res_metal1";
                        lblResFrom = string.Format("{0}\nx {1:N0}", Language.Get("Metal"), rewardBundle.resource2);
                        iconRes = Language.Get("Metal");
                        quantFrom = rewardBundle.resource2;
                    }
                    else if (rewardBundle.resource3 > 0)
                    {
                        iconResFrom = "icon_res_dm1";
                        lblResFrom = string.Format("{0}\nx {1:N0}", Language.Get("Dark Matter"),  rewardBundle.resource3);
                        iconRes = Language.Get("Dark Matter");
                        quantFrom = rewardBundle.resource3;
                    }
                    else if (rewardBundle.money > 0)
                    {
                        iconResFrom = "icon_res_cash1";
                        lblResFrom = string.Format("{0}\nx {1:N0}", Language.Get("Money"), rewardBundle.money);
                        iconRes = Language.Get("Money");
                        quantFrom = rewardBundle.money;
                    }
                    // The quantity shown is cfgEntity.consumableMult, not an amount from the
                    // bundle; resTo keeps the localized name for desc and UpdateCapacity.
                    if (rewardBundle.consumableList.Count > 0)
                    {
                        var cfgThing = RepositoryDao<CfgThing>.Get(rewardBundle.consumableList[0]);
                        iconResTo = cfgThing.icon;
                        lblResTo = string.Format("{0}\nx {1:N0}", Language.Get(cfgThing.name), cfgEntity.consumableMult);
                        resTo = Language.Get(cfgThing.name);
                        quantTo = cfgEntity.consumableMult;
                    }
                    // Same as the consumable case, but for the first item, with cfgEntity.itemMult
                    // as its quantity and resTo2 as its name.
                    if (rewardBundle.itemList.Count > 0)
                    {
                        var cfgThing = RepositoryDao<CfgThing>.Get(rewardBundle.itemList[0]);
                        iconResTo2 = cfgThing.icon;
                        lblResTo2 = string.Format("{0}\nx {1:N0}", Language.Get(cfgThing.name), cfgEntity.itemMult);
                        resTo2 = Language.Get(cfgThing.name);
                        quantTo2 = cfgEntity.itemMult;
                    }
                }
                // With timeMult 10, a consumable X at mult 5, an item Y at mult 2 and 100 energy,
                // desc becomes the localized header with 10, then ": X x 5 & Y x 2", a line break,
                // and the localized requirements text followed by ": Energy x 100".
                desc = string.Format(Language.Get("Elements Synthesized /{0} min(s)"), cfgEntity.timeMult);
                desc += ": ";
                desc += string.Format("{0} x {1:N0} & {2} x {3:N0}", resTo, quantTo, resTo2, quantTo2);
                desc += "\n";
                desc += string.Format("{0}: {1} x {2:N0}", Language.Get("Synthesis Requirements"), iconRes, quantFrom);
            }
            if (usrCell != null)
            {
                // Keeps the occupancy flags and the occupier text in step when fleets arrive at or
                // leave this cell.
                Bind(usrCell, u => u.usrFleetPosIds, UpdateOccupied);
            }
            Bind(usrEntity, u => u.mineTimes, UpdateCapacity);
            // The explicit calls after the bindings fill capacity and occupancy for the first
            // display.
            UpdateCapacity();
            UpdateOccupied();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these stay empty unless the
        /// reward bundle lists a consumable or an item.
        /// </summary>
        string resTo = string.Empty;
        string resTo2 = string.Empty;

        UsrGameAccount acc;

        /// <summary>
        /// An occupied cell owned by another account sets canBeEnemy, and one owned by the player
        /// sets canViewProfile; when the cell is empty only canViewProfile is cleared, so
        /// canBeEnemy and occupier keep their last values.
        /// </summary>
        private void UpdateOccupied()
        {
            occupied = (usrCell.usrFleetPosIds.Count > 0);
            if (occupied)
            {
                // Refreshes usrFleetPos so that ViewProfile, Scout and Recall act on the fleet
                // currently occupying the cell.
                usrFleetPos = RepositoryDao<UsrFleetPos>.Get(usrCell.usrFleetPosIds[0]);
                if (usrFleetPos != null)
                {
                    occupier = string.Format("{0}: {1} ({2})", Language.Get("Occupier"), usrFleetPos.Name(), Language.Get(FleetService.GetFleetName(usrFleetPos.fleetType)));
                }
                canBeEnemy = (usrCell.usrGameAccountId != acc.repoId);
                canViewProfile = (usrCell.usrGameAccountId == acc.repoId);
            }
            else 
            {            
                canViewProfile = false;
            }
            // Set from ownership alone, whether or not a fleet is present.
            myOwnFleet = (usrCell.usrGameAccountId == acc.repoId);
        }

        CfgEntity cfgEntity;

        /// <summary>
        /// Each pair is mult × usrEntity.mineTimes over mult × cfgEntity.mineTimes; for example,
        /// consumableMult 5, usrEntity.mineTimes 3 and cfgEntity.mineTimes 10 give 15/50, and
        /// itemMult 2 gives 6/20. The current figure sits inside the bracket markup.
        /// </summary>
        private void UpdateCapacity()
        {
            capacity = string.Format("{0}: {1} [00ff00]{2}[-]/{3}, {4} [00ff00]{5}[-]/{6}",
                Language.Get("Elements Available"), resTo, cfgEntity.consumableMult * usrEntity.mineTimes, cfgEntity.consumableMult * cfgEntity.mineTimes,
                 resTo2, cfgEntity.itemMult * usrEntity.mineTimes, cfgEntity.itemMult * cfgEntity.mineTimes);
        }

        public void ViewProfile()
        {
            if (usrFleetPos != null)
            {
                // Picks the first UsrStage whose account and stage type match the occupying
                // fleet's account and fleet type; nothing opens if there is no fleet or no
                // matching stage.
                var stage = RepositoryDao<UsrStage>.GetAll().Values.FirstOrDefault(e => e.usrGameAccountId == usrFleetPos.usrGameAccountId && e.stageType == usrFleetPos.fleetType);
                if (stage != null)
                {
                    popupVm = PanelEnemyEncounteredSubmapVM.Create(string.Empty, stage.repoId, usrEntity.cfgEntityId, string.Empty);
                }
            }
        }

        /// <summary>
        /// Closes the profile popup before the base disposal so it is not left open.
        /// </summary>
        public override void Dispose()
        {
            if (popupVm != null)
            {
                popupVm.Close();
                popupVm = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// The checks run in order, and each failure shows a message and returns: no cargo2, no
        /// free cargo, too little reputation, not landed, mothership on the public port, target out
        /// of range. The two landing checks also close this panel. When no open SubmapVM exists,
        /// all of them are skipped and only fleet availability is tested.
        /// </summary>
        public void Trade()
        {
            var vm = VMManager.ResolveSingle<SubmapVM>(e => !e.closed);
            if (vm != null)
            {
                // For example, a capacity of 100 with 100 used leaves freeCargo 0 and stops the
                // trade; a capacity of 0 stops it earlier with the build message.
                int currentCargo = acc.Cargo2Cap();
                var freeCargo = currentCargo - acc.Cargo2Used();
                if (currentCargo == 0)
                {
                    MessageVM.CreateMessage("Notice", Language.Get("You need to build cargo2 first."), "OK", null);
                    return;
                }
                if (freeCargo <= 0)
                {
                    MessageVM.CreateMessage("Notice", Language.Get("You don't have free cargo left. Please sell elements to dark trader to free cargo capacity first."), "OK", null);
                    return;    
                }
                var reputation = GameAccountService.GetReputationLevel(usrEntity.planetId);
                // Level-1 entities skip the reputation check; a level-3 entity needs a reputation
                // level of at least 3 on its planet.
                if (usrEntity.level > 1 && reputation < usrEntity.level)
                {
                    var pointNeeded = GameAccountService.ReputationPointsNeeded(usrEntity.level);
                    var msg = string.Format(Language.Get("You need to have reputation level[00ff00]{0}[-], and you need [00ff00]{1}[-] more reputation points."), usrEntity.level, pointNeeded);
                    MessageVM.CreateMessage("Notice", msg, "OK", null);
                    return;
                }
                if (!SubMapService.IsLanded(acc.currentPlanetId))
                {
                    MessageVM.CreateMessage("Notice", "You have not landed on this planet yet.", "OK", null);
                    Close();
                    return;
                }
                if (vm.IsMothershipOnPublicPort())
                {
                    MessageVM.CreateMessage("Info", "You have not landed on this planet yet.", "OK", null);
                    Close();
                    return;
                }
                if (!vm.IsSelectedPointInRange())
                {
                    MessageVM.CreateMessage("Notice", "Your destination is out of range.", "OK", null);
                    return;
                }
            }
            // FleetType.None means no offense fleet is free; otherwise the deploy panel opens for
            // this entity and this panel closes.
            var type = GameAccountService.GetAvailableOffenseFleetType();
            if (type == FleetType.None)
            {
                MessageVM.CreateMessage("Info", "All your fleets are in operation now.", "OK", null);
            }
            else
            {
                PanelDeployFleetVM.Create(string.Empty, type, usrEntity.repoId);
                Close();
            }
        }

        public void Scout()
        {
            var vm = VMManager.ResolveSingle<SubmapVM>(e => !e.closed);
            if (vm != null)
            {
                // The cell's map position is converted to a grid point for the submap, and the id
                // of the fleet position found on the cell goes with it.
                vm.Spy(SubMapService.MapPointToGridPoint2(usrCell.position), usrFleetPos.repoId);
            }
        }

        public void Attack()
        {
            var vm = VMManager.ResolveSingle<SubmapVM>(e => !e.closed);
            if (vm != null)
            {
                vm.Attack(string.Empty, usrEntity.repoId);
            }
        }

        public void Recall()
        {
            // Stops mining for the occupying fleet; the result comes back asynchronously through
            // RecallCallback.
            SubMapService.StopMine(usrFleetPos.repoId, usrFleetPos.fleetType, RecallCallback);
        }

        private void RecallCallback(bool status)
        {
            // On failure the error dialog's Retry button calls Recall again; on success the panel
            // closes.
            if (!status)
                MessageVM.CreateMessage("Error", SubMapService.status, "Retry", Recall, true, "Cancel", null, false);
            else 
                Close();
        }

        public static PanelCityDetailVM Create(UsrEntity kUsrEntity)
        {
            var parameterBundle = new VMBundle();
            var parameters = new Parameters() { usrEntity = kUsrEntity };
            parameterBundle.Write(parameters);
            // The parameters go through the bundle, so the constructor receives the entity the
            // same way every time.
            return CreateViewModel<PanelCityDetailVM>(parameterBundle);
        }

        public void UpdateContent(Parameters parameters)
        {
            usrEntity = parameters.usrEntity;
        }
    }
}
