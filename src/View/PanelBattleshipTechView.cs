/*
 * Shows the battleship research panel: filter buttons, a recycling list of item rows from
 * PanelBattleshipTechVM, and a progress bar for research in progress. Start binds labels and
 * buttons, sets the list's fill callback and range, and registers callbacks for forceReset,
 * itemChanged, progress and researchInProgress. ForceReset refills every pooled row from the top
 * of the list, while ItemChanged refreshes each row at the index it already shows. Both then
 * scroll to scrollToRow. The bar's object is shown only while research is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Farm/panel battleship tech")] 
	public class PanelBattleshipTechView : UIView 
	{
		[SerializeField] private UILabel lblTitle = default;
		[SerializeField] private UILabel lblProgressName = default;
		[SerializeField] private UILabel lblProgressTime = default;
		[SerializeField] private UIButton btnClose = default;
		[SerializeField] private UIButton btn1All = default;
		[SerializeField] private UIButton btn2Tank = default;
		[SerializeField] private UIButton btn3Speeder = default;
		[SerializeField] private UIButton btn4Ranger = default;
		[SerializeField] private UIButton btn5Legendary = default;
		[SerializeField] private UIButton btnSpeedUp = default;
		[SerializeField] private UIButton btnCancelLevelUp = default;
		[SerializeField] private UIWrapContentMF wrapContent = default;
		[SerializeField] private List<BattleshipRowView> battleshipRowViewList = default;
		[SerializeField] private GameObject progress = default;
		[SerializeField] private UISprite sptProgress = default;
		[SerializeField] private float scrollDelayWhenHighlight = 0.1f;
		[SerializeField] private float scrollFactor = 120f;

		public ViewModel.PanelBattleshipTechVM viewModel
		{
			get { return (ViewModel.PanelBattleshipTechVM) base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			
			Bind(lblTitle, viewModel, vm => vm.title);
			
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btn1All, viewModel.All, "07_sfx/sfx generic click");
			Bind(btn2Tank, viewModel.Tank, "07_sfx/sfx generic click");
			Bind(btn3Speeder, viewModel.Speeder, "07_sfx/sfx generic click");
			Bind(btn4Ranger, viewModel.Ranger, "07_sfx/sfx generic click");
			Bind(btn5Legendary, viewModel.Legendary, "07_sfx/sfx generic click");
			Bind(btnSpeedUp, viewModel.SpeedUp, "07_sfx/sfx generic click");
			Bind(btnCancelLevelUp, viewModel.CancelLevelUp, "07_sfx/sfx generic click");

			// Only the callback and range are set here; Start does not refill the content, so rows
			// are first filled when the list asks for items or when forceReset or itemChanged
			// fires.
			wrapContent.onInitializeItem = UpdateBtnIcon;
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.itemRowCount - 1;
			
			Bind(viewModel, vm => vm.forceReset, ForceReset);
			Bind(viewModel, vm => vm.itemChanged, ItemChanged);
			
			Bind(lblProgressName, viewModel, vm => vm.progressName);
			Bind(lblProgressTime, viewModel, vm => vm.progressTime);
			Bind(viewModel, vm => vm.progress, UpdateProgress);
			Bind(viewModel, vm => vm.researchInProgress, UpdateResearchInProgress);
			UpdateResearchInProgress();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
			
			if (viewModel.scrollToRow > 0)
			{
				StartCoroutine(Scroll());
			}
		}
		
		/// <summary>
		/// Waits scrollDelayWhenHighlight seconds, then springs the list's parent panel to
		/// scrollToRow * scrollFactor; for example, row 2 with the default factor of 120 gives an
		/// offset of 240.
		/// </summary>
		private IEnumerator Scroll()
		{
			yield return new WaitForSeconds(scrollDelayWhenHighlight);
			SpringPanel.Begin(
				wrapContent.transform.parent.gameObject,
				new Vector3(0f, viewModel.scrollToRow * scrollFactor),
				35f
			);
		}

		private void UpdateProgress()
		{
			sptProgress.fillAmount = viewModel.progress;
		}

		private void UpdateResearchInProgress()
		{
			progress.SetActive(viewModel.researchInProgress);
		}

		/// <summary>
		/// Fills pooled row wrapIndex with data row realIndex; positions outside 0..itemRowCount-1
		/// are skipped, and that row keeps its current content.
		/// </summary>
		private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
		{
			var inView = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
			if (inView)
			{
				battleshipRowViewList[wrapIndex].UpdateContent(viewModel.itemVMRowList[realIndex], realIndex);
			}
		}
		
		/// <summary>
		/// Keeps scroll position and row order: each pooled row keeps its current rowIndex and is
		/// refreshed in place. A row whose index is no longer in itemVMRowList is cleared with
		/// (null, -1).
		/// </summary>
		private void ItemChanged()
		{
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.itemRowCount - 1;

			for (var i = 0; i < battleshipRowViewList.Count; i++)
			{
				var index = battleshipRowViewList[i].rowIndex;
				if (index >= 0 && index < viewModel.itemVMRowList.Count)
				{
					battleshipRowViewList[i].UpdateContent(viewModel.itemVMRowList[index], index);
				}
				else
				{
					battleshipRowViewList[i].UpdateContent(null, -1);
				}
			}
			
			// This scroll and the one in ForceReset run even when scrollToRow is 0, which springs
			// the list back to an offset of 0.
			StartCoroutine(Scroll());
		}

		private void ForceReset()
		{
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.itemRowCount - 1;

			// Pooled row i gets data row i. For example, with 4 pooled rows and 2 data rows, rows
			// 2 and 3 are cleared; after that the list rebuilds its content from the new range.
			for (var i = 0; i < battleshipRowViewList.Count; i++)
			{
				if (i < viewModel.itemVMRowList.Count)
				{
					battleshipRowViewList[i].UpdateContent(viewModel.itemVMRowList[i], i);
				}
				else
				{
					battleshipRowViewList[i].UpdateContent(null, -1);
				}
			}
			
			wrapContent.ForceResetContent();
			StartCoroutine(Scroll());
		}
	}
}
