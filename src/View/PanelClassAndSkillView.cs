/*
 * Runs the class-and-skill panel. It shows a selected skill's details, five equipped skill slots,
 * four class icons, and two scrolling lists of class-skill buttons and skill rows, split across a
 * class page and a skill page. Start binds the labels and wires both UIWrapContentMF lists to the
 * model's collections. It also subscribes to onSkillUpdated and onPageChanged and parents the four
 * class icon views under their areas. OnMySkillUpdated refreshes the slots and both lists from the
 * model, and OnPageChanged leaves exactly one page active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Panel Class and Skill")]
	public class PanelClassAndSkillView: UIView
	{
		[SerializeField] UITexture texSkillIcon;
		[SerializeField] UILabel lblSkillName;
		[SerializeField] UILabel lblSkillType;
		[SerializeField] UILabel lblInfo;
		[SerializeField] UILabel lblLv;
		/// <summary>
		/// Every label in this array binds to the same skillSortType value, so all of them show the
		/// same text.
		/// </summary>
		[SerializeField] UILabel[] lblSortType;
		[SerializeField] UIButton btnClassSort;
		[SerializeField] UIButton btnChangeClass;
		[SerializeField] UIButton btnUpgrade;
		[SerializeField] UIButton btnSkillSort;
		[SerializeField] SkillIconView mySkill1;
		[SerializeField] SkillIconView mySkill2;
		[SerializeField] SkillIconView mySkill3;
		[SerializeField] SkillIconView mySkill4;
		[SerializeField] SkillIconView mySkill5;
		[SerializeField] UIButton btnClass;
		[SerializeField] UIButton btnSkill;

		// class tab
		[SerializeField] UIWrapContentMF wrapContentClass;
		[SerializeField] List<ClassSkillButtonView> classSkillBtnViewList;
		// skill tab
		[SerializeField] UIWrapContentMF wrapContentSkill;
		[SerializeField] List<SkillRowView> skillIconRowList;

		[SerializeField] GameObject classPages;
		[SerializeField] GameObject skillPages;
		/// <summary>
		/// Needs at least four entries, because Start parents the class icon views under indexes 0
		/// to 3.
		/// </summary>
		[SerializeField] Transform[] classIconAreas;

		/// <summary>
		/// Filled in Start from the views of the model's class1 to class4 objects, not from
		/// serialized references.
		/// </summary>
		ClassIconView classIconView1;
		ClassIconView classIconView2;
		ClassIconView classIconView3;
		ClassIconView classIconView4;

		public new ViewModel.PanelClassAndSkillVM viewModel{
			get{ return (ViewModel.PanelClassAndSkillVM)base.viewModel; }
			set{ base.viewModel = value; }
		}

		// Use this for initialization
		override protected void Start() {
			base.Start ();

			this.Bind (texSkillIcon, viewModel, x => x.skillIcon);
			this.Bind (lblSkillName, viewModel, x => x.skillName);
			this.Bind (lblSkillType, viewModel, x => x.skillType);
			this.Bind (lblInfo, viewModel, x => x.info);
			this.Bind (lblLv, viewModel, x => x.lv);
			for (int i = 0; i < lblSortType.Length; i++) {
				this.Bind (lblSortType [i], viewModel, x => x.skillSortType);
			}
			this.Bind (viewModel, x => x.changeClassEnable, OnChangeClassEnable);
			this.Bind (viewModel, x => x.upgradeSkillEnable, OnUpgradeSkillEnable);

			wrapContentClass.onInitializeItem = UpdateClassSkillBtn;
			wrapContentClass.minIndex = 0;
			// maxIndex is the last valid item index, so an empty list gives -1. That is below
			// minIndex, so no realIndex passes the check in UpdateClassSkillBtn.
			wrapContentClass.maxIndex = viewModel.csbVMListForDisplay.Count-1;

			wrapContentSkill.onInitializeItem = UpdateBtnSkill;
			wrapContentSkill.minIndex = 0;
			wrapContentSkill.maxIndex = viewModel.skillIconVMRowList.Count-1;

			viewModel.onSkillUpdated += ()=>{
				OnMySkillUpdated();
			};

			viewModel.onPageChanged += () =>{
				OnPageChanged();
			};

			// The class views come from the model's class1 to class4 objects, so those views must
			// exist when Start runs.
			classIconView1 = viewModel.class1.view.GetComponent<ClassIconView> ();
			classIconView2 = viewModel.class2.view.GetComponent<ClassIconView> ();
			classIconView3 = viewModel.class3.view.GetComponent<ClassIconView> ();
			classIconView4 = viewModel.class4.view.GetComponent<ClassIconView> ();
			Helpers.SetParent (classIconView1.transform, classIconAreas [0], true, true, true, false);
			Helpers.SetParent (classIconView2.transform, classIconAreas [1], true, true, true, false);
			Helpers.SetParent (classIconView3.transform, classIconAreas [2], true, true, true, false);
			Helpers.SetParent (classIconView4.transform, classIconAreas [3], true, true, true, false);

			// Runs after all subscriptions so the first frame matches the model. The class page is
			// shown first whatever currentPage holds.
			OnMySkillUpdated ();
			OnShowClass ();
			OnChangeClassEnable ();
			OnUpgradeSkillEnable ();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f, null);
		}

		void Update(){
		}

		void UpdateClassSkillBtn(GameObject go, int wrapIndex, int realIndex)
		{
			// wrapIndex picks the pooled button and realIndex the model entry. With 10 entries,
			// realIndex 12 falls outside 0..9, and the pooled button keeps its old content.
			bool valid = realIndex >= wrapContentClass.minIndex && realIndex <= wrapContentClass.maxIndex;
			if (valid) {
				classSkillBtnViewList [wrapIndex].ChangeVM (viewModel.csbVMListForDisplay [realIndex]);
			}
		}

		void UpdateBtnSkill(GameObject go, int wrapIndex, int realIndex)
		{
			// Same range check for skill rows; wrapIndex must also lie within skillIconRowList.
			bool valid = realIndex >= wrapContentSkill.minIndex && realIndex <= wrapContentSkill.maxIndex;
			if (valid) {
				skillIconRowList [wrapIndex].UpdateContent (viewModel.skillIconVMRowList[realIndex]);
			}
		}

		void OnPageChanged()
		{
			switch (viewModel.currentPage) {
			case 0:
				OnShowClass ();
				break;
			case 1:
				OnShowSkill ();
				break;
			default:
				break;
			}
		}

		void OnShowClass()
		{
			// Hiding both pages first guarantees that only the requested page is active after each
			// switch.
			HidePages ();
			classPages.SetActive (true);
		}

		void OnShowSkill()
		{
			HidePages ();
			skillPages.SetActive (true);
		}

		void HidePages()
		{
			classPages.SetActive (false);
			skillPages.SetActive (false);
		}

		void OnMySkillUpdated(){
			mySkill1.ChangeVM (viewModel.mySkill1);
			mySkill2.ChangeVM (viewModel.mySkill2);
			mySkill3.ChangeVM (viewModel.mySkill3);
			mySkill4.ChangeVM (viewModel.mySkill4);
			mySkill5.ChangeVM (viewModel.mySkill5);

			// Recomputed on every update so the wrap range follows the row list's current count.
			wrapContentSkill.minIndex = 0;
			wrapContentSkill.maxIndex = viewModel.skillIconVMRowList.Count-1;

			// Only pooled rows that have a matching model entry are refreshed. Extra rows keep
			// their previous content, unlike the class buttons below, which receive null and hide.
			for (int i = 0; i < skillIconRowList.Count; i++) {
				if (i < viewModel.skillIconVMRowList.Count) {
					skillIconRowList [i].UpdateContent (viewModel.skillIconVMRowList[i]);
				}
			}

			wrapContentClass.minIndex = 0;
			wrapContentClass.maxIndex = viewModel.csbVMListForDisplay.Count-1;
			// For example, with 6 pooled buttons and 4 entries, buttons 0 to 3 get entries 0 to 3,
			// and buttons 4 and 5 get null, so ChangeVM hides them.
			for (int i = 0; i < classSkillBtnViewList.Count; i++) {
				if (i < viewModel.csbVMListForDisplay.Count) {
					classSkillBtnViewList [i].ChangeVM (viewModel.csbVMListForDisplay [i]);
				} else {
					classSkillBtnViewList [i].ChangeVM (null);
				}
			}
		}

		void OnChangeClassEnable()
		{
			// Follows the model flag through the binding in Start and the direct call at the end
			// of Start.
			btnChangeClass.isEnabled = viewModel.changeClassEnable;
		}

		void OnUpgradeSkillEnable()
		{
			btnUpgrade.isEnabled = viewModel.upgradeSkillEnable;
		}
	}
}
