/*
 * Backs a progress panel. Create packs the settings and callbacks into a Parameters object inside
 * a VMBundle, and the constructor reads it back through UpdateContent. Create then ties progress
 * and time to two properties of an outside change notifier. The free and help buttons are
 * recomputed from the remaining minutes, the account's free acceleration and progress, and again
 * whenever progress changes. Free, Speedup and Help call back into delegates supplied at creation.
 */
using Model;
using System;
using Model.Game;
using UnityEngine;

namespace ViewModel
{
    [ViewModel(typeof(View.PanelProgressView))]
    public class PanelProgressVM : BaseVM
    {
        private string _id = "id";
		public string id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value, () => id);
            }
        }

        private string _verb = string.Empty;
		public string verb
        {
            get
            {
                return _verb;
            }
            set
            {
                SetProperty(ref _verb, value, () => verb);
            }
        }

        private string _name = string.Empty;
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

        private string _time = "time";
		public string time
        {
            get
            {
                return _time;
            }
            set
            {
				SetProperty(ref _time, value, () => time);
            }
        }

		private float _progress;
		public float progress
        {
            get
            {
				return _progress;
            }
            set
            {
				SetProperty(ref _progress, value, () => progress);
            }
        }

		private int _freeAceleration;
		public int freeAceleration
		{
			get { return _freeAceleration; }
			set
			{
				SetProperty(ref _freeAceleration, value, () => freeAceleration);
			}
		}
		
		private bool _showFreeButton;
		public bool showFreeButton
		{
			get { return _showFreeButton; }
			set
			{
				SetProperty(ref _showFreeButton, value, () => showFreeButton);
			}
		}

		private bool _highlightSpeedUp;
		public bool highlightSpeedUp
		{
			get { return _highlightSpeedUp; }
			set
			{
				SetProperty(ref _highlightSpeedUp, value, () => highlightSpeedUp);
			}
		}
		
		private bool _showHelpButton;
		public bool showHelpButton
		{
			get { return _showHelpButton; }
			set
			{
				SetProperty(ref _showHelpButton, value, () => showHelpButton);
			}
		}

		private bool _useFreeAcceleration;
		public bool useFreeAcceleration
		{
			get { return _useFreeAcceleration; }
			set { this.SetProperty(ref _useFreeAcceleration, value, () => useFreeAcceleration); }
		}

		private bool _useHelp;
		public bool useHelp
		{
			get { return _useHelp; }
			set { this.SetProperty(ref _useHelp, value, () => useHelp); }
		}
		
		/// <summary>
		/// Free calls this with an empty consumable id, a stack of 0 and byGem false.
		/// </summary>
		public delegate void UpdateProgressDelegate(string cfgConsumableId, int stack, bool byGem);
		private UpdateProgressDelegate updateProgressFunc;
		
		public delegate void RequestHelpCallback();
		private RequestHelpCallback requestHelpFunc;

		/// <summary>
		/// Returns the view model opened for acceleration; Speedup keeps it in accelerateVm so a
		/// repeat press or Close can shut it.
		/// </summary>
		public delegate BaseVM AccelerateCallback();
		private AccelerateCallback speedUpCallback;

		/// <summary>
		/// Only UpdateShowFreeButton queries this; it multiplies the result by 60 before comparing
		/// it with freeAceleration.
		/// </summary>
		public delegate double MinuteToFinishCallback();
		private MinuteToFinishCallback minuteToFinishCallback;

		private UsrGameAccount _gameAcc;
		public UsrGameAccount gameAcc
		{
			get { return _gameAcc; }
			set
			{
				SetProperty(ref _gameAcc, value, () => gameAcc);
			}
		}

		/// <summary>
		/// Create writes this carrier into a VMBundle and the constructor reads it back; a null
		/// delegate field turns the matching action into a no-op.
		/// </summary>
		public class Parameters
		{
			public string id;
			public string name;
			public string verb;
			public bool useFreeAcceleration;
			public bool highlightSpeedUp;
			public bool useHelp;
			public UpdateProgressDelegate updateProgressFunc;
			public RequestHelpCallback requestHelpFunc;
			public AccelerateCallback speedUpCallback;
			public MinuteToFinishCallback minuteToFinishCallback;
		}

		/// <summary>
		/// With no bundle, every property keeps its initial value and nothing is bound to the game
		/// account.
		/// </summary>
		public PanelProgressVM(VMBundle parameterBundle = null) :base(null)
        {
			if(parameterBundle != null)
			{
				var parameters = parameterBundle.Read<Parameters>();
				UpdateContent(parameters);
			}
        }

        public static PanelProgressVM Create<TChangeNotifier>(
            string id, 
            string name,
            string verb, 
            bool useFreeAcceleration,
            bool useHelp,
            bool highlightSpeedUp,
            UpdateProgressDelegate updateProgressFunc,
            RequestHelpCallback requestHelpFunc,
            AccelerateCallback speedUpCallback,
			MinuteToFinishCallback minuteToFinishCallback,
			TChangeNotifier progressNotifier,
            System.Linq.Expressions.Expression<Func<TChangeNotifier, float>> progressPropertyLambda,
            System.Linq.Expressions.Expression<Func<TChangeNotifier, string>> timePropertyLambda)
                where TChangeNotifier : ChangeNotifier
        {            
            VMBundle bundle = new VMBundle();
            Parameters parameters = new Parameters();
            parameters.id = id;
            parameters.name = name;
            parameters.verb = verb;
            parameters.useFreeAcceleration = useFreeAcceleration;
            parameters.useHelp = useHelp;
            parameters.updateProgressFunc = updateProgressFunc;
            parameters.requestHelpFunc = requestHelpFunc;
            parameters.speedUpCallback = speedUpCallback;
			parameters.minuteToFinishCallback = minuteToFinishCallback;
			parameters.highlightSpeedUp = highlightSpeedUp;
            bundle.Write(parameters);

            // After the view model is built from the bundle, progress and time follow the
            // notifier. Each progress change also reruns UpdateShowFreeButton, so the free button
            // goes away once progress reaches 1.
            var vm = CreateViewModel<PanelProgressVM>(bundle);
            vm.BindValue(progressNotifier, progressPropertyLambda, () => vm.progress);
            vm.BindValue(progressNotifier, timePropertyLambda, () => vm.time);
			vm.Bind(progressNotifier, progressPropertyLambda, vm.UpdateShowFreeButton);
			
            return vm;
        }

		/// <summary>
		/// UpdateContent runs this once, and it runs again on each vipTier change; it does not
		/// recompute the button flags itself.
		/// </summary>
		private void UpdateVipTier()
		{
			freeAceleration = Service.GameAccountService.GetFreeAceleration();
		}
		
        /// <summary>
        /// The account is fetched and freeAceleration loaded before UpdateShowFreeButton runs,
        /// because that method compares against freeAceleration.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            id = parameters.id;
            name = parameters.name;
            verb = parameters.verb;
            useFreeAcceleration = parameters.useFreeAcceleration;
            useHelp = parameters.useHelp;
			updateProgressFunc = parameters.updateProgressFunc;
            requestHelpFunc = parameters.requestHelpFunc;
            speedUpCallback = parameters.speedUpCallback;
			minuteToFinishCallback = parameters.minuteToFinishCallback;

			gameAcc = Service.GameAccountService.GetUsrGameAccount();
			highlightSpeedUp = parameters.highlightSpeedUp;
			Bind(gameAcc, g => g.vipTier, UpdateVipTier);
			UpdateVipTier();
			UpdateShowFreeButton();
		}

		/// <summary>
		/// At most one button is shown. The free button wins when free acceleration is enabled, a
		/// minute callback exists, progress is below 1 and freeAceleration exceeds the remaining
		/// minutes times 60. Example: 2.5 minutes left gives 150, so a freeAceleration of 300 shows
		/// the free button and hides help. At 120, the help button shows if useHelp is set,
		/// otherwise neither does.
		/// </summary>
		private void UpdateShowFreeButton()
		{
			if(useFreeAcceleration && minuteToFinishCallback != null
				&& freeAceleration > (minuteToFinishCallback() * 60d)
				&& progress < 1f)
			{
				showFreeButton = true;
				showHelpButton = false;
			}
			else if(useHelp)
			{
				showFreeButton = false;
				showHelpButton = true;
			}
			else
			{
				showFreeButton = false;
				showHelpButton = false;
			}
		}
		
		/// <summary>
		/// Without updateProgressFunc, only the highlight changes.
		/// </summary>
		public void Free()
		{
			highlightSpeedUp = false;
			if(updateProgressFunc != null)
			{
				updateProgressFunc(string.Empty, 0, false);
			}
		}

		private BaseVM accelerateVm;
		
		/// <summary>
		/// An accelerate view model from an earlier press is closed first if it is still open, so
		/// only the latest one stays; the highlight is cleared even when no callback exists.
		/// </summary>
		public void Speedup()
		{
			highlightSpeedUp = false;
			if(speedUpCallback != null)
			{
				if(accelerateVm != null && !accelerateVm.closed)
				{
					accelerateVm.Close();
				}
				accelerateVm = speedUpCallback();
			}
		}
		
		public void Help()
		{
			if(requestHelpFunc != null)
			{
				requestHelpFunc();
			}
		}
		
		/// <summary>
		/// Closes the accelerate view model opened by Speedup, if any, before closing this panel.
		/// </summary>
		public override void Close()
		{
			if(accelerateVm != null)
			{
				accelerateVm.Close();
			}
			base.Close();
		}
	}
}
