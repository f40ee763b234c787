/*
 * Lets the player choose how many units of one consumable to spend on a running timer, then hands
 * that count to a caller-supplied finish function. Create writes the parameters into a bundle, and
 * the constructor passes them to UpdateContent. UpdateContent derives the seconds one unit removes
 * and binds the owned count to the slider cap. Create then binds the external progress and time
 * text onto this popup. The popup closes itself after Use, or once the bound progress reaches 1.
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
    /// <summary>
    /// Picks how many units of one speed-up consumable to use at once. The slider runs from 1 to
    /// the owned count, capped at the units needed to finish the timer; Use hands the count to the
    /// same finish function the accelerate row uses.
    /// </summary>
    [ViewModel(typeof(PanelAccelerateStackView))]
    public class PanelAccelerateStackVM : PopupVM
    {
        public class Parameters
        {
            public CfgThing cfgConsumable;
            public bool useFreeAcceleration;
            public PanelProgressVM.UpdateProgressDelegate finishProgressFunc;
            public PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback;
        }

        private CfgThing cfgConsumable;
        private bool useFreeAcceleration;
        private PanelProgressVM.UpdateProgressDelegate finishProgressFunc;
        private PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback;
        private UsrGameAccount acc;
        /// <summary>
        /// Seconds taken off the timer by one unit: the sum of the three speed-up values at level
        /// 0, as the accelerate panel computes it.
        /// </summary>
        private double secondsPerUnit;

        private string _title = "Speed Up";
        private string _consumableTitle = string.Empty;
        private string _timeReduced = string.Empty;
        private string _iconText = string.Empty;
        private string _icon = string.Empty;
        /// <summary>
        /// Starts at the slider's minimum of 1, so the clamp in UpdateStackTotal has a valid value
        /// from the first call.
        /// </summary>
        private int _stack = 1;
        private int _stackTotal = 1;
        private float _progress;
        private string _progressTime = string.Empty;

        public PanelAccelerateStackVM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public string title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, () => title); }
        }

        public string consumableTitle
        {
            get { return _consumableTitle; }
            set { SetProperty(ref _consumableTitle, value, () => consumableTitle); }
        }

        public string timeReduced
        {
            get { return _timeReduced; }
            set { SetProperty(ref _timeReduced, value, () => timeReduced); }
        }

        public string iconText
        {
            get { return _iconText; }
            set { SetProperty(ref _iconText, value, () => iconText); }
        }

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, () => icon); }
        }

        /// <summary>
        /// Units chosen on the slider; the time reduced follows it.
        /// </summary>
        public int stack
        {
            get { return _stack; }
            set { SetProperty(ref _stack, value, () => stack); UpdateTimeReduced(); }
        }

        public int stackTotal
        {
            get { return _stackTotal; }
            set { SetProperty(ref _stackTotal, value, () => stackTotal); }
        }

        public float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, () => progress); }
        }

        public string progressTime
        {
            get { return _progressTime; }
            set { SetProperty(ref _progressTime, value, () => progressTime); }
        }

        public void Use()
        {
            // When either the function or the config is missing, nothing is spent, but the popup
            // still closes.
            if (finishProgressFunc != null && cfgConsumable != null)
            {
                // Passes the consumable's repository id and the chosen unit count.
                finishProgressFunc(cfgConsumable.repoId, stack, false);
            }
            Close();
        }

        public static PanelAccelerateStackVM Create<TChangeNotifier>(CfgThing cfgConsumable, bool useFreeAcceleration, PanelProgressVM.UpdateProgressDelegate finishProgressFunc, PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback, TChangeNotifier progressNotifier, Expression<Func<TChangeNotifier, float>> progressPropertyLambda, Expression<Func<TChangeNotifier, string>> timePropertyLambda) where TChangeNotifier : ChangeNotifier
        {
            var bundle = new VMBundle();
            bundle.Write(new Parameters
            {
                cfgConsumable = cfgConsumable,
                useFreeAcceleration = useFreeAcceleration,
                finishProgressFunc = finishProgressFunc,
                minuteToFinishCallback = minuteToFinishCallback,
            });

            // These bindings are added after construction because UpdateContent begins with
            // ClearBindings. Calling UpdateContent again later would drop them along with its own.
            var vm = CreateViewModel<PanelAccelerateStackVM>(bundle);
            if (vm != null && progressNotifier != null)
            {
                if (progressPropertyLambda != null)
                {
                    // Each bound change of progress also fires the self-binding on progress set up
                    // in UpdateContent. This is how a finished timer closes the popup.
                    vm.BindValue(progressNotifier, progressPropertyLambda, () => vm.progress);
                    // The units still needed shrink as the timer runs, so the cap follows it.
                    vm.Bind(progressNotifier, progressPropertyLambda, vm.UpdateStackTotal);
                }
                if (timePropertyLambda != null)
                {
                    vm.BindValue(progressNotifier, timePropertyLambda, () => vm.progressTime);
                }
            }
            return vm;
        }

        public void UpdateContent(Parameters parameters)
        {
            // Clearing first keeps a repeated UpdateContent from stacking a second pair of
            // bindings on the account and on progress.
            ClearBindings();
            cfgConsumable = parameters.cfgConsumable;
            useFreeAcceleration = parameters.useFreeAcceleration;
            finishProgressFunc = parameters.finishProgressFunc;
            minuteToFinishCallback = parameters.minuteToFinishCallback;

            // cfgConsumable must not be null from here on, since its fields and level 0 are read
            // directly.
            consumableTitle = Language.Get(cfgConsumable.name);
            icon = cfgConsumable.icon;
            iconText = cfgConsumable.iconText;

            CfgThingLevel level = cfgConsumable.Level(0);
            // A missing key counts as 0. For example, MapSpeedUp 300 with the other two absent
            // gives 300 seconds per unit. A sum of 0 leaves the cap at the owned count.
            secondsPerUnit = level.vals.GetValueOrDefault(VarType.MapSpeedUp, 0) + level.vals.GetValueOrDefault(VarType.TechSpeedUp, 0) + level.vals.GetValueOrDefault(VarType.SpeedUp, 0);

            acc = GameAccountService.GetUsrGameAccount();
            Bind(acc, g => g.consumableDict, UpdateStackTotal);
            // Once the timer is done there is nothing left to speed up.
            Bind(this, vm => vm.progress, CloseIfFinished);
            UpdateStackTotal();
        }

        /// <summary>
        /// Owned units, capped at the units that finish the timer (free VIP time counted when the
        /// row uses it), and never below 1 so the slider keeps a range.
        /// </summary>
        private void UpdateStackTotal()
        {
            int owned = acc.consumableDict.GetValueOrDefault(cfgConsumable.repoId, 0);
            int total = owned;
            if (minuteToFinishCallback != null && secondsPerUnit > 0)
            {
                // Example: 25 minutes left gives 1500 s. Subtracting 300 of free acceleration
                // leaves 1200. At 300 s per unit that is CeilToInt(4.0) = 4, so owning 10 gives a
                // total of 4. Rounding up lets the last unit cover a partial remainder.
                double secondsLeft = minuteToFinishCallback() * 60;
                if (useFreeAcceleration)
                {
                    secondsLeft -= GameAccountService.GetFreeAceleration();
                }
                total = Mathf.Min(owned, Mathf.CeilToInt((float)(secondsLeft / secondsPerUnit)));
            }
            // If the free time already covers the timer, total is 0 or less, and the floor of 1
            // keeps the slider usable.
            stackTotal = Mathf.Max(1, total);
            // Pulls the current pick down when the cap shrinks. For example, a stack of 6 under a
            // new cap of 4 becomes 4.
            stack = Mathf.Clamp(stack, 1, stackTotal);
            UpdateTimeReduced();
        }

        private void UpdateTimeReduced()
        {
            // The seconds are turned into minutes before formatting. For example, 4 units at 300 s
            // give 20.
            timeReduced = string.Format("{0} {1}", Language.Get("Time reduced:"), Helpers.FormatTime(stack * secondsPerUnit / 60));
        }

        private void CloseIfFinished()
        {
            // progress stays 0 until a notifier is bound, so an unbound popup never closes here.
            if (progress >= 1)
            {
                Close();
            }
        }
    }
}
