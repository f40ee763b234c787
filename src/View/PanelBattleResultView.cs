/*
 * Runs the end-of-battle result panel. Start binds the labels and the progress bar to the view
 * model and hides the reward, ship-loss, continue and server-wait objects. When the view model
 * raises resultUpdated, the reward list is wired up and the ShowResult coroutine reveals
 * everything step by step. It waits on the level-up dialog if one is needed, then shows each
 * reward and each lost ship in turn with a sound. Both lists use UIWrapContentMF callbacks that
 * map a recycled child (wrapIndex) to a data item (realIndex).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using View;
using ViewModel;
using System.Linq.Expressions;

namespace View {
	[View("05_Prefabs/UI/Battle/panel battle result")]
	public class PanelBattleResultView : UIView {
		#region serialized fields
		[SerializeField] UILabel labelVictory;
		[SerializeField] UILabel labelScore;
		[SerializeField] GameObject rewardRoot;
		[SerializeField] GameObject shipLostRoot;
		[SerializeField] UILabel lblLevelCurrent;
		[SerializeField] UILabel lblLevelNext;
		[SerializeField] UILabel lblExp;
		[SerializeField] UISprite sptLevelProgress;
		[SerializeField] GameObject objLevelUp;
		[SerializeField] UIButton btnContinue;
		[SerializeField] UIWrapContentMF wrapContentShips;
		[SerializeField] List<FleetItemWithHpView> shipEntries;
		[SerializeField] List<Transform> shipTransforms;
		[SerializeField] UIWrapContentMF wrapContentRewards;
		[SerializeField] List<ThingIconView> rewardEntries;
		[SerializeField] List<Transform> rewardTransforms;
		[SerializeField] GameObject updatingServer;
		[SerializeField] UILabel labelVaultDesc;
		[SerializeField] UILabel labelMoneyProtected, labelRes1Protected, labelRes2Protected, labelRes3Protected;
		#endregion
		#region constant or readonly
		#endregion
		#region public fields
		/// <summary>
		/// Seconds ShowResult waits between reveal steps. The same wait also comes before the
		/// roll-up starts and after it ends.
		/// </summary>
		[SerializeField] float animationTimePerItem = 1;
		#endregion
		#region non-public fields
		#endregion
		#region Properties
		public new PanelBattleResultVM viewModel {
			get { return (PanelBattleResultVM)base.viewModel; }
			set { base.viewModel = value; }
		}
		#endregion
		#region Unity Events
		protected override void Start () {
			base.Start();

			Bind(labelVictory, viewModel, vm=>vm.victory, true);
			Bind(labelScore, viewModel, vm=>vm.score, true);
			Bind(lblLevelCurrent, viewModel, vm=>vm.levelCurrent, true);
			Bind(lblLevelNext, viewModel, vm=>vm.levelNext, true);
			Bind(lblExp, viewModel, vm=>vm.exp, true);
			Bind(labelVaultDesc, viewModel, vm=>vm.vaultDesc, true);
			Bind(labelMoneyProtected, viewModel, vm=>vm.moneyProtected, true);
			Bind(labelRes1Protected, viewModel, vm=>vm.res1Protected, true);
			Bind(labelRes2Protected, viewModel, vm=>vm.res2Protected, true);
			Bind(labelRes3Protected, viewModel, vm=>vm.res3Protected, true);

			objLevelUp.SetActive(false);
			// The fill follows levelProgress on change. UpdateProgress is also called directly
			// below so the bar matches the current value before any change arrives.
			Bind(viewModel, vm=>vm.levelProgress, UpdateProgress);

			Bind(btnContinue, viewModel.Continue, "07_sfx/sfx generic click");

			// Reward setup and the reveal animation wait for resultUpdated rather than running
			// here.
			Bind(viewModel, vm=>vm.resultUpdated, ResultUpdated);
			UpdateProgress();

			// Hide damaged ships and rewards.
			rewardRoot.SetActive(false);
			shipLostRoot.SetActive(false);
			btnContinue.gameObject.SetActive(false);
			updatingServer.SetActive(false);

			// maxIndex is Count - 1, so with no ships it is -1 and UpdateShipEntry rejects every
			// index.
			wrapContentShips.onInitializeItem = UpdateShipEntry;
			wrapContentShips.minIndex = 0;
			wrapContentShips.maxIndex = viewModel.shipsVms.Count - 1;
		}

		void UpdateProgress() {
			sptLevelProgress.fillAmount = viewModel.levelProgress;
		}
	
		/// <summary>
		/// wrapIndex selects the pooled child in shipEntries and realIndex selects the ship view
		/// model. Indices outside min..max leave the child unchanged: with 3 ships, max is 2 and
		/// realIndex 5 is ignored.
		/// </summary>
		void UpdateShipEntry(GameObject go, int wrapIndex, int realIndex) {
			if (realIndex >= wrapContentShips.minIndex && realIndex <= wrapContentShips.maxIndex) {
				shipEntries[wrapIndex].ChangeVM(viewModel.shipsVms[realIndex]);
			}
		}

		void UpdateRewardEntry(GameObject go, int wrapIndex, int realIndex) {
			if (realIndex >= wrapContentRewards.minIndex && realIndex <= wrapContentRewards.maxIndex) {
				rewardEntries[wrapIndex].ChangeVM(viewModel.rewardVms[realIndex]);
			}
		}

		void ResultUpdated() {
			
			// Wired here instead of in Start because rewardVms is only read once the result has
			// arrived.
			wrapContentRewards.onInitializeItem = UpdateRewardEntry;
			wrapContentRewards.minIndex = 0;
			wrapContentRewards.maxIndex = viewModel.rewardVms.Count - 1;

			updatingServer.SetActive(false);
			StartCoroutine(ShowResult());
		}

		IEnumerator ShowResult() {
			btnContinue.gameObject.SetActive(true);
			yield return new WaitForFixedUpdate();

			// Hide all
			foreach (var t in rewardTransforms) {
				t.gameObject.SetActive(false);
			}
			foreach (var t in shipTransforms) {
				t.gameObject.SetActive(false);
			}

			// Show panel, but hide all children in it for now.
			rewardRoot.SetActive(true);
			shipLostRoot.SetActive(true);

			yield return new WaitForSeconds(animationTimePerItem);

			// Now start the roll-up animation.

			// Exp
			viewModel.CreateLvUpDialogIfNeeded();
			// When levelUp is set, the coroutine polls every 0.1 s until the dialog reports
			// closed, so rewards are not revealed behind it.
			if (viewModel.levelUp) {
				yield return new WaitForFixedUpdate();
				while (!viewModel.IfLvUpDialogClose()) {
					yield return new WaitForSeconds(0.1f);
				}
			}

			// Rewards
			for (int i=0; i<viewModel.rewardVms.Count && i<rewardTransforms.Count; ++i) {
				rewardTransforms[i].gameObject.SetActive(true);
				AppVM.PlaySfx("sfx battle spoil");
				yield return new WaitForSeconds(animationTimePerItem);
			}

			// Ships wait before each reveal, whereas rewards wait after each one.
			for (int i=0; i<viewModel.shipsVms.Count && i<shipTransforms.Count; ++i) {
				yield return new WaitForSeconds(animationTimePerItem);
				AppVM.PlaySfx("sfx battle casualty");
				shipTransforms[i].gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(animationTimePerItem);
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
