/*
 * Drives the inventory and shop popup. Each tab method picks a mode, a set of thing types and
 * whether buying is allowed, and any change to state or thingTypes rebuilds accelerateRows, the
 * row parameters the view shows. Rows come from the account's consumable counts, from the item
 * configs for each type or, in modifier mode, from the account's owned modifiers. Each row carries
 * a delegate built by ConsumFunc or Sell that runs the item service call and, on success,
 * refreshes whichever inventory panel is open. The constructor and Dispose turn the open main-top
 * panel's inventory flag on and off.
 */
using Model;
using Model.Item;
using Model.Game;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using View;

namespace ViewModel
{
    [ViewModel(typeof (PanelInventoryView))]
    public class PanelInventoryVM : MainTopPopupVM
    {
        /// <summary>
        /// One value per tab; UpdateContent maps each value to the tab method of the same name,
        /// which sets the matching thingTypes.
        /// </summary>
        public enum Mode
        {
            SpeedUp,
            Money,
            Res1,
            Res2,
            Res3,
            Misc,
            Element,
            Modifier
        }

        #region PARAMETERS

        /// <summary>
        /// Passed through a VMBundle by Create and read back in the constructor; it carries only
        /// the starting tab.
        /// </summary>
        public class Parameters
        {
            public Mode mode;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Kept only when the constructor gets no bundle; every tab method replaces it, and SpeedUp
        /// adds MapSpeedUp to these two.
        /// </summary>
        private ThingType[] _thingType = new[] {ThingType.SpeedUp, ThingType.TechSpeedUp};
        private AccelerateRowVM.State _state = AccelerateRowVM.State.Inventory;
        private Mode _mode = Mode.SpeedUp;
        private bool _buyEnabled = true;
        /// <summary>
        /// Starts as an empty array rather than null, and UpdateRows replaces it with a fresh array
        /// on each rebuild.
        /// </summary>
        private AccelerateRowVM.Parameters[] _accelerateRows = new AccelerateRowVM.Parameters[0];

        public ThingType[] thingTypes
        {
            get { return _thingType;}
            set { SetProperty(ref _thingType, value, () => thingTypes); }
        }

        public AccelerateRowVM.State state
        {
            get { return _state; }
            set { SetProperty(ref _state, value, () => state); }
        }

        public Mode mode
        {
            get { return _mode; }
            set { SetProperty(ref _mode, value, () => _mode); }
        }

        public bool buyEnabled
        {
            get { return _buyEnabled; }
            set { SetProperty(ref _buyEnabled, value, () => buyEnabled); }
        }

        public AccelerateRowVM.Parameters[] accelerateRows
        {
            get { return _accelerateRows; }
            set { SetProperty(ref _accelerateRows, value, () => accelerateRows); }
        }

        #endregion

        /// <summary>
        /// Account read once in the constructor; UpdateRows reads owned counts from it, and
        /// ConsumFunc captures it for the gem check.
        /// </summary>
        private UsrGameAccount acc;

        #region CONSTRUCTOR

        public PanelInventoryVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                // Runs before acc is set and before the bindings exist, so the property changes
                // made by the tab method here do not rebuild rows yet.
                UpdateContent(parameterBundle.Read<Parameters>());
            }

            acc = Service.GameAccountService.GetUsrGameAccount();

            // From here on, every change to state or thingTypes rebuilds the rows; mode is not
            // bound, which is why the tab methods assign thingTypes after mode.
            Bind(this, (PanelInventoryVM vm) => vm.state, UpdateRows);
            Bind(this, (PanelInventoryVM vm) => vm.thingTypes, UpdateRows);
            // Builds the first rows explicitly, because the assignments made by UpdateContent
            // happened before the bindings were registered.
            UpdateRows();

            // Only a main-top panel that is not closed is told; Dispose clears the same flag.
            var mainTop = VMManager.ResolveSingle<PanelMainTopVM>((PanelMainTopVM e) => !e.closed);

            if (mainTop != null)
            {
                mainTop.InventoryActive(true);
            }
        }

        /// <summary>
        /// Returns the action for a consumable row. The delegate's consumableId is used only for
        /// the gem price check, while the item actually consumed is the captured cfgThingId.
        /// Because the method is static, it works on the acc passed in and finds the panel to
        /// refresh through VMManager rather than through this.
        /// </summary>
        private static  PanelProgressVM.UpdateProgressDelegate ConsumFunc(string cfgThingId, UsrGameAccount acc)
        {
            return delegate(string consumableId, int stack, bool byGem)
            {
                // With byGem, the account's gem count is compared with the configured level's
                // gemCount. For example, 5 gems against a price of 10 shows a message and returns
                // without calling Consume.
                if (byGem)
                {
                    bool notEnough = acc.gemCount < Service.ItemService.GetCfgThingByCfgId(consumableId).Level().gemCount;

                    if (notEnough)
                    {
                        MessageVM.CreateMessage("Info", "not enough gem", "OK", null, false);
                        return;
                    }
                }
                Service.ItemService.Consume(cfgThingId, stack, byGem, (bool status) =>
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.ItemService.status, "OK", null, false);
                    }
                    else
                    {
                        var cfgThing = Service.ItemService.GetCfgThingByCfgId(cfgThingId);
                        // After a reward bundle item is consumed, any pending reward bundle is
                        // handed to the rewards panel through CreateIfNone.
                        if (cfgThing.thingType == ThingType.RewardBundle)
                        {
                            var bundle = Service.ItemService.GetUsrRewardBundleWithoutUsrStage();
                            if (bundle != null)
                            {
                                PanelRewardsVM.CreateIfNone(bundle);
                            }
                        }
                        // Resolves the panel at callback time because the one that built this
                        // delegate may already be closed; the null check covers that case.
                        var vm = VMManager.ResolveSingle<PanelInventoryVM>();
                        if (vm != null)
                        {
                            vm.UpdateRows();
                        }
                    }
                });
            };
        }

        /// <summary>
        /// Rebuilds all rows from scratch and replaces accelerateRows. A non-empty thingTypes lists
        /// configs for each type. An empty one yields owned-modifier rows in Modifier mode and no
        /// rows in any other mode.
        /// </summary>
        private void UpdateRows()
        {
            List<AccelerateRowVM.Parameters> pars = new List<AccelerateRowVM.Parameters>();

            if (thingTypes.Length > 0)
            {
                foreach (ThingType thingType in thingTypes)
                {
                    if (thingType == ThingType.Modifier)
                    {
                        // Keeps only modifier configs whose repoId has an entry in the account's
                        // consumable dictionary; these rows get no action delegate.
                        IEnumerable<KeyValuePair<string, CfgModifier>> enumerable = RepositoryDao<CfgModifier>.GetAll().Where(e => acc.consumableDict.ContainsKey(e.Value.repoId));
                        foreach (KeyValuePair<string, CfgModifier> pair in enumerable)
                        {
                            CfgModifier cfgModifier = pair.Value;
                            int count = acc.consumableDict[cfgModifier.repoId];

                            pars.Add(new AccelerateRowVM.Parameters()
                            {
                                cfgConsumable = null,
                                finishProgressFunc = null,
                                minuteToFinishCallback = null,
                                useFreeAcceleration = false,
                                state = state,
                                cfgModifier = pair.Value
                            });
                        }
                    }
                    else
                    {
                        List<CfgThing> cfgThings = Service.ItemService.GetAllCfgConsumableByType(thingType);

                        foreach (CfgThing cfgThing in cfgThings)
                        {
                            // In the shop, a shield item whose Shield value equals either of these
                            // two numbers is skipped before any other check.
                            if (state == AccelerateRowVM.State.Shop)
                            {
                                if (cfgThing.thingType == ThingType.Shield)
                                {
                                    int val = (int) cfgThing.Level().vals.GetValueOrDefault(VarType.Shield, 0);
                                    if (val == 28800 || val == 14400)
                                        continue;
                                }
                            }

                            // An item with no entry in the dictionary counts as zero owned.
                            int acquired = acc.consumableDict.GetValueOrDefault(cfgThing.repoId, 0);
  
                            // With a state other than Inventory or Shop, neither branch runs and
                            // the config adds no row.
                            if (state == AccelerateRowVM.State.Inventory)
                            {
                                // In the inventory, Ruby rows are always listed as ShowOnly
                                // regardless of the owned count; any other item needs at least one
                                // owned.
                                if (cfgThing.thingType == ThingType.Ruby)
                                {
                                    var consumFunc = ConsumFunc(cfgThing.repoId, acc);
                                    pars.Add(new AccelerateRowVM.Parameters()
                                    {
                                        cfgConsumable = cfgThing,
                                        finishProgressFunc = consumFunc,
                                        minuteToFinishCallback = null,
                                        useFreeAcceleration = false,
                                        state = AccelerateRowVM.State.ShowOnly,
                                        cfgModifier = null
                                    });
                                }
                                else if (acquired > 0)
                                {
                                    var consumFunc = ConsumFunc(cfgThing.repoId, acc);
                                    pars.Add(new AccelerateRowVM.Parameters()
                                    {
                                        cfgConsumable = cfgThing,
                                        finishProgressFunc = consumFunc,
                                        minuteToFinishCallback = null,
                                        useFreeAcceleration = false,
                                        state = state,
                                        cfgModifier = null
                                    });
                                }
                            }
                            else if (state == AccelerateRowVM.State.Shop)
                            {
                                // Shop rows default to visible with the Shop state. The switch
                                // hides reward bundles and low-value resource or money packs, and
                                // turns Ruby rows into ShowOnly.
                                bool visible = true;
                                AccelerateRowVM.State rowState = state;
                                ThingType type = cfgThing.thingType;
                                switch (type)
                                {
                                    case ThingType.RewardBundle:
                                        visible = false;
                                        break;
                                    // A pack is hidden when its value for the matching VarType is
                                    // below 15000 or missing, which reads as 0. For example, a
                                    // Resource1 pack giving 10000 is hidden and one giving 15000
                                    // is shown.
                                    case ThingType.Resource1:
                                        if (cfgThing.Level().vals.GetValueOrDefault(VarType.Resource1, 0) < 15000)
                                        {
                                            visible = false;
                                        }
                                        break;
                                    case ThingType.Resource2:
                                        if (cfgThing.Level().vals.GetValueOrDefault(VarType.Resource2, 0) < 15000)
                                        {
                                            visible = false;
                                        }
                                        break;
                                    case ThingType.Resource3:
                                        if (cfgThing.Level().vals.GetValueOrDefault(VarType.Resource3, 0) < 15000)
                                        {
                                            visible = false;
                                        }
                                        break;
                                    case ThingType.Money:
                                        if (cfgThing.Level().vals.GetValueOrDefault(VarType.Money, 0) < 15000)
                                        {
                                            visible = false;
                                        }
                                        break;
                                    case ThingType.Ruby:
                                        rowState = AccelerateRowVM.State.ShowOnly;
                                        break;
                                }
                                if (visible)
                                {
                                    var consumFunc = ConsumFunc(cfgThing.repoId, acc);
                                    pars.Add(new AccelerateRowVM.Parameters()
                                    {
                                        cfgConsumable = cfgThing,
                                        finishProgressFunc = consumFunc,
                                        minuteToFinishCallback = null,
                                        useFreeAcceleration = false,
                                        state = rowState,
                                        cfgModifier = null
                                    });
                                }

                            }

                        }
                    }


                }
            }
            else if (mode==Mode.Modifier)
            {
                // Modifier mode lists every modifier the account owns, each with a Sell action
                // instead of a consume action.
                foreach (var pair in acc.modifierDict)
                {
                    var consumFunc = Sell(pair.Key);
                    pars.Add(new AccelerateRowVM.Parameters()
                    {
                        cfgConsumable = null,
                        finishProgressFunc = consumFunc,
                        minuteToFinishCallback = null,
                        useFreeAcceleration = false,
                        state = state,
                        usrModifier = pair.Value
                    });
                }
            }

            accelerateRows = pars.ToArray();
        }

        /// <summary>
        /// Returns a row action that ignores all three delegate arguments and sells the captured
        /// user modifier. On success it shows any pending reward bundle and refreshes the open
        /// inventory panel, as ConsumFunc does.
        /// </summary>
        private static PanelProgressVM.UpdateProgressDelegate Sell(string usrModifierId)
        {
            return delegate(string consumableId, int stack, bool byGem)
            {
                Service.ItemService.SellUsrModifier(usrModifierId, (bool status) =>
                {
                    if (!status)
                    {
                        MessageVM.CreateMessage("Error", Service.ItemService.status, "OK", null, false);
                    }
                    else
                    {
                        var bundle = Service.ItemService.GetUsrRewardBundleWithoutUsrStage();
                        if (bundle!=null)
                        {
                            PanelRewardsVM.CreateIfNone(bundle);
                        }
                        var vm = VMManager.ResolveSingle<PanelInventoryVM>();
                        if (vm != null)
                        {
                            vm.UpdateRows();
                        }
                            
                    }
                });
            };

        }

        /// <summary>
        /// Like each tab method, sets mode before thingTypes so that the rebuild triggered by the
        /// new array sees the new mode.
        /// </summary>
        public void SpeedUp()
        {
            mode = Mode.SpeedUp;
            thingTypes = new[] {ThingType.SpeedUp, ThingType.TechSpeedUp,ThingType.MapSpeedUp};
            buyEnabled = true;
        }

        public void Misc()
        {
            mode = Mode.Misc;
            thingTypes = new[] {ThingType.Ruby, ThingType.RefillEnergy, ThingType.ChangeName, ThingType.RewardBundle, ThingType.Shield, ThingType.FinishDemolition, ThingType.ClearModifier};
            buyEnabled = true;
        }

        public void Money()
        {
            mode = Mode.Money;
            thingTypes = new[] { ThingType.Money };
            buyEnabled = true;
        }

        public void Res1()
        {
            mode = Mode.Res1;
            thingTypes = new[] { ThingType.Resource1 };
            buyEnabled = true;
        }
        public void Res2()
        {
            mode = Mode.Res2;
            thingTypes = new[] { ThingType.Resource2 };
            buyEnabled = true;
        }
        public void Res3()
        {
            mode = Mode.Res3;
            thingTypes = new[] { ThingType.Resource3 };
            buyEnabled = true;
        }

        /// <summary>
        /// Forces the Inventory state and turns buying off. Ruby is listed with the elements, so it
        /// appears as a ShowOnly row.
        /// </summary>
        public void Element()
        {
            state = AccelerateRowVM.State.Inventory;
            mode = Mode.Element;
            thingTypes = new[] { ThingType.Ruby, ThingType.Element };
            buyEnabled = false;
        }

        public void Modifier()
        {
            state = AccelerateRowVM.State.Inventory;
            mode = Mode.Modifier;
            // The empty array sends UpdateRows to the owned-modifier branch, which applies because
            // mode was set to Modifier just above.
            thingTypes = new ThingType[] {};
            buyEnabled = false;
        }
        /// <summary>
        /// Switching tabs changes only state; the binding rebuilds the rows for the current
        /// thingTypes.
        /// </summary>
        public void Tab1Inventory()
        {
            state = AccelerateRowVM.State.Inventory;
        }

        public void Tab2Buy()
        {
            state = AccelerateRowVM.State.Shop;
        }
        #endregion

        #region STATIC CREATION METHODS

        /// <summary>
        /// Opens the panel on the SpeedUp tab by writing that mode into the bundle the constructor
        /// reads.
        /// </summary>
        public static PanelInventoryVM Create()
        {
            VMBundle bundle = new VMBundle();
            Parameters par = new Parameters()
            {
                mode = Mode.SpeedUp
            };
            bundle.Write(par);
            return CreateViewModel<PanelInventoryVM>(bundle);
        }

        #endregion

        /// <summary>
        /// Every Mode value has a case. Each tab method sets mode again along with its thingTypes
        /// and buyEnabled, and Element and Modifier also set the state.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            mode = parameters.mode;
            switch (mode)
            {
                case (Mode.SpeedUp):
                    SpeedUp();
                    break;
                case (Mode.Money):
                    Money();
                    break;
                case (Mode.Res1):
                    Res1();
                    break;
                case (Mode.Res2):
                    Res2();
                    break;
                case (Mode.Res3):
                    Res3();
                    break;
                case (Mode.Misc):
                    Misc();
                    break;
                case (Mode.Modifier):
                    Modifier();
                    break;
                case (Mode.Element):
                    Element();
                    break;
            }
        }

        /// <summary>
        /// Clears the inventory flag that the constructor set on the open main-top panel, then runs
        /// the base disposal.
        /// </summary>
        public override void Dispose()
        {
            var mainTop = VMManager.ResolveSingle<PanelMainTopVM>((PanelMainTopVM e) => !e.closed);

            if (mainTop != null)
            {
                mainTop.InventoryActive(false);
            }

            base.Dispose();
        }
    }
}
