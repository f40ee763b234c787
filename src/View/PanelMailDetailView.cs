/*
 * Shows one mail: the name, title and time labels bind directly, while content, rewards and the
 * sender icon go through refresh methods that Start also calls once so the panel is filled on
 * open. Delete and reward buttons are shown or hidden by view model flags, save is enabled only
 * while the mail is unread, and rewards appear in a wrap grid that reuses a fixed list of icon
 * views.
 */
namespace View {
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

	[View("05_Prefabs/UI/Farm/panel mail detail")]
	public class PanelMailDetailView : UIView {
		// Child views.
		[SerializeField] private List<ThingIconView> thingIconViewList = null;
		// UI Objects.
		[SerializeField] private UILabel lblName = null;
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UILabel lblContent = null;
		[SerializeField] private UILabel lblTime = null;
		[SerializeField] private PlayerIconView playerIcon = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIButton btnDelete = null;
		[SerializeField] private UIButton btnSave = null;
		[SerializeField] private UIButton btnReward = null;
		[SerializeField] private GameObject objRewards = null;
		[SerializeField] private UIWrapContentMF gridRewards = null;
		[SerializeField] private BoxColliderCal boxColliderCal = null;	// Recalculate BoxCollider
		// View model.
		public new ViewModel.PanelMailDetailVM viewModel {
			get { return (ViewModel.PanelMailDetailVM)(object)base.viewModel; }
			set { base.viewModel = value; }
		}

		//! Auto-generated method. 
		protected override void Start() {
			base.Start();
			this.Bind<PanelMailDetailVM, string>(lblName, viewModel, vm => vm.name);
			this.Bind<PanelMailDetailVM, string>(lblTitle, viewModel, vm => vm.title);
			this.Bind<PanelMailDetailVM, string>(lblTime, viewModel, vm => vm.time);
			this.Bind<PanelMailDetailVM, string>(viewModel, vm => vm.content, UpdateContent);
			Bind(btnDelete, viewModel.Delete, "07_sfx/sfx generic click");
			Bind(btnSave, viewModel.Save, "07_sfx/sfx generic click");
			Bind(btnReward, viewModel.Reward, "07_sfx/sfx generic click");
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			// rewards drives two things: the rewards object's visibility here and, through
			// UpdateRewards, a rebuild of the reward grid.
			this.Bind<PanelMailDetailVM, bool>(objRewards, viewModel, vm => vm.rewards);
			this.Bind<PanelMailDetailVM, bool>(viewModel, vm => vm.rewards, UpdateRewards);
			this.Bind<PanelMailDetailVM, PlayerIconVM.Parameters>(viewModel, vm => vm.playerIcon, UpdatePlayerIcon);
			this.Bind<PanelMailDetailVM, bool>(btnDelete.gameObject, viewModel, vm => vm.delete);
			this.Bind<PanelMailDetailVM, bool>(btnReward.gameObject, viewModel, vm => vm.rewardBtn);
			this.BindEnable<PanelMailDetailVM, bool>(btnSave, viewModel, vm => vm.unread);
			UpdateContent();	// Init body content
			UpdateRewards();
			UpdatePlayerIcon();

			// Add fade in.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}

		// Recalculate Collider after updated content
		void UpdateContent() {
			lblContent.text = viewModel.content;
			// Flagged after every text change so the collider is recalculated for the new content.
			boxColliderCal.recalulate = true;
		}

		void UpdatePlayerIcon() {
			// An existing child view model is updated in place; otherwise one is created from the
			// parameters, and a null parameter with no view model leaves the icon untouched.
			if (playerIcon.viewModel != null) {
				playerIcon.viewModel.UpdateContent(viewModel.playerIcon);
			} else {
				var param = viewModel.playerIcon;
				if (param != null) {
					playerIcon.ChangeVM(PlayerIconVM.New(param.playerId, param.level, param.icon, param.iconType));
				}
			}
		}

		void UpdateRewards() {
			// When rewards is false the grid is not rebuilt and keeps whatever it last showed.
			if (viewModel.rewards) {
				gridRewards.onInitializeItem = UpdateThingIcon;
				gridRewards.minIndex = 0;
				gridRewards.maxIndex = viewModel.thingIcons.Length - 1;
				gridRewards.ForceResetContent();
			}
		}

		void UpdateThingIcon(GameObject go, int wrapIndex, int realIndex) {
			// realIndex must lie in 0..thingIcons.Length-1 to be drawn, while wrapIndex selects
			// which reused icon view receives it.
			var indexValid = realIndex >= gridRewards.minIndex && realIndex <= gridRewards.maxIndex;
			if (indexValid) {
				thingIconViewList[wrapIndex].viewModel.UpdateContent(viewModel.thingIcons[realIndex]);
			}
		}
	}
}
