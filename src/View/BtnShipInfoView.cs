/*
 * Shows one ship as an info button, with name, level, power, icon and star. Each widget is bound
 * once in Start to a matching BtnShipInfoVM property.
 */
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/SubMap/btn ship info")]
	public class BtnShipInfoView : UIView
	{
        [SerializeField] UILabel lblName = null;
        [SerializeField] UILabel lblLevel = null;
        [SerializeField] UILabel lblPower = null;
        [SerializeField] UISprite sptIcon = null;
        [SerializeField] UISprite sptStar = null;
        [SerializeField] UISprite sptStarBg = null;

		public new BtnShipInfoVM viewModel {
			get { return (BtnShipInfoVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start ()
		{
			base.Start();

            Bind(lblName, viewModel, vm => vm.name, updateRegardless: true);
            Bind(lblLevel, viewModel, vm => vm.level, updateRegardless: true);
            Bind(lblPower, viewModel, vm => vm.power, updateRegardless: true);
            Bind(sptIcon, viewModel, vm => vm.icon);
            Bind(sptStar, viewModel, vm => vm.star);
            // Both the star sprite and its background follow the same hasStar flag, so they always
            // appear or disappear together.
            Bind(sptStarBg.gameObject, viewModel, vm => vm.hasStar);
            Bind(sptStar.gameObject, viewModel, vm => vm.hasStar);
		}
	}
}
