/*
 * Shows one class as an icon with a name, experience text, class sprite and experience bar, plus
 * equipped and selected markers; clicking it calls the view model's Class action with a click
 * sound.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Equipment/Class Icon")]
	public class ClassIconView : UIView
	{
		[SerializeField]
		private UILabel lblName;

		[SerializeField]
		private UILabel lblExp;

		[SerializeField]
		private UIButton btnClass;

		[SerializeField]
		private UISprite sptExp;

		[SerializeField]
		private UISprite sptClass;

		[SerializeField]
		private GameObject equippedIcon;

		[SerializeField]
		private GameObject selectedIcon;
		
		public ClassIconVM viewModel { get { return (ClassIconVM)base.viewModel; } set { base.viewModel = value; } }

		public ClassIconView()
		{
			// for serialize
		}
		
		protected override void Start()
		{
			base.Start();
			
			this.Bind<ClassIconVM, string>(lblName, viewModel, vm => vm.name);
			this.Bind<ClassIconVM, string>(lblExp, viewModel, vm => vm.exp);
			this.Bind(btnClass, viewModel.Class, "07_sfx/sfx generic click");
			this.Bind<ClassIconVM, string>(sptClass, viewModel, vm => vm.classIcon);
			// These three drive a sprite fill and GameObject activity rather than text, so each
			// goes through its own handler.
			this.Bind<ClassIconVM, float>(viewModel, vm => vm.expFillAmount,	OnFillAmountChanged);
			this.Bind<ClassIconVM, bool>(viewModel, vm => vm.isEquipped,		OnIsEquippedChanged);
			this.Bind<ClassIconVM, bool>(viewModel, vm => vm.isSelected,		OnIsSelectedChanged);

			// Pushes the current values at start so the bar and markers match the view model.
			OnFillAmountChanged();
			OnIsEquippedChanged();
			OnIsSelectedChanged();
		}

		private void Update()
		{
		}

		private void OnFillAmountChanged()
		{
			// NGUI fill amounts run from 0 to 1, so expFillAmount is read as that fraction of the
			// bar.
			sptExp.fillAmount = viewModel.expFillAmount;
		}

		private void OnIsEquippedChanged()
		{
			equippedIcon.SetActive(viewModel.isEquipped);
		}

		private void OnIsSelectedChanged()
		{
			selectedIcon.SetActive(viewModel.isSelected);
		}
	}
}
