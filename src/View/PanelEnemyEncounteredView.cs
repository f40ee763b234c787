/*
 * Shows an encountered enemy: name and stat labels, recycled lists of rewards, troops and optional
 * commanders, and fight, search, close and delete buttons. Start does all the binding, sets up the
 * three wrap contents, and positions the background by the view model's alignment. Button
 * visibility is recomputed whenever showSearchAgain or selectingStage changes. On the first Update
 * the scroll anchors are cleared once. Subclasses reuse all of this with their own prefabs.
 */
using UnityEngine;
using System.Linq.Expressions;
using View;
using ViewModel;
using System.Collections.Generic;

namespace View {
	[View("05_Prefabs/UI/Battle/panel enemy encountered")]
	public class PanelEnemyEncounteredView : UIView {
		#region serialized fields
		[SerializeField] UILabel lblName;
		[SerializeField] UILabel lblPower;
		[SerializeField] UILabel lblMight;
		[SerializeField] UILabel lblBsCount;
		[SerializeField] UILabel lblTroopCount;
		[SerializeField] UILabel labelAp;
		[SerializeField] UIButton btnFight, btnFightPve, btnClose;
		[SerializeField] UIGrid gridTroops;
		[SerializeField] UIGrid gridRewards;
		[SerializeField] UIWrapContentMF wrapContentReward;
		[SerializeField] UIWrapContentMF wrapContentTroop;
		[SerializeField] List<RewardItemIconView> rewardIconList;
		[SerializeField] List<FleetItemWithHpView> fleetItemList;
		[SerializeField] UISprite sptBg;
		[SerializeField] UIWidget scrollVIewAnchorTroop;
		[SerializeField] UIWidget scrollVIewAnchorReward;
		[SerializeField] ThingIconView thngIconView;
		[SerializeField] UIGrid gridCommanders;
		[SerializeField] UIWrapContentMF wrapContentCommanders;
		[SerializeField] List<ThingIconView> commanderIcons;
		[SerializeField] UIButton btnDelete, btnSearch;
		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		#endregion
		#region non-public fields
		/// <summary>
		/// True until the first Update, which clears the scroll anchors exactly once.
		/// </summary>
		bool firstPass = true;
		#endregion
		#region Properties
		public new PanelEnemyEncounteredVM viewModel {
			get { return (PanelEnemyEncounteredVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		protected override void Start () {
			base.Start();

			Bind(lblName, viewModel, vm=>vm.name, true);
			Bind(lblPower, viewModel, vm=>vm.power, true);
			Bind(lblMight, viewModel, vm=>vm.might, true);
			Bind(labelAp, viewModel, vm=>vm.ap, true);
			Bind(lblBsCount, viewModel, vm=>vm.bsCount, true);
			Bind(lblTroopCount, viewModel, vm=>vm.troopCount, true);

			Bind(btnFight, viewModel.Fight, "07_sfx/sfx generic click");
			Bind(btnFightPve, viewModel.Fight, "07_sfx/sfx generic click");
			Bind(btnSearch, viewModel.Search, "07_sfx/sfx generic click");
			Bind(btnClose, viewModel.CloseManually, "07_sfx/sfx generic cancel");

			// Both flags feed button visibility, so a change in either one reruns UpdateButtons.
			Bind(viewModel, vm=>vm.showSearchAgain, UpdateButtons);
			Bind(viewModel, vm=>vm.selectingStage, UpdateButtons);

			UpdateButtons();

			// Delete button is shown in event spread info
			if (btnDelete != null && viewModel.usrMailId != null && viewModel.usrMailId != string.Empty) {
				// Needs a non-empty usrMailId. With a null or empty id the else branch hides the
				// button, and a null btnDelete is left alone in both branches.
				Bind(btnDelete, viewModel.Delete, "07_sfx/sfx generic click");
			} else if (btnDelete != null) {
				btnDelete.gameObject.SetActive(false);
			}
				
			wrapContentReward.onInitializeItem = UpdateRewardIcon;
			wrapContentReward.minIndex = 0;
			// A zero-length array gives maxIndex -1, so UpdateRewardIcon ignores every index. The
			// same holds for troops and commanders.
			wrapContentReward.maxIndex = viewModel.items.Length - 1;

			wrapContentTroop.onInitializeItem = UpdateTroopIcon;
			wrapContentTroop.minIndex = 0;
			wrapContentTroop.maxIndex = viewModel.troops.Length - 1;

			// The commander list is optional in the prefab, while the reward and troop wrap
			// contents are used without a null check.
			if (wrapContentCommanders != null) {
				wrapContentCommanders.onInitializeItem = UpdateCommanderIcon;
				wrapContentCommanders.minIndex = 0;
				wrapContentCommanders.maxIndex = viewModel.commanders.Length - 1;
			}

			// Chooses which horizontal band of the parent the background spans: Left covers 0–0.5,
			// Right 0.5–1, and any other value the centred 0.25–0.75.
			if (viewModel.alignment == PanelEnemyEncounteredVM.Alignment.Left) {
				sptBg.leftAnchor.relative = 0f;
				sptBg.rightAnchor.relative = 0.5f;
			} else if (viewModel.alignment == PanelEnemyEncounteredVM.Alignment.Right) {
				sptBg.leftAnchor.relative = 0.5f;
				sptBg.rightAnchor.relative = 1f;
			} else {
				sptBg.leftAnchor.relative = 0.25f;
				sptBg.rightAnchor.relative = 0.75f;
			}
							
			thngIconView.ChangeVM(viewModel.thingIconVm);

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}

		/// <summary>
		/// Fight and Search show only when both flags are true, and FightPve only when a stage is
		/// being selected without search-again. So btnFight and btnFightPve are never visible
		/// together, and all three hide when selectingStage is false.
		/// </summary>
		void UpdateButtons() {
			if (btnSearch != null) {
				btnSearch.gameObject.SetActive(viewModel.showSearchAgain && viewModel.selectingStage);
			}
			if (btnFight != null) {
				btnFight.gameObject.SetActive(viewModel.showSearchAgain && viewModel.selectingStage);
			}
			if (btnFightPve != null) {
				btnFightPve.gameObject.SetActive(!viewModel.showSearchAgain && viewModel.selectingStage);
			}
		}
		
		void Update() {
			if (firstPass) {
				// Clears the troop scroll widget's anchor on the first frame after Start, and the
				// reward one too when it is assigned.
				scrollVIewAnchorTroop.SetAnchor(null);
				if (scrollVIewAnchorReward != null) {
					scrollVIewAnchorReward.SetAnchor(null);
				}
				firstPass = false;
			}
		}

		/// <summary>
		/// wrapIndex picks the pooled icon and realIndex the entry in items. Out-of-range indices
		/// are skipped; the troop and commander callbacks below follow the same rule.
		/// </summary>
		void UpdateRewardIcon(GameObject go, int wrapIndex, int realIndex) {
			if (realIndex >= wrapContentReward.minIndex && realIndex <= wrapContentReward.maxIndex) {
				rewardIconList[wrapIndex].viewModel.UpdateContent(viewModel.items[realIndex]);
			}
		}

		void UpdateTroopIcon(GameObject go, int wrapIndex, int realIndex) {
			if (realIndex >= wrapContentTroop.minIndex && realIndex <= wrapContentTroop.maxIndex) {
				fleetItemList[wrapIndex].viewModel.UpdateContent(viewModel.troops[realIndex]);
			}
		}

		void UpdateCommanderIcon(GameObject go, int wrapIndex, int realIndex) {
			if (realIndex >= wrapContentCommanders.minIndex && realIndex <= wrapContentCommanders.maxIndex) {
				commanderIcons[wrapIndex].viewModel.UpdateContent(viewModel.commanders[realIndex]);
			}
		}
		#endregion
		#region public properties
		#endregion
		#region public functions
		#endregion
		#region non-public functions
		#endregion
	} // class
} // namespace
