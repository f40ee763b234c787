/*
 * View model for a forge popup that shows one item, its recipe's required parts and cost, the
 * largest amount the account can forge, and the stages and planets that give the item as a reward.
 * A stack of item ids with matching icons records how the player drilled from an item into one of
 * its parts; the last shown entry is the one being displayed. Create passes the starting id
 * through a VMBundle, UpdateContent seeds the stack, and UpdateHierarchy rebuilds every displayed
 * value from the stack's current entry. Forge opens an amount selector, ConfirmForge asks
 * ItemService to forge, and Callback either shows the error or rebuilds the view from the new
 * holdings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Service;
using Model.Atlas;
using Model.Battle;
using Model.Game;
using Model.Item;


namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelForgeView))]
    public class PanelForgeVM : PopupVM
    {
        /// <summary>
        /// Placeholder text until UpdateHierarchy runs; money is only rewritten when the shown item
        /// has a recipe.
        /// </summary>
        private string _itemName = "itemName";
        private string _money = "money";
        private string _icon = System.String.Empty;
        /// <summary>
        /// Index of the shown item in cfgThingHierarchy and iconHierarchy, which are kept the same
        /// length.
        /// </summary>
        private int _currentHierarchy;
        private bool _canForge;
        private string _robMessage = System.String.Empty;
        /// <summary>
        /// Upper bound on how many can be forged, limited by every required part and by the
        /// account's money.
        /// </summary>
        private int _max;
        private bool _rob;

        private List<ThingIconVM.Parameters> _reqs = new List<ThingIconVM.Parameters>();
        private List<FleetLocationRowVM.Parameters> _fleetLocations = new List<FleetLocationRowVM.Parameters>();
        /// <summary>
        /// Item ids from the first item opened down to the deepest part the player clicked into.
        /// </summary>
        private List<string> _cfgThingHierarchy = new List<string>();
        private List<string> _iconHierarchy = new List<string>();
        /// <summary>
        /// Recipe of the shown item, or null when it has none; Forge and ConfirmForge act on it.
        /// </summary>
        private CfgRecipe cfgRecipe;
        /// <summary>
        /// Amount selector opened by Forge, kept so Close can close it with this panel.
        /// </summary>
        private BaseVM popup;

        public PanelForgeVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

            // UpdateHierarchy reads cfgThingHierarchy[currentHierarchy], so the stack must already
            // hold an id, which UpdateContent adds from the bundle.
            UpdateHierarchy();


        }

        public string itemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                this.SetProperty(ref _itemName, value, () => itemName);
            }
        }

        public string money
        {
            get
            {
                return _money;
            }
            set
            {
                this.SetProperty(ref _money, value, () => money);
            }
        }

        public string icon
        {
            get
            {
                return _icon;
            }
            set
            {
                this.SetProperty(ref _icon, value, () => icon);
            }
        }


        public string robMessage
        {
            get
            {
                return _robMessage;
            }
            set
            {
                this.SetProperty(ref _robMessage, value, () => robMessage);
            }
        }



        public List<ThingIconVM.Parameters> reqs
        {
            get
            {
                return _reqs;
            }
            set
            {
                this.SetProperty(ref _reqs, value, () => reqs);
            }
        }

        public List<FleetLocationRowVM.Parameters> fleetLocations
        {
            get
            {
                return _fleetLocations;
            }
            set
            {
                this.SetProperty(ref _fleetLocations, value, () => fleetLocations);
            }
        }

        public List<string> cfgThingHierarchy
        {
            get
            {
                return _cfgThingHierarchy;
            }
            set
            {
                this.SetProperty(ref _cfgThingHierarchy, value, () => cfgThingHierarchy);
            }
        }

        public List<string> iconHierarchy
        {
            get
            {
                return _iconHierarchy;
            }
            set
            {
                this.SetProperty(ref _iconHierarchy, value, () => iconHierarchy);
            }
        }



        public int currentHierarchy
        {
            get
            {
                return _currentHierarchy;
            }
            set
            {
                this.SetProperty(ref _currentHierarchy, value, () => currentHierarchy);
            }
        }
        public bool canForge
        {
            get
            {
                return _canForge;
            }
            set
            {
                this.SetProperty(ref _canForge, value, () => canForge);
            }
        }

        public int max
        {
            get
            {
                return _max;
            }
            set
            {
                this.SetProperty(ref _max, value, () => max);
            }
        }

        private bool _forge = true;

        public bool forge
        {
            get
            {
                return _forge;
            }
            set
            {
                this.SetProperty(ref _forge, value, () => forge);
            }
        }

        private bool _forgeDisabled = true;
        public bool forgeDisabled
        {
            get
            {
                return _forgeDisabled;
            }
            set
            {
                this.SetProperty(ref _forgeDisabled, value, () => forgeDisabled);
            }
        }


        public bool rob
        {
            get
            {
                return _rob;
            }
            set
            {
                this.SetProperty(ref _rob, value, () => rob);
            }
        }

        /// <summary>
        /// Recomputes requirements, cost, max and drop locations for the current entry; reqs and
        /// fleetLocations are cleared and refilled in place, so callers raise change notifications
        /// themselves.
        /// </summary>
        private void UpdateHierarchy()
        {
            reqs.Clear();

            Model.Item.CfgThing cfgThingTarget = Service.ItemService.GetCfgThingByCfgId(cfgThingHierarchy[currentHierarchy]);
            itemName = cfgThingTarget.name;
            icon = cfgThingTarget.icon;

            cfgRecipe = Service.ItemService.GetCfgRecipeById(cfgThingHierarchy[currentHierarchy]);
            Model.Game.UsrGameAccount usrGameAccount = Service.GameAccountService.GetUsrGameAccount();
            canForge = true;

            if (cfgRecipe != null)
            {
                forgeDisabled = false;
                // Starts unbounded so the first part's ratio sets the limit.
                max = int.MaxValue;
                money = cfgRecipe.money.ToString("N0");
                for (int i = 0; i < cfgRecipe.itemList.Count; i++)
                {
                    ItemCount kItemCount = cfgRecipe.itemList[i];
                    Model.Item.CfgThing cfgThingCurrent = Service.ItemService.GetCfgThingByCfgId(kItemCount.cfgThingId);
                    // Count of this part the account holds, 0 when it holds none.
                    int amountReq = usrGameAccount.consumableDict.GetValueOrDefault(kItemCount.cfgThingId, 0);
                    if (amountReq < kItemCount.count)
                    {
                        canForge = false;
                    }
                    reqs.Add(new ThingIconVM.Parameters()
                    {
                        cfgThing = cfgThingCurrent,
                        stackOverride = string.Empty,
                        icon = cfgThingCurrent.icon,
                        command = delegate ()
                        {
                            // Clicking a part's icon pushes that part onto the stack and shows it;
                            // cfgThingCurrent is declared inside the loop, so each delegate keeps
                            // its own part.
                            AddHierarchy(cfgThingCurrent.repoId);
                        },
                        reqCount = kItemCount.count
                    });
                    // Integer division floors: needing 3 of part A while holding 10 gives 3,
                    // needing 2 of part B while holding 5 gives 2, so max becomes 2.
                    max = Mathf.Min(max, amountReq / kItemCount.count);
                }

                //check money amount
                if (usrGameAccount.money < max * cfgRecipe.money)
                {
                    // Continuing the example with a cost of 100 and 150 money: 2 × 100 exceeds
                    // 150, so max drops to floor(150 / 100) = 1.
                    max = Mathf.FloorToInt(usrGameAccount.money / cfgRecipe.money);
                }

            }
            else
            {
                // Without a recipe the item cannot be forged; max and money keep their earlier
                // values.
                forgeDisabled = true;
            }

            fleetLocations.Clear();
            List<CfgStage> stagesWithReward = new List<CfgStage>();
            List<CfgPlanet> planets = new List<CfgPlanet>();
            // Fills both lists; the loop below pairs them by index, so planets[i] is taken as the
            // planet of stagesWithReward[i].
            Service.BattleService.GetCfgStageByReward(cfgThingTarget.repoId, ref stagesWithReward, ref planets);

            for (int i = 0; i < stagesWithReward.Count; i++)
            {
                fleetLocations.Add(new FleetLocationRowVM.Parameters()
                {
                    cfgPlanet = planets[i],
                    cfgStage = stagesWithReward[i],
                });
            }

            // Both the format text and the item name go through Language.Get for translation.
            robMessage = String.Format(Language.Get("You may find {0} in the following fleet(s)."), Language.Get(itemName));


        }


        /// <summary>
        /// Pushes a part onto the stack, makes it current, pushes its icon so both lists stay
        /// aligned, then rebuilds the view.
        /// </summary>
        private void AddHierarchy(string kCfgThingId)
        {
            cfgThingHierarchy.Add(kCfgThingId);
            currentHierarchy = cfgThingHierarchy.Count - 1;

            Model.Item.CfgThing cfgThingTarget = Service.ItemService.GetCfgThingByCfgId(cfgThingHierarchy[currentHierarchy]);
            iconHierarchy.Add(cfgThingTarget.icon);

            UpdateHierarchy();

            // The lists were changed in place, so their setters never ran and the notifications
            // are raised by hand.
            this.OnPropertyChanged(() => cfgThingHierarchy);
            this.OnPropertyChanged(() => reqs);

        }


        public void Forge()
        {
            if (cfgRecipe != null)
            {
                Model.Item.CfgThing cfgThingTarget = Service.ItemService.GetCfgThingByCfgId(cfgThingHierarchy[currentHierarchy]);
                // Offers an amount limited by max and hands the chosen count to ConfirmForge.
                popup = ViewModel.PanelSelectStackVM.Create("Select amount to forge", cfgThingTarget.name, cfgThingTarget.icon, max, 1, ConfirmForge);

            }

        }

        public void ConfirmForge(int count)
        {
            // The result arrives in Callback.
            Service.ItemService.Forge(cfgRecipe.repoId, count, Callback);
        }

        private void Callback(bool status)
        {
            if (!status)
            {
                // ItemService.status carries the reason shown to the player.
                ViewModel.MessageVM.CreateMessage("Error", Service.ItemService.status);
            }
            else
            {
                // The parts held changed, so the limit and the parts are read again.
                UpdateHierarchy();
                this.OnPropertyChanged(() => reqs);
            }
        }

        public static PanelForgeVM Create(string kCfgThingId)
        {
            // Any open forge panel is faded out first, so a new one replaces it.
            PanelForgeVM vm = VMManager.ResolveSingle<PanelForgeVM>(e => !e.closed);
            if (vm != null)
            {
                vm.FadeOutNClose();
            }
            VMBundle vmBundle = new VMBundle();
            Parameters parameters = new Parameters()
            {
                cfgThingId = kCfgThingId,
            };
            vmBundle.Write(parameters);

            return CreateViewModel<PanelForgeVM>(vmBundle) as PanelForgeVM;
        }

        /// <summary>
        /// Seeds the stack with the starting id; currentHierarchy is still 0 here, so the lookup
        /// reads the id just added only when the stack started empty, as it does from the
        /// constructor.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            cfgThingHierarchy.Add(parameters.cfgThingId);
            Model.Item.CfgThing cfgThingTarget = Service.ItemService.GetCfgThingByCfgId(cfgThingHierarchy[currentHierarchy]);
            iconHierarchy.Add(cfgThingTarget.icon);

        }

        /// <summary>
        /// Returns to an earlier entry by trimming both lists to index + 1 entries: with [A, B, C]
        /// and index 0 only A stays.
        /// </summary>
        public void ChangeHeirarchy(int index)
        {
            currentHierarchy = index;
            while (cfgThingHierarchy.Count > currentHierarchy + 1)
            {
                cfgThingHierarchy.RemoveAt(cfgThingHierarchy.Count - 1);
            }
            while (iconHierarchy.Count > currentHierarchy + 1)
            {
                iconHierarchy.RemoveAt(iconHierarchy.Count - 1);
            }

            UpdateHierarchy();
            this.OnPropertyChanged(() => cfgThingHierarchy);
            this.OnPropertyChanged(() => reqs);
        }

        /// <summary>
        /// Closes the amount selector as well, so it does not outlive the panel.
        /// </summary>
        public override void Close()
        {
            if (popup != null)
            {
                popup.Close();
            }
            base.Close();
        }

        public void TabRob()
        {
            // rob and forge act as two tab flags that are always set to opposite values here.
            rob = true;
            forge = false;
        }

        public void TabForge()
        {
            rob = false;
            forge = true;
        }



        /// <summary>
        /// Carried through the VMBundle from Create to the constructor.
        /// </summary>
        public class Parameters
        {
            public string cfgThingId;
        }

    }
}
