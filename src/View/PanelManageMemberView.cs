/*
 * Shows one alliance member's management panel. Name, grade text and grade icon are bound to
 * PanelManageMemberVM, and four buttons call its Close, SendMail, ChangeGrade and Remove.
 */
#pragma warning disable 0649
using System.Collections.Generic;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Alliance/panel manage member")]
	public class PanelManageMemberView : UIView
	{
		public new ViewModel.PanelManageMemberVM viewModel
		{
			get { return (ViewModel.PanelManageMemberVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		[SerializeField]
		private UILabel lblName;

		[SerializeField]
		private UILabel lblGrade;

		[SerializeField]
		private UIButton btnClose;
		
		[SerializeField]
		private UIButton btnSendMail;
		
		[SerializeField]
		private UIButton btnChangeGrade;
		
		[SerializeField]
		private UIButton btnRemove;
		
		[SerializeField]
		private UISprite sptGrade;

		protected override void Start()
		{
			base.Start();

			Bind(lblName, viewModel, vm => vm.name);
			Bind(lblGrade, viewModel, vm => vm.grade);
			Bind(sptGrade, viewModel, vm => vm.gradeIcon);
			
			Bind(btnClose, () => viewModel.Close(), "07_sfx/sfx generic click");
			Bind(btnSendMail, () => viewModel.SendMail(), "07_sfx/sfx generic click");
			Bind(btnChangeGrade, () => viewModel.ChangeGrade(), "07_sfx/sfx generic click");
			Bind(btnRemove, () => viewModel.Remove(), "07_sfx/sfx generic click");

			// Besides their click actions, the grade and remove buttons are enabled only while
			// changeGradeEnabled and kickoutEnabled are set, so the view model alone decides when
			// those two actions can be used.
			BindEnable(btnChangeGrade, viewModel, vm => vm.changeGradeEnabled);
			BindEnable(btnRemove, viewModel, vm => vm.kickoutEnabled);
		}
	}
}
