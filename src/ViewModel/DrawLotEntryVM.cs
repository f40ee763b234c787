/*
 * Drives one draw-lot chest card by copying texts, sprites and colours from a CfgDrawLot, showing
 * the gem price or a free-draw countdown, and starting a draw when Draw is called. UpdateContent
 * must run before Draw, because it sets cfgDrawLot and acc, which every later method reads. When
 * the lot offers a free draw, a binding on the account's timeLeftForFreeDrawLot re-runs
 * UpdateFreeTimeLeft, which switches the price, countdown and enabled flag. A draw marks
 * chestOpened, plays a sound and calls ItemService.DrawLot through AppVM.CallCoroutine.
 * DrawLotCallback then shows rewards or an error and closes the chest.
 */
using UnityEngine;
using System;
using Model;
using Model.Game;
using Service;
using View;

namespace ViewModel
{
	/// <summary>
	/// DrawLotEntry data structure is described in this class. 
	/// </summary>
	[ViewModel(typeof(DrawLotEntryView))]
    public class DrawLotEntryVM : BaseVM
    {

		/// <summary>
		/// Set by UpdateContent and null until then; every draw and countdown method reads it.
		/// </summary>
		CfgDrawLot cfgDrawLot;
		/// <summary>
		/// The account fetched in UpdateContent; the gem balance and free-draw state are read from
		/// it at draw time.
		/// </summary>
		UsrGameAccount acc;

		string _lblCountdown = "_";
		string _gem = string.Empty;
		bool _chestOpened;
		bool _canBeFree;
		bool _free;
		/// <summary>
		/// Starts true and only UpdateFreeTimeLeft changes it, so lots without a free draw stay
		/// enabled.
		/// </summary>
		bool _enabled = true;

		string _title = string.Empty;
		string _desc = string.Empty;
		string _lblTitleMark = string.Empty;
		string _lblButton = string.Empty;
		string _sptButton = string.Empty;
		string _sptButtonMark = string.Empty;
		string _colorChestBg = string.Empty;
		string _colorCheckers = string.Empty;
		string _colorGradient = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="DrawLotEntryVM"/> class.
		/// </summary>
		/// <param name="parameterBundle">Belongs to parent.</param>
        public DrawLotEntryVM(VMBundle parameterBundle=null) : base(null){
	
			if (parameterBundle != null) {
			}
	
        }

		public string lblCountdown {
			get {
				return _lblCountdown;
			}
			set {
				SetProperty(ref _lblCountdown, value, ()=>lblCountdown);
			}
		}
		
		public string gem {
			get {
				return _gem;
			}
			set {
				SetProperty(ref _gem, value, ()=>gem);
			}
		}

		public bool chestOpened {
			get {
				return _chestOpened;
			}
			set {
				SetProperty(ref _chestOpened, value, ()=>chestOpened);
			}
		}
		
		public bool canBeFree {
			get {
				return _canBeFree;
			}
			set {
				SetProperty(ref _canBeFree, value, ()=>canBeFree);
			}
		}
		
		public bool free {
			get {
				return _free;
			}
			set {
				SetProperty(ref _free, value, ()=>free);
			}
		}

		public bool enabled {
			get {
				return _enabled;
			}
			set {
				SetProperty(ref _enabled, value, ()=>enabled);
			}
		}

		public string title {
			get {
				return _title;
			}
			set {
				SetProperty(ref _title, value, ()=>title);
			}
		}
		
		public string desc {
			get {
				return _desc;
			}
			set {
				SetProperty(ref _desc, value, ()=>desc);
			}
		}
		
		public string lblTitleMark {
			get {
				return _lblTitleMark;
			}
			set {
				SetProperty(ref _lblTitleMark, value, ()=>lblTitleMark);
			}
		}
		
		public string lblButton {
			get {
				return _lblButton;
			}
			set {
				SetProperty(ref _lblButton, value, ()=>lblButton);
			}
		}
		
		public string sptButton {
			get {
				return _sptButton;
			}
			set {
				SetProperty(ref _sptButton, value, ()=>sptButton);
			}
		}
		
		public string sptButtonMark {
			get {
				return _sptButtonMark;
			}
			set {
				SetProperty(ref _sptButtonMark, value, ()=>sptButtonMark);
			}
		}
		
		public string colorChestBg {
			get {
				return _colorChestBg;
			}
			set {
				SetProperty(ref _colorChestBg, value, ()=>colorChestBg);
			}
		}
		
		public string colorCheckers {
			get {
				return _colorCheckers;
			}
			set {
				SetProperty(ref _colorCheckers, value, ()=>colorCheckers);
			}
		}
		
		public string colorGradient {
			get {
				return _colorGradient;
			}
			set {
				SetProperty(ref _colorGradient, value, ()=>colorGradient);
			}
		}

		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>The create.</returns>
        public static DrawLotEntryVM Create() {
			
			var parameterBundle = new VMBundle();
			var parameters = new Parameters();
			parameterBundle.Write(parameters);

			return CreateViewModel<DrawLotEntryVM>(parameterBundle);
        }

		/// <summary>
		/// Updates the content.
		/// </summary>
		/// <param name="parameters">Parameters.</param>
        public void UpdateContent(Parameters parameters) {

			// Runs before the new Bind, so each update starts from a fresh set of bindings.
			ClearBindings();

			cfgDrawLot = parameters.cfgDrawLot;
			acc = GameAccountService.GetUsrGameAccount();
			// N0 adds group separators with no decimals, so 1500 becomes "1,500" under an English
			// culture.
			gem = string.Format("{0:N0}", cfgDrawLot.gemCount);
			chestOpened = false;
			// Only a positive durationToFree turns on the free-draw path; 0 or less keeps the card
			// on its gem price.
			canBeFree = cfgDrawLot.durationToFree > 0;

			if (canBeFree) {
				
				// The binding re-runs UpdateFreeTimeLeft on each countdown change, and the direct
				// call after it sets the first state.
				Bind(acc, g=>g.timeLeftForFreeDrawLot, UpdateFreeTimeLeft);
				UpdateFreeTimeLeft();

			} // if can be free

			// Localization keys are built from dataId, so dataId 3 gives "drawlot_title_3".
			title = Language.Get("drawlot_title_" + cfgDrawLot.dataId);
			// The description placeholders receive the draw count, the guaranteed total of item
			// plus legendary minimum, and the legendary minimum. For example, minima of 2 and 1
			// fill the last two slots with 3 and 1.
			desc = string.Format(Language.Get("drawlot_desc_" + cfgDrawLot.dataId), cfgDrawLot.count, cfgDrawLot.itemMinCount + cfgDrawLot.legendaryMinCount, cfgDrawLot.legendaryMinCount);
			// Empty keys stay empty instead of being passed to Language.Get.
			lblTitleMark = (cfgDrawLot.lblTitleMark.Equals(string.Empty) ? string.Empty : Language.Get(cfgDrawLot.lblTitleMark));
			lblButton = (cfgDrawLot.lblButton.Equals(string.Empty) ? string.Empty : Language.Get(cfgDrawLot.lblButton));
			sptButton = cfgDrawLot.sptButton;
			sptButtonMark = cfgDrawLot.sptButtonMark;
			colorChestBg = cfgDrawLot.colorChestBg;
			colorCheckers = cfgDrawLot.colorCheckers;
			colorGradient = cfgDrawLot.colorGradient;
	
        }

		void UpdateFreeTimeLeft()  {

			// When the account reports no free draw available, gem shows the localized "Free" text
			// and the countdown shows timeLeftForFreeDrawLot in white markup. Otherwise the price
			// reads "0" and the countdown label reads "Free".
			if (!acc.IsFreeDrawLotAvailable()) {

				gem = Language.Get("Free");
				lblCountdown = string.Format("{0}{1}[-]", "[ffffff]", acc.timeLeftForFreeDrawLot);
				free = false;

			} else {

				gem = "0";
				lblCountdown = Language.Get("Free");
				free = true;

			} // if-else

			// This equals !canBeFree || free, so lots without a free draw stay enabled and
			// free-draw lots are enabled only while free is true.
			enabled = !canBeFree || (canBeFree && free);

		}
		
		/// <summary>
		/// Public entry for the view, which performs a single draw.
		/// </summary>
		public void Draw() {
			DrawOnce();
		}
		
		void DrawOnce() {

			// The free branch applies when the account holds a free draw and the lot allows one,
			// and it passes false as the third DrawLot argument. Otherwise the gem balance must
			// cover one price and true is passed.
			if (acc.freeDrawLot && canBeFree) {

				// chestOpened is set before the service call and reset in DrawLotCallback whatever
				// the result.
				chestOpened = true;
				AppVM.PlaySfx("sfx chest unlock");
				AppVM.CallCoroutine(() => {
					// Here call service to draw lot			
					ItemService.DrawLot (cfgDrawLot.repoId, 1, false, (bool status) => {
						DrawLotCallback (status);
					});
				}, 2);

			} else if (acc.gemCount >= cfgDrawLot.gemCount) {

				chestOpened = true;
				AppVM.PlaySfx("sfx chest unlock");
				AppVM.CallCoroutine(() => {
					// Here call service to draw lot			
					ItemService.DrawLot (cfgDrawLot.repoId, 1, true, (bool status) => {
						DrawLotCallback (status);
					});
				}, 2);

			} else {
			
				// A short balance shows a notice and leaves chestOpened false.
				MessageVM.CreateMessage ("Notice", "not enough gem", "OK", null, false, string.Empty, null, false, true);
						
			} // if-else
			
		}

		void DrawLotCallback(bool status) {

			// On success, any reward bundle is handed to PanelRewardsVM.CreateIfNone, and the draw
			// is logged even when the bundle is null.
			if (status) { 

				// to display :
				var usrRewardBundle = ItemService.GetUsrRewardBundleWithoutUsrStage();
				if(usrRewardBundle != null)
					PanelRewardsVM.CreateIfNone(usrRewardBundle, string.Empty);

				AnalyticsService.LogEventDrawlotComplete(cfgDrawLot, usrRewardBundle);
						
			} else {
			
				// On failure, ItemService.status is shown as the error text.
				MessageVM.CreateMessage("Error", ItemService.status, "OK", null, false, string.Empty, null, false, true);
				
			} // if-else

			// Reset on both paths, so the chest closes after every callback.
			chestOpened = false;

		}

		void DrawTenTimes() {

			// Ten draws need ten times the single price, so a price of 300 needs at least 3000
			// gems, and there is no free path here.
			if (acc.gemCount >= cfgDrawLot.gemCount*10) {

				chestOpened = true;
				AppVM.PlaySfx("sfx chest unlock");
				AppVM.CallCoroutine(() => {
					// Here call service to draw lot			
					ItemService.DrawLot(cfgDrawLot.repoId, 10, true, (bool status) => {
						DrawLotCallback(status);
				    });
				}, 2);

			} else {
			
				MessageVM.CreateMessage ("Notice", "not enough gem", "OK", null, false, string.Empty, null, false, true);
						
			} // if-else
			
		}


		/// <summary>
		/// Parameters for VM.
		/// </summary>
        public class Parameters {
		
			/// <summary>
			/// The source of all texts, prices and colours; it must be non-null when passed to
			/// UpdateContent.
			/// </summary>
			public CfgDrawLot cfgDrawLot;

        }


    } // class DrawLotEntryVM


} // namespace ViewModel
