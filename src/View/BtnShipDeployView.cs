/*
 * Shows one ship as a deploy button: name, level, icon, star, a "/max" label and a slider for
 * choosing how many are selected. Start wires each widget to a property of BtnShipDeployVM, and
 * changes to max, iStar and the other bound properties are pushed into the widgets. UpdateStar and
 * UpdateMax also run once directly at the end of Start, so those widgets start out matching the
 * view model.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/SubMap/btn ship deploy")]
	public class BtnShipDeployView : UIView
	{
        [SerializeField] UILabel lblName = null;
        [SerializeField] UILabel lblLevel = null;
        [SerializeField] UISliderCombo slider = null;
        [SerializeField] UISprite sptIcon = null;
        [SerializeField] UISprite sptStar = null;
        [SerializeField] UISprite sptStarBg = null;
        [SerializeField] UILabel lblMax = null;

		public new BtnShipDeployVM viewModel {
			get { return (BtnShipDeployVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();

            Bind(lblName, viewModel, vm => vm.name, updateRegardless: true);
            Bind(lblLevel, viewModel, vm => vm.level, updateRegardless: true);

            // max is bound twice, here for the label and again below for the slider, so a new max
            // updates both.
            Bind(viewModel, vm => vm.max, UpdateMax);

            Bind(sptIcon, viewModel, vm => vm.icon);
			Bind(sptStar, viewModel, vm => vm.star);

            Bind(slider, viewModel, vm => vm.selected);
            Bind(viewModel, vm => vm.max, UpdateSlider);

            Bind(viewModel, vm => vm.iStar, UpdateStar);
            // Runs directly as well as through the binding, so the star widgets show the correct
            // state before iStar changes.
            UpdateStar();

            UpdateMax();
		}

        private void UpdateMax()
        {
            // For example, a max of 12 gives the text "/12".
            lblMax.text = string.Format("/{0}", viewModel.max);
        }

        private void UpdateSlider()
        {
            // The slider's range is 0 to max, and it keeps the current selected value. This runs
            // only when max changes.
            slider.Setup(0, viewModel.max, viewModel.selected);
        }

		private void UpdateStar()
        {
            // An iStar of 0 hides the level label and both star sprites. Any other value,
            // including a negative one, shows all three.
            if (viewModel.iStar == 0)
            {
                lblLevel.gameObject.SetActive(false);
                sptStar.gameObject.SetActive(false);
                sptStarBg.gameObject.SetActive(false);

            }
            else
			{
                lblLevel.gameObject.SetActive(true);
				sptStar.gameObject.SetActive(true);
				sptStarBg.gameObject.SetActive(true);
			}
        }
	}
}
