/*
 * Runs the garage panel, which lists ships for repair with a normal and an instant build. Start
 * binds labels and buttons to PanelGarageVM. For each show or enable flag it binds a handler and
 * then calls that handler at once, so the current state is applied. Ships appear in a recycled
 * wrap list that maps pooled buttons to entries of itemVMList, sized by itemCount. The progress
 * bar's visibility and fill come from the view model, and the panel fades in at the end of Start.
 */
using UnityEngine;
using System.Collections.Generic;

namespace View
{
	[ViewAttribute("05_Prefabs/UI/Farm/panel garage")]
	public class PanelGarageView : UIView
	{
		[SerializeField]
		private UILabel lblInstantBuild;
		[SerializeField]
		private UILabel lblGem;
		[SerializeField]
		private UILabel lblBuild, lblTime, lblMoney, lblRes1, lblRes2, lblRes3;
		[SerializeField]
		private UILabel lblProgressDesc, lblProgressTime, lblMinorTitle;
		
		[SerializeField]
		private UIButton btnClose;
		[SerializeField]
		private UIButton cancelButton;
		[SerializeField]
		private UIButton btnBuildInstant;
		[SerializeField]
		private UIButton btnBuild;
		[SerializeField]
		private UIButton btnAddMoney;
		[SerializeField]
		private UIButton btnAddRes1, btnAddRes2, btnAddRes3;
		[SerializeField]
		private UIButton btnSpeedup;
		[SerializeField]
		private UIButton btnCancel;
		[SerializeField]
		private UISprite sptProgress;
		
		[SerializeField]
		private UIWrapContentMF wrapContent;
		[SerializeField]
		private List<BtnShipRepairView> btnViewList;
		[SerializeField]
		private GameObject progress;
		[SerializeField]
		private UIButton btnSelectAll;
		[SerializeField]
		private UIButton btnClearAll;
		
		public new ViewModel.PanelGarageVM viewModel
		{
			get
			{
				return (ViewModel.PanelGarageVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}
		
		protected override void Start()
		{
			base.Start();
			this.Bind(lblInstantBuild, viewModel, vm => vm.instantBuild, true);
			this.Bind(lblGem, viewModel, vm => vm.gem, true);
			this.Bind(lblBuild, viewModel, vm => vm.build, true);
			this.Bind(lblTime, viewModel, vm => vm.time, true);
			this.Bind(lblMoney, viewModel, vm => vm.money, true);
			this.Bind(lblRes1, viewModel, vm => vm.res1, true);
			this.Bind(lblRes2, viewModel, vm => vm.res2, true);
			this.Bind(lblRes3, viewModel, vm => vm.res3, true);
			this.Bind(lblMinorTitle, viewModel, vm => vm.minorTitle, true);
			this.Bind(lblProgressDesc, viewModel, vm => vm.progressDesc, true);
			this.Bind(lblProgressTime, viewModel, vm => vm.progressTime, true);
			
			// The close binding also takes a sound path and calls FadeOutNClose rather than a
			// plain close.
			base.Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			base.Bind(cancelButton, viewModel.Cancel);
			base.Bind(btnBuildInstant, viewModel.BuildInstant);
			base.Bind(btnBuild, viewModel.Build);
			base.Bind(btnAddMoney, viewModel.AddMoney);
			base.Bind(btnAddRes1, viewModel.AddRes1);
			base.Bind(btnAddRes2, viewModel.AddRes2);
			base.Bind(btnAddRes3, viewModel.AddRes3);
			base.Bind(btnSpeedup, viewModel.Speedup);
			base.Bind(btnCancel, viewModel.Cancel);
			base.Bind(btnSelectAll, viewModel.SelectAll);
			base.Bind(btnClearAll, viewModel.ClearAll);

			// Each handler is called right after it is bound, so the panel starts in the view
			// model's current state rather than the prefab's.
			this.Bind(viewModel, vm => vm.displayMoneyBtn, UpdateMoneyBtn);
			UpdateMoneyBtn();
			
			this.Bind(viewModel, vm => vm.displayRes1Btn, UpdateRes1Btn);
			UpdateRes1Btn();		

			this.Bind(viewModel, vm => vm.displayRes2Btn, UpdateRes2Btn);
			UpdateRes2Btn();			

			this.Bind(viewModel, vm => vm.displayRes3Btn, UpdateRes3Btn);
			UpdateRes3Btn();
			
			this.Bind(viewModel, vm => vm.hasShipToRepair, UpdateRepairBtn);
			UpdateRepairBtn();
			
			this.Bind(viewModel, vm => vm.displayProgress, UpdateDisplayProgress);
			UpdateDisplayProgress();
			
			this.Bind(viewModel, vm => vm.progress, UpdateProgress);
			UpdateProgress();
			
			// The wrap list range comes from itemCount: itemCount 6 gives indexes 0 to 5, and
			// itemCount 0 gives maxIndex -1, so no entry passes UpdateBtnIcon's check. itemVMList
			// must hold at least itemCount entries.
			this.Bind(viewModel, vm => vm.itemVMList, UpdateItems);
			wrapContent.onInitializeItem = UpdateBtnIcon;
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.itemCount-1;
			
			// The fade-in is added last, after all bindings are in place, with 0.15 passed for
			// both timing values.
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
		}

		/// <summary>
		/// Only maxIndex is recomputed here; minIndex stays at the 0 set in Start before the list
		/// is rebuilt.
		/// </summary>
		private void UpdateItems()
		{
			wrapContent.maxIndex = viewModel.itemCount-1;
			wrapContent.ForceResetContent();
		}
		
		/// <summary>
		/// fillAmount runs from 0 to 1, so progress is a fraction; 0.25 fills a quarter of the
		/// sprite.
		/// </summary>
		private void UpdateProgress()
		{
			sptProgress.fillAmount = viewModel.progress;
		}
		
		private void UpdateDisplayProgress()
		{
			progress.SetActive(viewModel.displayProgress);
		}
		
		/// <summary>
		/// wrapIndex picks the pooled button view and realIndex picks the item entry; realIndex
		/// values outside the wrap range update nothing.
		/// </summary>
		private void UpdateBtnIcon(GameObject go, int wrapIndex, int realIndex)
		{
			bool inScreen = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
			if (inScreen)
			{	
				btnViewList[wrapIndex].viewModel.UpdateContent( viewModel.itemVMList[realIndex]);
			}
		}

		private void UpdateMoneyBtn()
		{
			btnAddMoney.gameObject.SetActive(viewModel.displayMoneyBtn);
		}
		
		private void UpdateRes1Btn()
		{
			btnAddRes1.gameObject.SetActive(viewModel.displayRes1Btn);
		}		

		private void UpdateRes2Btn()
		{
			btnAddRes2.gameObject.SetActive(viewModel.displayRes2Btn);
		}			

		private void UpdateRes3Btn()
		{
			btnAddRes3.gameObject.SetActive(viewModel.displayRes3Btn);
		}	
		
		/// <summary>
		/// Both build buttons are enabled or disabled together, depending on whether there is a
		/// ship to repair.
		/// </summary>
		private void UpdateRepairBtn()
		{
			btnBuild.isEnabled = viewModel.hasShipToRepair;
			btnBuildInstant.isEnabled = viewModel.hasShipToRepair;
		}		
	}
}
