/*
 * Shows a panel for using a chosen number of stacked consumables. Its title, item name, time
 * reduced, icon text and icon each follow a view-model property. Close and cancel both run
 * FadeOutNClose, while Use runs Use. The slider is bound to the chosen stack and is rebuilt
 * whenever stackTotal changes.
 */
using UnityEngine;
using System.Linq.Expressions;

namespace View
{
	[View("05_Prefabs/UI/Global/panel accelerate stack")]
	public class PanelAccelerateStackView : UIView
	{
		[SerializeField] private UILabel lblTitle = null;
		[SerializeField] private UILabel lblConsumableTitle = null;
		[SerializeField] private UILabel lblTimeReduced = null;
		[SerializeField] private UILabel lblIconText = null;
		[SerializeField] private UIButton btnClose = null;
		[SerializeField] private UIButton btnUse = null;
		[SerializeField] private UIButton btnCancel = null;
		[SerializeField] private UISprite icon = null;
		[SerializeField] private UISliderCombo slider = null;


		public new ViewModel.PanelAccelerateStackVM viewModel
		{
			get { return (ViewModel.PanelAccelerateStackVM)base.viewModel;  }
			set { base.viewModel = value; }
		}


		
		protected override void Start()
		{
			base.Start();
			Bind(lblTitle, viewModel, vm => vm.title);
			Bind(lblConsumableTitle, viewModel, vm => vm.consumableTitle);
			Bind(lblTimeReduced, viewModel, vm => vm.timeReduced);
			Bind(lblIconText, viewModel, vm => vm.iconText);
			Bind(icon, viewModel, vm => vm.icon);
			Bind(btnClose, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(btnUse, viewModel.Use, "07_sfx/sfx generic click");
			Bind(btnCancel, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
			Bind(slider, viewModel, vm => vm.stack);
			// Rebuilding on stackTotal changes keeps the slider's range in step with the total.
			// The direct call below sets it up with the values present at Start.
			Bind(viewModel, vm => vm.stackTotal, UpdateSlider);
			UpdateSlider();
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, 0.15f, 0.15f);
		}


		private void UpdateSlider()
		{
			// Passes a fixed 1, the current total and the chosen stack, so each rebuild reads
			// fresh view-model values.
			slider.Setup(1, viewModel.stackTotal, viewModel.stack);
		}
	}
}
