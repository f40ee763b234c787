/*
 * Shows one crew update entry: Start binds four labels (troopToBattle, bsToBattle, medal count,
 * level) and two sprites (icon, star) to the matching view model properties.
 */
using UnityEngine;
using ViewModel;

namespace View
{
	[View("05_Prefabs/UI/Farm/crew update entry")]
	public class CrewUpdateEntryView : UIView
	{
        [SerializeField] UILabel lblTroopToBattle;
        [SerializeField] UILabel lblBsToBattle;
        [SerializeField] UILabel lblMedalCount;
        [SerializeField] UILabel lblLevel;

        [SerializeField] UISprite sptIcon;
        [SerializeField] UISprite sptStar;

		/// <summary>
		/// Re-types the base viewModel as CrewUpdateEntryVM; the getter casts, so a view model of
		/// another type set through the base throws an InvalidCastException on read.
		/// </summary>
		public new CrewUpdateEntryVM viewModel
		{
			get { return (CrewUpdateEntryVM)base.viewModel; }
			set { base.viewModel = value; }
		}

		protected override void Start()
		{
			base.Start();
			Bind (lblTroopToBattle,	viewModel, vm => vm.troopToBattle,	true);
			Bind (lblBsToBattle,		viewModel, vm => vm.bsToBattle,		true);
			Bind (lblMedalCount,		viewModel, vm => vm.medalCount,		true);
			Bind (lblLevel,		viewModel, vm => vm.level,		true);

            Bind(sptIcon,		viewModel, vm => vm.icon);
            Bind(sptStar,		viewModel, vm => vm.star);
        }
	}
}
