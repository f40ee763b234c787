/*
 * Shows the building info panel: text labels bind directly to the view model, the icon is bound
 * through UpdateIcon, and three buttons call the close, demolish and more actions. Start copies
 * the attribute icon, name and value arrays into fixed slots once, keeps the icon's scale across a
 * pixel-perfect resize, flags the collider for recalculation and fades in.
 */
namespace View {
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel info bldg")]
	public class PanelInfoBldgView : UIView {
		// Child views.
		// UI Objects.
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UILabel lblDesc = null;
		[SerializeField] private UILabel lblLevel = null;
		[SerializeField] private UILabel lblResult = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIButton btnDemolish = null;
		[SerializeField] private UIButton btnMore = null;
		[SerializeField] private UISprite sptIcon = null;
		[SerializeField] private UISprite[] sptAttributes = null;
		[SerializeField] private UILabel[] lblAttributeNames = null;
		[SerializeField] private UILabel[] lblAttributeValues = null;
		[SerializeField] private BoxColliderCal colliderCal = null;
		[SerializeField] private UIAtlas[] iconAtlas = null;
		// View model.
		public new ViewModel.PanelInfoBldgVM viewModel {
			get { return (ViewModel.PanelInfoBldgVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			this.Bind<PanelInfoBldgVM, string>(lblTitle, viewModel, vm => vm.title);
			this.Bind<PanelInfoBldgVM, string>(lblDesc, viewModel, vm => vm.desc);
			this.Bind<PanelInfoBldgVM, string>(lblLevel, viewModel, vm => vm.level);
			this.Bind<PanelInfoBldgVM, string>(lblResult, viewModel, vm => vm.result);
			this.Bind<PanelInfoBldgVM, string>(viewModel, vm => vm.icon, UpdateIcon);
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnDemolish, viewModel.Demolish, "07_sfx/sfx generic click");
			Bind(btnMore, viewModel.More, "07_sfx/sfx generic click");
			
			for (int i = 0; i < sptAttributes.Length; i++) {
				// Slots past the end of the view model's array are cleared; e.g. with four sprite
				// slots and two icons, slots 2 and 3 get an empty sprite name.
				if (viewModel.iconAttributes.Length > i) {
					sptAttributes[i].spriteName = viewModel.iconAttributes[i];
				} else {
					sptAttributes[i].spriteName = string.Empty;
				}
			}
			
			for (int i = 0; i < lblAttributeNames.Length; i++) {
				if (viewModel.nameAttributes.Length > i) {
					lblAttributeNames[i].text = viewModel.nameAttributes[i];
				} else {
					lblAttributeNames[i].text = string.Empty;
				}
			}
			
			for (int i = 0; i < lblAttributeValues.Length; i++) {
				if (viewModel.valueAttributes.Length > i) {
					lblAttributeValues[i].text = viewModel.valueAttributes[i];
				} else {
					lblAttributeValues[i].text = string.Empty;
				}
			}
			
			var saveScale = sptIcon.transform.localScale;
			// Any scale change made by MakePixelPerfect is undone by restoring the saved scale, so
			// only its sizing remains.
			sptIcon.MakePixelPerfect();
			sptIcon.transform.localScale = saveScale;
			
			colliderCal.recalulate = true;
			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
			// Runs once at the end of Start so the icon shows the current value before any change
			// arrives through the binding.
			UpdateIcon();
		}

		void UpdateIcon() {
			// Every atlas is checked without stopping, so if several atlases hold the icon name
			// the last one wins; if none does, the sprite keeps its current atlas and name.
			foreach(var iToA in iconAtlas) {
				var sprite = iToA.GetSprite(viewModel.icon);
				if (sprite != null) {
					sptIcon.atlas = iToA;
					sptIcon.spriteName = viewModel.icon;
				}
			}
		}
		void UpdateDemolishBtn() {
			btnDemolish.isEnabled = viewModel.canDemolish; 
		}
	}
}
