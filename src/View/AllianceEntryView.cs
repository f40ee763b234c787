/*
 * Displays one alliance row. Start binds each label and both logo sprites to the matching property
 * of its AllianceEntryVM. It routes the search and apply buttons to the view model's Search and
 * Apply handlers with the generic click sound, and the apply button's enabled state follows the
 * view model's btnEnabled flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    [View("05_Prefabs/UI/Alliance/alliance entry")]
    public class AllianceEntryView : UIView
    {
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblMight;
        [SerializeField]
        UILabel lblGiftLevel;
        [SerializeField]
        UILabel lblDefaultLanguage;
        [SerializeField]
        UILabel lblPlayerCount;
        [SerializeField]
        UILabel lblBtnText;
        [SerializeField]
        UILabel lblRank;
        [SerializeField]
        UIButton btnSearch;
        [SerializeField]
        UIButton btnApply;
        [SerializeField]
        UISprite sptLogo;
        [SerializeField]
        UISprite sptLogoBg;

        /// <summary>
        /// Narrows the base view model to AllianceEntryVM; the cast in the getter throws if a view
        /// model of another type was assigned.
        /// </summary>
        public new ViewModel.AllianceEntryVM viewModel
        {
            get { return (ViewModel.AllianceEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            this.Bind(lblName, viewModel, vm => vm.name, true);
            this.Bind(lblMight, viewModel, vm => vm.might, true);
            this.Bind(lblGiftLevel, viewModel, vm => vm.giftLevel, true);
            this.Bind(lblDefaultLanguage, viewModel, vm => vm.defaultLanguage, true);
            this.Bind(lblPlayerCount, viewModel, vm => vm.playerCount, true);

			// The rank label may be left unassigned in the prefab, so it is bound only when
			// present; every other label is bound without a null check.
			if(lblRank != null)this.Bind(lblRank, viewModel, vm => vm.rank, true);

            this.Bind(lblBtnText, viewModel, vm => vm.btnText, true);
            this.Bind(sptLogo, viewModel, vm => vm.logo);
            this.Bind(sptLogoBg, viewModel, vm => vm.logoBg);

            Bind(btnSearch, viewModel.Search, "07_sfx/sfx generic click");
            Bind(btnApply, viewModel.Apply, "07_sfx/sfx generic click");
            this.BindEnable(btnApply, viewModel, vm => vm.btnEnabled);
        }
    }
}
