/*
 * Builds a popup bar that shows a title, a list of buttons and an optional close button. Callers
 * use one of the CreateButtonBar overloads. Each fixed-count overload packs its arguments into
 * BtnConfig entries and passes the list to the list-based overload. That overload wraps the title
 * and list in a Parameters object inside a VMBundle, creates the view model from it and sets it as
 * the popup. The constructor reads the bundle back through UpdateContent and registers the
 * instance with PopupVM. Close runs onClose and removes that registration unless closed is already
 * true.
 */
using System;
using System.Collections.Generic;
using View;

namespace ViewModel {
	/// <summary>
	/// A panel containing a bunch of buttons
	/// </summary>
	[ViewModelAttribute(typeof(PanelButtonBarView))]
	public class PanelButtonBarVM : PopupContainerVM {
		//Fields
		private string _title = "title";
		/// <summary>
		/// Starts at true and changes only through the closeBtnEnabled setter or SetCloseBtn;
		/// Parameters does not carry it, so a caller changes it on the returned instance.
		/// </summary>
		private bool _closeBtnEnabled = true;
		/// <summary>
		/// Stays null when the constructor gets no bundle, because only UpdateContent assigns it.
		/// </summary>
		private List<PanelButtonBarView.BtnConfig> _bc;

		/// <summary>
		/// Method to call during Close
		/// </summary>
		public Action onClose;
		
		//Constructors
		public PanelButtonBarVM(VMBundle parameterBundle = null) {
			// Without a bundle, title keeps its "title" default and bc stays null, but the panel
			// is still registered with PopupVM below.
			if (parameterBundle != null) {
				// UpdateContent runs before the PopupVM registration, so title and buttons are
				// already set when the panel is registered.
				UpdateContent(parameterBundle.Read<Parameters>());
			}
			// Pairs this instance with its own Close method; Close calls PopupVM.Remove(this), so
			// Add and Remove stay matched for each panel.
			PopupVM.Add(this, this.Close);
		}

		//Properties
		/// <summary>
		/// Title of the bar
		/// </summary>
		public string title {
			  get {
				  return _title;
			  }
			  set {
				  SetProperty(ref _title, value, () => title);
			  }
		}

		/// <summary>
		/// A close button is displayed (Default: True)
		/// </summary>
		public bool closeBtnEnabled {
			get {
				return _closeBtnEnabled;
			}
			set {
				SetProperty(ref _closeBtnEnabled, value, () => closeBtnEnabled);
			}
		}

		/// <summary>
		/// The buttons to display in the bar
		/// </summary>
		public List<PanelButtonBarView.BtnConfig> bc {
  		  get {
  			  return _bc;
  		  }
  		  set {
  			  SetProperty(ref _bc, value, () => bc);
  		  }
  		}

		//Methods
		public void UpdateContent(Parameters parameters) {
			// parameters must not be null, or reading parameters.title throws a
			// NullReferenceException; title is set before bc.
			title = parameters.title;
			bc = parameters.bc;
		}
		
		/// <summary>
		/// Create a panel with one button
		/// </summary>
		/// <param name="kTitle">The title of the panel</param>
		/// <param name="kButtonTitle1">The text on the button</param>
		/// <param name="kDesc1">The description on the button</param>
		/// <param name="kIcon1">The button icon</param>
		/// <param name="kAction1">The method to call when the button is pressed</param>
		/// <param name="kHighlight1">Set to true to have a yellow button</param>
		/// <param name="kAlert">Set to true to put a blinking icon</param>
		/// <param name="kCost">Cost of the button. Set to 0 to default to GemsCost </param>
		/// <param name="kSfx">The sound effect to play when the button is pressed</param>
		public static PanelButtonBarVM CreateButtonBar(
			string kTitle, 
			string kButtonTitle1, string kDesc1, string kIcon1, EventDelegate.Callback kAction1, bool kHighlight1, bool kAlert, int kCost, string kSfx
		) {
			// Each button's eight arguments become one BtnConfig, so a one-button bar gives a list
			// of count 1. The two- to six-button overloads below follow the same pattern.
			var pBc = new List<PanelButtonBarView.BtnConfig>();
			var bc1 = new PanelButtonBarView.BtnConfig(
				kButtonTitle1, kDesc1, kIcon1, kAction1, kHighlight1, kAlert, kCost, kSfx
			);
			pBc.Add(bc1);
			// Delegates to the list overload, so bundling, creation and SetPopup happen in one
			// place for every button count.
			return CreateButtonBar(kTitle, pBc);
		}
		
		/// <summary>
		/// Create a panel with two buttons
		/// </summary>
		public static PanelButtonBarVM CreateButtonBar(
			string kTitle, 
			string kButtonTitle1, string kDesc1, string kIcon1, EventDelegate.Callback kAction1, bool kHighlight1, bool kAlert1, int kCost1, string kSfx1, 
			string kButtonTitle2, string kDesc2, string kIcon2, EventDelegate.Callback kAction2, bool kHighlight2, bool kAlert2, int kCost2, string kSfx2
		) {
			// Buttons are added in parameter order, so button 1 is at index 0 and button 2 at
			// index 1.
			var pBc = new List<PanelButtonBarView.BtnConfig>();
			var bc1 = new PanelButtonBarView.BtnConfig(
				kButtonTitle1, kDesc1, kIcon1, kAction1, kHighlight1, kAlert1, kCost1, kSfx1
			);
			pBc.Add(bc1);
			var bc2 = new PanelButtonBarView.BtnConfig(
				kButtonTitle2, kDesc2, kIcon2, kAction2, kHighlight2, kAlert2, kCost2, kSfx2
			);
			pBc.Add(bc2);
			return CreateButtonBar(kTitle, pBc);
		}

		/// <summary>
		/// Create a panel with three buttons
		/// </summary>
		public static PanelButtonBarVM CreateButtonBar(
			string kTitle, 
			string kButtonTitle1, string kDesc1, string kIcon1, EventDelegate.Callback kAction1, bool kHighlight1, bool kAlert1, int kCost1, string kSfx1, 
			string kButtonTitle2, string kDesc2, string kIcon2, EventDelegate.Callback kAction2, bool kHighlight2, bool kAlert2, int kCost2, string kSfx2, 
			string kButtonTitle3, string kDesc3, string kIcon3, EventDelegate.Callback kAction3, bool kHighlight3, bool kAlert3, int kCost3, string kSfx3
		) {
			// Same pattern with three entries; each BtnConfig takes its own cost, alert and sound
			// arguments.
			var pBc = new List<PanelButtonBarView.BtnConfig>();
			var bc1 = new PanelButtonBarView.BtnConfig(
				kButtonTitle1, kDesc1, kIcon1, kAction1, kHighlight1, kAlert1, kCost1, kSfx1
			);
			pBc.Add(bc1);
			var bc2 = new PanelButtonBarView.BtnConfig(
				kButtonTitle2, kDesc2, kIcon2, kAction2, kHighlight2, kAlert2, kCost2, kSfx2
			);
			pBc.Add(bc2);
			var bc3 = new PanelButtonBarView.BtnConfig(
				kButtonTitle3, kDesc3, kIcon3, kAction3, kHighlight3, kAlert3, kCost3, kSfx3
			);
			pBc.Add(bc3);
			return CreateButtonBar(kTitle, pBc);
		}

		/// <summary>
		/// Create a panel with four buttons
		/// </summary>
		public static PanelButtonBarVM CreateButtonBar(
			string kTitle, 
			string kButtonTitle1, string kDesc1, string kIcon1, EventDelegate.Callback kAction1, bool kHighlight1, bool kAlert1, int kCost1, string kSfx1, 
			string kButtonTitle2, string kDesc2, string kIcon2, EventDelegate.Callback kAction2, bool kHighlight2, bool kAlert2, int kCost2, string kSfx2, 
			string kButtonTitle3, string kDesc3, string kIcon3, EventDelegate.Callback kAction3, bool kHighlight3, bool kAlert3, int kCost3, string kSfx3, 
			string kButtonTitle4, string kDesc4, string kIcon4, EventDelegate.Callback kAction4, bool kHighlight4, bool kAlert4, int kCost4, string kSfx4
		) {
			// Same pattern with four entries, so the list passed on has count 4.
			var pBc = new List<PanelButtonBarView.BtnConfig>();
			var bc1 = new PanelButtonBarView.BtnConfig(
				kButtonTitle1, kDesc1, kIcon1, kAction1, kHighlight1, kAlert1, kCost1, kSfx1
			);
			pBc.Add(bc1);
			var bc2 = new PanelButtonBarView.BtnConfig(
				kButtonTitle2, kDesc2, kIcon2, kAction2, kHighlight2, kAlert2, kCost2, kSfx2
			);
			pBc.Add(bc2);
			var bc3 = new PanelButtonBarView.BtnConfig(
				kButtonTitle3, kDesc3, kIcon3, kAction3, kHighlight3, kAlert3, kCost3, kSfx3
			);
			pBc.Add(bc3);
			var bc4 = new PanelButtonBarView.BtnConfig(
				kButtonTitle4, kDesc4, kIcon4, kAction4, kHighlight4, kAlert4, kCost4, kSfx4
			);
			pBc.Add(bc4);
			return CreateButtonBar(kTitle, pBc);
		}

		/// <summary>
		/// Create a panel with five buttons
		/// </summary>
		public static PanelButtonBarVM CreateButtonBar(
			string kTitle, 
			string kButtonTitle1, string kDesc1, string kIcon1, EventDelegate.Callback kAction1, bool kHighlight1, bool kAlert1, int kCost1, string kSfx1, 
			string kButtonTitle2, string kDesc2, string kIcon2, EventDelegate.Callback kAction2, bool kHighlight2, bool kAlert2, int kCost2, string kSfx2, 
			string kButtonTitle3, string kDesc3, string kIcon3, EventDelegate.Callback kAction3, bool kHighlight3, bool kAlert3, int kCost3, string kSfx3, 
			string kButtonTitle4, string kDesc4, string kIcon4, EventDelegate.Callback kAction4, bool kHighlight4, bool kAlert4, int kCost4, string kSfx4, 
			string kButtonTitle5, string kDesc5, string kIcon5, EventDelegate.Callback kAction5, bool kHighlight5, bool kAlert5, int kCost5, string kSfx5
		) {
			// Same pattern with five entries.
			var pBc = new List<PanelButtonBarView.BtnConfig>();
			var bc1 = new PanelButtonBarView.BtnConfig(
				kButtonTitle1, kDesc1, kIcon1, kAction1, kHighlight1, kAlert1, kCost1, kSfx1
			);
			pBc.Add(bc1);
			var bc2 = new PanelButtonBarView.BtnConfig(
				kButtonTitle2, kDesc2, kIcon2, kAction2, kHighlight2, kAlert2, kCost2, kSfx2
			);
			pBc.Add(bc2);
			var bc3 = new PanelButtonBarView.BtnConfig(
				kButtonTitle3, kDesc3, kIcon3, kAction3, kHighlight3, kAlert3, kCost3, kSfx3
			);
			pBc.Add(bc3);
			var bc4 = new PanelButtonBarView.BtnConfig(
				kButtonTitle4, kDesc4, kIcon4, kAction4, kHighlight4, kAlert4, kCost4, kSfx4
			);
			pBc.Add(bc4);
			var bc5 = new PanelButtonBarView.BtnConfig(
				kButtonTitle5, kDesc5, kIcon5, kAction5, kHighlight5, kAlert5, kCost5, kSfx5
			);
			pBc.Add(bc5);
			return CreateButtonBar(kTitle, pBc);
		}
		
		/// <summary>
		/// Create a panel with six buttons
		/// </summary>
		public static PanelButtonBarVM CreateButtonBar(
			string kTitle, 
			string kButtonTitle1, string kDesc1, string kIcon1, EventDelegate.Callback kAction1, bool kHighlight1, bool kAlert1, int kCost1, string kSfx1, 
			string kButtonTitle2, string kDesc2, string kIcon2, EventDelegate.Callback kAction2, bool kHighlight2, bool kAlert2, int kCost2, string kSfx2, 
			string kButtonTitle3, string kDesc3, string kIcon3, EventDelegate.Callback kAction3, bool kHighlight3, bool kAlert3, int kCost3, string kSfx3, 
			string kButtonTitle4, string kDesc4, string kIcon4, EventDelegate.Callback kAction4, bool kHighlight4, bool kAlert4, int kCost4, string kSfx4, 
			string kButtonTitle5, string kDesc5, string kIcon5, EventDelegate.Callback kAction5, bool kHighlight5, bool kAlert5, int kCost5, string kSfx5, 
			string kButtonTitle6, string kDesc6, string kIcon6, EventDelegate.Callback kAction6, bool kHighlight6, bool kAlert6, int kCost6, string kSfx6
		) {
			// Same pattern with six entries; six is the largest fixed count, and larger bars go
			// through the list overload directly.
			var pBc = new List<PanelButtonBarView.BtnConfig>();
			var bc1 = new PanelButtonBarView.BtnConfig(
				kButtonTitle1, kDesc1, kIcon1, kAction1, kHighlight1, kAlert1, kCost1, kSfx1
			);
			pBc.Add(bc1);
			var bc2 = new PanelButtonBarView.BtnConfig(
				kButtonTitle2, kDesc2, kIcon2, kAction2, kHighlight2, kAlert2, kCost2, kSfx2
			);
			pBc.Add(bc2);
			var bc3 = new PanelButtonBarView.BtnConfig(
				kButtonTitle3, kDesc3, kIcon3, kAction3, kHighlight3, kAlert3, kCost3, kSfx3
			);
			pBc.Add(bc3);
			var bc4 = new PanelButtonBarView.BtnConfig(
				kButtonTitle4, kDesc4, kIcon4, kAction4, kHighlight4, kAlert4, kCost4, kSfx4
			);
			pBc.Add(bc4);
			var bc5 = new PanelButtonBarView.BtnConfig(
				kButtonTitle5, kDesc5, kIcon5, kAction5, kHighlight5, kAlert5, kCost5, kSfx5
			);
			pBc.Add(bc5);
			var bc6 = new PanelButtonBarView.BtnConfig(
				kButtonTitle6, kDesc6, kIcon6, kAction6, kHighlight6, kAlert6, kCost6, kSfx6
			);
			pBc.Add(bc6);
			return CreateButtonBar(kTitle, pBc);
		}
		
		/// <summary>
		/// create a button bar
		/// </summary>
		/// <param name="kTitle">The title of the panel</param>
		/// <param name="pBc">A list of buttons</param>
		public static PanelButtonBarVM CreateButtonBar(string kTitle, List<PanelButtonBarView.BtnConfig> pBc) {
			// The Parameters written here are the same type the constructor reads back with
			// Read<Parameters>. A new field added to Parameters must be set here and read in
			// UpdateContent.
			var bundle = new VMBundle();
			var parameters = new Parameters {
				title = kTitle,
				bc = pBc
			};
			bundle.Write<Parameters>(parameters);
			// The constructor is what calls PopupVM.Add, so only this line registers the panel,
			// and SetPopup runs afterwards.
			var vm = CreateViewModel<PanelButtonBarVM>(bundle);
			SetPopup(vm);
			// The instance is returned so the caller can set onClose or call SetCloseBtn. Neither
			// is part of Parameters, so both must be set after creation.
			return vm;
		}

		/// <summary>
		/// Close this panel
		/// </summary>
		public override void Close() {
			// When closed is already true, onClose and PopupVM.Remove are skipped and only
			// base.Close runs, which keeps repeated Close calls from firing the callback again.
			if (!closed) {
				if (onClose != null) {
					// Runs before PopupVM.Remove, so the callback sees the panel still registered.
					onClose();
				}
				PopupVM.Remove(this);
			}
			// Called on every path, including when the guard above was skipped.
			base.Close();
		}
		
		/// <summary>
		/// Enable or disable the close button
		/// </summary>
		public void SetCloseBtn(bool active) {
			// Goes through the property setter rather than the field, so the SetProperty call in
			// the setter also applies here.
			closeBtnEnabled = active;
		}

		/// <summary>
		/// Carries constructor input through VMBundle. It holds only title and bc; onClose and
		/// closeBtnEnabled are set on the created instance instead.
		/// </summary>
		public class Parameters {
			public string title;
			public List<PanelButtonBarView.BtnConfig> bc;
		}
	}
}
