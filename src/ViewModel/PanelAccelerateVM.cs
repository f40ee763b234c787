/*
 * Builds a speed-up popup for a running timer. Create stores the caller's callbacks and flags,
 * mirrors the caller's progress and time properties onto this panel, and recomputes the free
 * button and the gem cost whenever progress changes. UpdateContent tracks the VIP
 * free-acceleration allowance, closes the panel once progress reaches 1, and adds one
 * AccelerateRowVM for each consumable config of the requested speed type; each row is wired to the
 * same finish callback and follows this panel's progress. Close shuts every row before closing the
 * panel itself.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Humanizer;
using Model;
using Model.Item;
using Model.Game;
using Service;
using UnityEngine;

namespace ViewModel
{
	[ViewModel(typeof(View.PanelAccelerateView))]
	public class PanelAccelerateVM : MainTopPopupVM
	{
        public class Parameters
        {
            public PanelProgressVM.UpdateProgressDelegate finishProgressFunc;
            public PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback;
            public ThingType speedType;
            public string progressDesc;
            public double minuteToFinishProgress;
            public bool useFreeAcceleration;
            public bool highlightPayGem;
            public bool useFinishProgress;
        }

        private string _progressDesc = "progressDesc";
        private string _progressTime = "progressTime";
        private string _gemCount = "gemCount";
        private string _freeDesc = string.Empty;
        private float _progress;
        private List<AccelerateRowVM> _accelerateRows = new List<AccelerateRowVM>();
        /// <summary>
        /// Compared against the remaining minutes times 60, so it is treated as seconds.
        /// </summary>
        private int _freeAceleration;
        private bool _showFreeButton;
        private bool _highlightPayGem;
        private bool _useFinishProgress;
        private int _gem;
        private PanelProgressVM.UpdateProgressDelegate finishProgressFunc;
        private PanelProgressVM.MinuteToFinishCallback _minuteToFinishCallback;
        private ThingType speedType;
        private UsrGameAccount gameAcc;
        private bool useFreeAcceleration;
        private int _scrollToRow;

        public PanelAccelerateVM(VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        public string progressDesc
        {
            get { return _progressDesc; }
            set { SetProperty(ref _progressDesc, value, () => progressDesc); }
        }

        public string progressTime
        {
            get { return _progressTime; }
            set { SetProperty(ref _progressTime, value, () => progressTime); }
        }

        public string gemCount
        {
            get { return _gemCount; }
            set { SetProperty(ref _gemCount, value, () => gemCount); }
        }

        public string freeDesc
        {
            get { return _freeDesc; }
            set { SetProperty(ref _freeDesc, value, () => freeDesc); }
        }

        public float progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value, () => progress); }
        }

        public List<AccelerateRowVM> accelerateRows
        {
            get { return _accelerateRows; }
            set { SetProperty(ref _accelerateRows, value, () => accelerateRows); }
        }

        public int freeAceleration
        {
            get { return _freeAceleration; }
            set { SetProperty(ref _freeAceleration, value, () => freeAceleration); }
        }

        public bool showFreeButton
        {
            get { return _showFreeButton; }
            set { SetProperty(ref _showFreeButton, value, () => showFreeButton); }
        }

        public bool highlightPayGem
        {
            get { return _highlightPayGem; }
            set { SetProperty(ref _highlightPayGem, value, () => highlightPayGem); }
        }

        public bool useFinishProgress
        {
            get { return _useFinishProgress; }
            set { SetProperty(ref _useFinishProgress, value, () => useFinishProgress); }
        }

        public int gem
        {
            get { return _gem; }
            set { SetProperty(ref _gem, value, () => gem); }
        }

        public PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback
        {
            get { return _minuteToFinishCallback; }
            set { SetProperty(ref _minuteToFinishCallback, value, () => minuteToFinishCallback); }
        }

        public int scrollToRow
        {
            get { return _scrollToRow; }
            set { SetProperty(ref _scrollToRow, value, () => scrollToRow); }
        }

        public void FinishProgress()
        {
            // When highlightPayGem is set, the label reads Free and this call passes false,
            // exactly as Free() does; otherwise it passes true.
            if(finishProgressFunc != null)
                finishProgressFunc(string.Empty, 0, !highlightPayGem);
        }

        public void Free()
        {
            if (finishProgressFunc != null)
                finishProgressFunc(string.Empty, 0, false);
        }

        /// <summary>
        /// The generic notifier lets any ChangeNotifier supply the float progress and the string
        /// time through property expressions. The usrFreeAcceleration argument is stored as
        /// useFreeAcceleration.
        /// </summary>
        public static PanelAccelerateVM Create<TChangeNotifier>(
            string progressDesc,
            PanelProgressVM.UpdateProgressDelegate finishProgressFunc,
            PanelProgressVM.MinuteToFinishCallback minuteToFinishCallback,
            bool usrFreeAcceleration,
            bool useFinishProgress,
            bool highlightPayGem,
            ThingType speedType,
            TChangeNotifier progressNotifier,
            Expression<Func<TChangeNotifier, float>> progressPropertyLambda,
            Expression<Func<TChangeNotifier, string>> timePropertyLambda,
            double minuteToFinish
            )
            where TChangeNotifier : ChangeNotifier
        {
            VMBundle parameterBundle = new VMBundle();

            Parameters parameters = new Parameters()
            {
                finishProgressFunc = finishProgressFunc,
                minuteToFinishCallback = minuteToFinishCallback,
                useFreeAcceleration = usrFreeAcceleration,
                useFinishProgress = useFinishProgress,
                speedType = speedType,
                progressDesc = progressDesc,
                highlightPayGem = highlightPayGem,
                minuteToFinishProgress = minuteToFinish
            };

            parameterBundle.Write(parameters);

            // The constructor has already run UpdateContent by this point, so the rows exist
            // before the bindings below are added.
            var vm = CreateViewModel<PanelAccelerateVM>(parameterBundle);
            vm.BindValue(progressNotifier, progressPropertyLambda, () => vm.progress);
            vm.BindValue(progressNotifier, timePropertyLambda, () => vm.progressTime);
            // The remaining minutes change along with progress, so each progress change reruns
            // UpdateShowFreeButton.
            vm.Bind(progressNotifier, progressPropertyLambda, vm.UpdateShowFreeButton);

            // Runs once directly so the button and the gem cost are correct before the first
            // progress change arrives.
            vm.UpdateShowFreeButton();

            return vm;
        }

        private void CloseIfFinished()
        {
            // Progress is a fraction, so any value of 1 or more counts as finished; the binding in
            // UpdateContent makes the panel close itself as the mirrored progress completes.
            if (progress >= 1)
                Close();
        }

        public void UpdateContent(Parameters parameters)
        {
            finishProgressFunc = parameters.finishProgressFunc;
            minuteToFinishCallback = parameters.minuteToFinishCallback;
            useFreeAcceleration = parameters.useFreeAcceleration;
            useFinishProgress = parameters.useFinishProgress;
            speedType = parameters.speedType;
            progressDesc = parameters.progressDesc;
            highlightPayGem = parameters.highlightPayGem;

            gameAcc = GameAccountService.GetUsrGameAccount();
            // A VIP tier change refreshes freeAceleration through UpdateVipTier.
            Bind(gameAcc, g => g.vipTier, UpdateVipTier);

            Bind(this, vm => vm.progress, CloseIfFinished);

            // Reads the allowance once at the start so it is set before any binding fires.
            UpdateVipTier();
            List<CfgThing> cfgThings = ItemService.GetAllCfgConsumableByType(speedType);

            Dictionary<string, int> usrThing = ItemService.GetAllUsrConsumable();

            int numberOfOwnedItems = 0;

            for (int i = 0; i < cfgThings.Count; i++)
            {
                CfgThing cfgT = cfgThings[i];
                foreach (var kvp in usrThing)
                {
                    if (kvp.Key == cfgT.repoId)
                    {
                        numberOfOwnedItems = kvp.Value;
                        break;
                    }
                }

                // A row's speed-up amount is the sum of three values from level 0, with any
                // missing value counted as 0; for example, MapSpeedUp 300 and no others gives 300.
                CfgThingLevel level = cfgT.Level(0);

                double progressTime = level.vals.GetValueOrDefault(VarType.MapSpeedUp, 0) + level.vals.GetValueOrDefault(VarType.TechSpeedUp, 0) + level.vals.GetValueOrDefault(VarType.SpeedUp, 0);

                bool useFirstUnitSpeed = false;

                // Instant-arrival items use the first unit's speed only when the gem price is
                // shown as Free.
                if (highlightPayGem && cfgT.thingType == ThingType.InstantArrive)
                {
                    useFirstUnitSpeed = true;
                }

                // Each row gets this panel as its notifier, so it follows the same progress and
                // time as the panel.
                accelerateRows.Add(AccelerateRowVM.Create(
                    cfgT,
                    useFreeAcceleration,
                    AccelerateRowVM.State.ConsumeOrBuy,
                    useFirstUnitSpeed,
                    progressTime,
                    finishProgressFunc,
                    minuteToFinishCallback,
                    this,
                    vm => vm.progress,
                    vm => vm.progressTime
                ));
            }
        }

        void UpdateVipTier()
        {
            freeAceleration = GameAccountService.GetFreeAceleration();
        }

        void UpdateShowFreeButton()
        {
            // With no callback, the remaining time counts as 0 minutes.
            double minuteToFinish = minuteToFinishCallback != null ? minuteToFinishCallback() : 0;

            if (useFreeAcceleration && minuteToFinishCallback != null)
            {
                // With 300 free seconds, 4.5 minutes left is 270 seconds, so the button shows; 6
                // minutes left is 360 seconds, so it hides. The value changes only when free
                // acceleration is used and a callback exists; otherwise it keeps its last value.
                showFreeButton = freeAceleration >= minuteToFinish * 60f;
            }

            if (useFreeAcceleration)
            {
                // The free allowance is taken off before pricing: 300 seconds is 5 minutes, so 8
                // minutes left is priced as 3 minutes.
                gem = CfgThing.SpeedUpGemCost(minuteToFinish - (freeAceleration / 60f));
            }
            else {
                gem = CfgThing.SpeedUpGemCost(minuteToFinish);
            }

            if (highlightPayGem)
            {
                // The gem number is still worked out above, but the label shows the localised Free
                // text wrapped in colour markup instead of it.
                gemCount = string.Format("[00ff00]{0}[-]", Language.Get("Free")); 
            }
            else {
                // N0 adds thousands separators by the current culture, so 12345 shows as "12,345"
                // in English.
                gemCount = string.Format("{0:N0}", gem);
            }
        }

        public override void Close()
        {
            // The rows are closed only on the first close, while base.Close is still called every
            // time.
            if (!closed)
            {
                foreach (var accelerateRowVm in accelerateRows)
                {
                    accelerateRowVm.Close();
                }
            }

            base.Close();
        }
	}
}
