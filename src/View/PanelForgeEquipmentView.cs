/*
 * Drives the equipment forging panel. Start wires buttons, labels, visibility toggles and list
 * callbacks to PanelForgeEquipmentVM, then paints the initial state. Value rows appear in a
 * recycled wrap list whose onInitializeItem callback maps each pooled row to its view-model entry.
 * Modifier buttons are a fixed list filled in index order. Later changes to icon, rows or
 * modifiers on the view model go to UpdateIcon, UpdateRows and UpdateButtons.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace View
{
	[ViewAttribute("05_Prefabs/UI/Farm/panel forge equipmnet")]
	public class PanelForgeEquipmentView : UIView
	{
		[SerializeField]
		private UIButton btnClose;
		[SerializeField]
		private UIButton btnForge;
		[SerializeField]
		private UIWrapContentMF wrapContent;
		[SerializeField]
		private List<ValRowView> valRowList;
		[SerializeField]
		private List<BtnCfgModifierView> btnCfgModifierList;
		[SerializeField]
		private UILabel lblModifierCount;
		[SerializeField]
		private UILabel lblName;
		[SerializeField]
		private UILabel lblWeight;
		[SerializeField]
		private UISprite sptIcon;
		[SerializeField]
		private UILabel lblMoney, lblRes1, lblRes2, lblRes3;
		[SerializeField]
		private UIButton btnAddMoney;
		[SerializeField]
		private UIButton btnAddRes1, btnAddRes2, btnAddRes3;
		[SerializeField]
		private GameObject objHighlightSlot1, objHighlightSlot2, objHighlightSlot3;
		
		/// <summary>
		/// Typed access to the base view model; the cast assumes whatever was assigned is a
		/// PanelForgeEquipmentVM.
		/// </summary>
		public new ViewModel.PanelForgeEquipmentVM viewModel
		{
			get
			{
				return (ViewModel.PanelForgeEquipmentVM)base.viewModel;
			}
			set
			{
				base.viewModel = value;
			}
		}
		
		protected override void Start()
		{
			base.Start();
			base.Bind(btnClose, viewModel.Close);
			base.Bind(btnForge, viewModel.Forge);
			
			this.Bind(lblName, viewModel, vm => vm.name, true);
			this.Bind(lblModifierCount, viewModel, vm => vm.maxModifierCount, true);
			this.Bind(lblWeight, viewModel, vm => vm.weight, true);
			this.Bind(lblMoney, viewModel, vm => vm.money, true);
			this.Bind(lblRes1, viewModel, vm => vm.res1, true);
			this.Bind(lblRes2, viewModel, vm => vm.res2, true);
			this.Bind(lblRes3, viewModel, vm => vm.res3, true);
			base.Bind(btnAddMoney, viewModel.AddMoney);
			base.Bind(btnAddRes1, viewModel.AddRes1);
			base.Bind(btnAddRes2, viewModel.AddRes2);
			base.Bind(btnAddRes3, viewModel.AddRes3);
			
			this.Bind(viewModel, vm => vm.icon, UpdateIcon);
			this.Bind(viewModel, vm => vm.valRows, UpdateRows);
			this.Bind(viewModel, vm => vm.btnCfgModifiers, UpdateButtons);
			this.Bind(btnAddMoney.gameObject, viewModel, vm => vm.displayMoneyBtn);
			this.Bind(btnAddRes1.gameObject, viewModel, vm => vm.displayRes1Btn);
			this.Bind(btnAddRes2.gameObject, viewModel, vm => vm.displayRes2Btn);
			this.Bind(btnAddRes3.gameObject, viewModel, vm => vm.displayRes3Btn);
			this.Bind(objHighlightSlot1, viewModel, vm => vm.highlightSlot1);
			this.Bind(objHighlightSlot2, viewModel, vm => vm.highlightSlot2);
			this.Bind(objHighlightSlot3, viewModel, vm => vm.highlightSlot3);
			
			// The icon is painted once here, and the binding above handles later changes; the wrap
			// list bounds come from the current row count, so 4 rows give indexes 0 to 3.
			UpdateIcon();
			wrapContent.onInitializeItem = UpdateValRow;
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.valRows.Count - 1;
			// Modifier buttons are filled only after waiting for the next fixed update, not
			// straight away in Start.
			StartCoroutine(UpdateBtnCfg());
		}

		/// <summary>
		/// Re-reads the row count when the row list changes and forces the wrap list to rebuild; an
		/// empty list gives maxIndex -1, so no row passes UpdateValRow's range check.
		/// </summary>
		private void UpdateRows()
		{
			wrapContent.minIndex = 0;
			wrapContent.maxIndex = viewModel.valRows.Count - 1;
			wrapContent.ForceResetContent();
		}
		/// <summary>
		/// Fills modifier buttons by position. If the view model has fewer entries than there are
		/// buttons, the extra buttons keep their old content, and entries with no matching button
		/// are ignored.
		/// </summary>
		private void UpdateButtons()
		{
			for(int i = 0 ; i < btnCfgModifierList.Count; i++)
			{
				if(viewModel.btnCfgModifiers.Count > i)
				{
					btnCfgModifierList[i].viewModel.UpdateContent(viewModel.btnCfgModifiers[i]);
				}
			}
		}
		private IEnumerator UpdateBtnCfg()
		{
			yield return new WaitForFixedUpdate();
			UpdateButtons();
		}

		private void UpdateIcon()
		{
			if(viewModel.icon != string.Empty)
			{
				sptIcon.gameObject.SetActive(true);
				sptIcon.spriteName = viewModel.icon;
			}
			else
			{
				sptIcon.gameObject.SetActive(false);	
			}
		}
		
		/// <summary>
		/// The wrap list calls this for each pooled row: wrapIndex picks the row view and realIndex
		/// picks the data entry. Indexes outside minIndex..maxIndex are skipped, so with 3 rows a
		/// realIndex of 3 or -1 updates nothing.
		/// </summary>
		private void UpdateValRow(GameObject go, int wrapIndex, int realIndex)
		{
			bool inScreen = realIndex >= wrapContent.minIndex && realIndex <= wrapContent.maxIndex;
			if (inScreen)
			{
				valRowList[wrapIndex].viewModel.UpdateContent(viewModel.valRows[realIndex]);
			}
		}
	}
}
