/*
 * Backs one row of a list of items that speed up a timed progress: the row shows a consumable
 * config, a modifier config or a user-owned modifier, and the view binds to its notifying
 * properties. The constructor reads a Parameters object from the bundle and passes it to
 * UpdateContent, which fills the display text. For config-based rows, UpdateContent also stores
 * the game account and binds its consumableDict to UpdateStack, so the owned count stays current.
 * Use and BuyNUse send the item's repoId to the progress delegate, or else to ItemService, and
 * Callback shows failures. Create binds progress and progressTime to another notifier, and Stack
 * hands them on to a child panel that Close also closes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Model;
using Model.Game;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
    [ViewModel(typeof(AccelerateRowView))]
    public class AccelerateRowVM : BaseVM
    {
        /// <summary>
        /// UpdateContent sets canUse and the button text only for ConsumeOrBuy, Inventory, Shop and
        /// ConsumeOnly; any other value leaves those properties as they were, and BuyNUse acts only
        /// for ConsumeOrBuy, Inventory and Shop.
        /// </summary>
        public enum State
        {
            ConsumeOrBuy,
            Inventory,
            Shop,
            ConsumeOnly,
            Equip,
            ShowOnly,
        }

        #region Parameters
        /// <summary>
        /// UpdateContent reads the item in this order: cfgModifier first, then usrModifier, and
        /// only if both are null, cfgConsumable, which must then be set. Create fills only the
        /// consumable fields and leaves both modifiers null.
        /// </summary>
        public class Parameters
        {
            public CfgThing cfgConsumable;
            public bool useFreeAcceleration;
            public PanelProgressVM.UpdateProgressDelegate finishProgressFunc;
            public PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback;
            public State state;
            public bool highlight;
            public double speedUp;
            public CfgModifier cfgModifier;
            public UsrModifier usrModifier;
        }
        #endregion Parameters

        private string _title;
        private string _icon;
        private string _iconText;
        private string _gemCount;
        private string _desc;
        private int _stack;
        private float _progress;
        private string _progressTime = "progressTime";
        private State _state;
        private bool _canUse;
        private bool _highlight;
        private double _speedUp;
        private CfgThing _cfgConsumable;
        private CfgModifier _cfgModifier;
        private UsrModifier _usrModifier;
        private bool _useFreeAcceleration;

        /// <summary>
        /// These defaults hold until UpdateContent picks a state that overwrites them; only a
        /// highlighted InstantArrive consumable in ConsumeOrBuy replaces the "Use" label.
        /// </summary>
        private string _buyNUseText = "Buy and Use";
        private string _useText = "Use";

        /// <summary>
        /// Called with (repoId, 1, flag); the flag is true only when BuyNUse runs in ConsumeOrBuy
        /// for a consumable, and every other call passes false.
        /// </summary>
        private PanelProgressVM.UpdateProgressDelegate finishProgressFunc;
        private PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback;

        /// <summary>
        /// Set by Stack and closed together with this row in Close.
        /// </summary>
        private PanelAccelerateStackVM stackVm;

        /// <summary>
        /// Without a bundle, every property keeps its field default until UpdateContent is called.
        /// </summary>
        public AccelerateRowVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title { get { return _title; } private set { SetProperty(ref _title, value, () => title); } }
        public string icon { get { return _icon; } private set { SetProperty(ref _icon, value, () => icon); } }
        public string iconText { get { return _iconText; } private set { SetProperty(ref _iconText, value, () => iconText); } }
        public string gemCount { get { return _gemCount; } private set { SetProperty(ref _gemCount, value, () => gemCount); } }
        public string desc { get { return _desc; } private set { SetProperty(ref _desc, value, () => desc); } }
        public int stack { get { return _stack; } private set { SetProperty(ref _stack, value, () => stack); } }
        public float progress { get { return _progress; } set { SetProperty(ref _progress, value, () => progress); } }
        public string progressTime { get { return _progressTime; } set { SetProperty(ref _progressTime, value, () => progressTime); } }
        public string buyNUseText { get { return _buyNUseText; } set { SetProperty(ref _buyNUseText, value, () => buyNUseText); } }
        public string useText { get { return _useText; } set { SetProperty(ref _useText, value, () => useText); } }
        public State state { get { return _state; } set { SetProperty(ref _state, value, () => state); } }
        public bool canUse { get { return _canUse; } set { SetProperty(ref _canUse, value, () => canUse); } }
        public bool highlight { get { return _highlight; } set { SetProperty(ref _highlight, value, () => highlight); } }
        public double speedUp { get { return _speedUp; } set { SetProperty(ref _speedUp, value, () => speedUp); } }
        public CfgThing cfgConsumable { get { return _cfgConsumable; } private set { SetProperty(ref _cfgConsumable, value, () => cfgConsumable); } }
        public CfgModifier cfgModifier { get { return _cfgModifier; } private set { SetProperty(ref _cfgModifier, value, () => cfgModifier); } }
        public UsrModifier usrModifier { get { return _usrModifier; } private set { SetProperty(ref _usrModifier, value, () => usrModifier); } }
        public bool useFreeAcceleration { get { return _useFreeAcceleration; } set { SetProperty(ref _useFreeAcceleration, value, () => useFreeAcceleration); } }

        /// <summary>
        /// Checks the item sources in a different order from UpdateContent: consumable, then config
        /// modifier, then user modifier. With no delegate nothing happens, and the quantity is
        /// always 1.
        /// </summary>
        public void Use()
        {
            if (finishProgressFunc != null)
            {
                if (cfgConsumable != null)
                {
                    finishProgressFunc(cfgConsumable.repoId, 1, false);
                }
                else if (cfgModifier != null)
                {
                    finishProgressFunc(cfgModifier.repoId, 1, false);
                }
                else if (usrModifier != null)
                {
                    finishProgressFunc(usrModifier.repoId, 1, false);
                }
            }
        }

        /// <summary>
        /// A user modifier or a config modifier goes straight to the delegate with false. For a
        /// consumable, the action depends on the state: ConsumeOrBuy consumes with buying allowed,
        /// and Inventory or Shop buys one after a gem check.
        /// </summary>
        public void BuyNUse()
        {
            if (usrModifier != null)
            {
                finishProgressFunc(usrModifier.repoId, 1, false);
            }
            else if (cfgModifier != null)
            {
                if (finishProgressFunc != null)
                {
                    finishProgressFunc(cfgModifier.repoId, 1, false);
                }
            }
            else
            {
                switch (state)
                {
                    case State.ConsumeOrBuy:
                    {
                        if (finishProgressFunc != null)
                        {
                            // Passing true lets the consumer buy the item when none is owned;
                            // without a delegate, ItemService.Consume gets the same flag.
                            finishProgressFunc(cfgConsumable.repoId, 1, true);
                        }
                        else
                        {
                            ItemService.Consume(cfgConsumable.repoId, 1, true, Callback);
                        }
                    }
                    break;
                    case State.Inventory:
                    case State.Shop:
                    {
                        UsrGameAccount acc = GameAccountService.GetUsrGameAccount();
                        // The price is the level-0 gem cost, and the check is a strict less-than.
                        // With 40 gems and a cost of 50, a message appears and no purchase is
                        // sent; with exactly 50 gems the purchase goes ahead.
                        bool notEnoughGem = acc.gemCount < cfgConsumable.Level(0).gemCount;

                        if (notEnoughGem)
                        {
                            MessageVM.CreateMessage("Info", "not enough gem", "OK", null);
                        }
                        else
                        {
                            ItemService.Buy(cfgConsumable.repoId, 1, Callback);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Only a failed request shows a message, using the text from ItemService.status; success
        /// shows nothing here.
        /// </summary>
        private void Callback(bool status)
        {
            if (!status)
            {
                MessageVM.CreateMessage("Error", ItemService.status, "OK", null);
            }
        }

        /// <summary>
        /// The child stack panel is closed before the base close, so it does not stay open after
        /// its row.
        /// </summary>
        public override void Close()
        {
            if (stackVm != null)
            {
                stackVm.Close();
            }
            base.Close();
        }

        /// <summary>
        /// The panel gets this row as the notifier, with lambdas on progress and progressTime, so
        /// it shows the same values this row receives through its own bindings.
        /// </summary>
        public void Stack()
        {
            stackVm = PanelAccelerateStackVM.Create(cfgConsumable, useFreeAcceleration, finishProgressFunc, minuteToFinishCallback, this, vm => vm.progress, vm => vm.progressTime);
        }

        /// <summary>
        /// Builds the bundle, creates the row, and then keeps vm.progress and vm.progressTime
        /// following the notifier's properties. If the notifier or a lambda is null, that binding
        /// is skipped and the property keeps its default.
        /// </summary>
        public static AccelerateRowVM Create<TChangeNotifier>(CfgThing cfgConsumable, bool useFreeAcceleration, State state, bool highlight, double speedUp, PanelProgressVM.UpdateProgressDelegate finishProgressFunc, PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback, TChangeNotifier progressNotifier, Expression<Func<TChangeNotifier, float>> progressPropertyLambda, Expression<Func<TChangeNotifier, string>> timePropertyLambda) where TChangeNotifier : ChangeNotifier
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters() { cfgConsumable = cfgConsumable, useFreeAcceleration = useFreeAcceleration, state = state, finishProgressFunc = finishProgressFunc, minuteToFinishCallback = minuteToFinishCallback, highlight = highlight, speedUp = speedUp };

            parameterBundle.Write(parameters);

            var vm = CreateViewModel<AccelerateRowVM>(parameterBundle);
            if (progressNotifier != null)
            {
                if (progressPropertyLambda != null)
                {
                    vm.BindValue(progressNotifier, progressPropertyLambda, () => vm.progress);
                }
                if (timePropertyLambda != null)
                {
                    vm.BindValue(progressNotifier, timePropertyLambda, () => vm.progressTime);
                }
            }
            return vm;
        }

        /// <summary>
        /// Reads the owned count for the item's repoId from the account, using 0 when the id is
        /// missing. It depends on acc, which UpdateContent assigns before it binds or calls this
        /// method.
        /// </summary>
        private void UpdateStack()
        {
            if (cfgConsumable != null)
            {
                stack = acc.consumableDict.GetValueOrDefault(cfgConsumable.repoId, 0);
            }
            else if (cfgModifier != null)
            {
                stack = acc.consumableDict.GetValueOrDefault(cfgModifier.repoId, 0);
            }
        }

        /// <summary>
        /// Assigned only in the config-modifier and consumable branches of UpdateContent; a
        /// user-modifier row never sets it.
        /// </summary>
        private UsrGameAccount acc;

        #region Update

        /// <summary>
        /// ClearBindings runs before the new Bind calls below, so calling this again on a row drops
        /// the earlier bindings before the consumableDict binding is added again.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            ClearBindings();

            cfgConsumable = parameters.cfgConsumable;
            cfgModifier = parameters.cfgModifier;
            usrModifier = parameters.usrModifier;
            finishProgressFunc = parameters.finishProgressFunc;
            minuteToFinishCallback = parameters.minuteToFinishCallback;
            useFreeAcceleration = parameters.useFreeAcceleration;
            highlight = parameters.highlight;
            state = parameters.state;
            speedUp = parameters.speedUp;
            // For a config modifier, canUse is always true. In Inventory the button becomes
            // "Salvage" and gemCount shows the salvage amount; in other states gemCount is not
            // changed.
            if (cfgModifier != null)
            {
                title = cfgModifier.name;
                desc = cfgModifier.Desc();
                icon = cfgModifier.icon;
                iconText = string.Empty;
                canUse = true;
                if (state == State.Inventory)
                {
                    buyNUseText = "Salvage";
                    gemCount = cfgModifier.salvageAmount.ToString();
                }

                acc = GameAccountService.GetUsrGameAccount();
                Bind(acc, (UsrGameAccount g) => g.consumableDict, UpdateStack);
                UpdateStack();
            }
            else if (usrModifier != null)
            {
                // The title comes from the config's desc, not its name. The stack is fixed at 1
                // and there is no account binding, so this row's count never changes.
                CfgModifier cfg = usrModifier.cfgModifier;
                title = cfg.desc;
                desc = usrModifier.Desc();
                icon = cfg.icon;
                iconText = string.Empty;
                canUse = true;
                if (state == State.Inventory)
                {
                    buyNUseText = "Salvage";
                    gemCount = cfg.salvageAmount.ToString();
                }

                // Writes the field and raises the change itself instead of going through the
                // setter.
                _stack = 1;
                OnPropertyChanged(() => stack);
            }
            else //cfgConsumable
            {
                title = cfgConsumable.name;
                desc = cfgConsumable.desc;
                icon = cfgConsumable.icon;
                iconText = cfgConsumable.iconText;
                // The displayed price is the level-0 gem cost, the same value BuyNUse checks
                // against.
                gemCount = cfgConsumable.Level(0).gemCount.ToString();

                acc = GameAccountService.GetUsrGameAccount();

                Bind(acc, (UsrGameAccount g) => g.consumableDict, UpdateStack);

                UpdateStack();

                switch (state)
                {
                    case State.ConsumeOrBuy:
                        canUse = true;
                        buyNUseText = "Buy and Use";

                        // "Free" replaces the use label only when the row is highlighted and the
                        // consumable is of type InstantArrive.
                        if (cfgConsumable != null && cfgConsumable.thingType == ThingType.InstantArrive)
                        {
                            if (highlight)
                            {
                                useText = "Free";
                            }
                        }

                        break;
                    case State.Inventory:
                        // In Inventory, only money, the three resources, energy refills, shields
                        // and reward bundles can be used directly; every other type can only be
                        // bought.
                        if (cfgConsumable != null && (cfgConsumable.thingType == ThingType.Money
                              || cfgConsumable.thingType == ThingType.Resource1
                              || cfgConsumable.thingType == ThingType.Resource2
                              || cfgConsumable.thingType == ThingType.Resource3
                              || cfgConsumable.thingType == ThingType.RefillEnergy
                              || cfgConsumable.thingType == ThingType.Shield
                              || cfgConsumable.thingType == ThingType.RewardBundle))
                        {
                            canUse = true;
                        }
                        else
                        {
                            canUse = false;
                        }
                        buyNUseText = "Buy";
                        break;
                    case State.Shop:
                        canUse = false;
                        buyNUseText = "Buy";
                        break;
                    case State.ConsumeOnly:
                        canUse = true;
                        break;
                }
                // Raises the stack change again after the state-dependent updates; UpdateStack
                // above has already set the value.
                OnPropertyChanged(() => stack);
            }
        }
        #endregion Update
    }
}
