/*
 * Adds a star sprite to the panel set up by PanelCreateView. After the base Start has run, the
 * sprite name is copied once from the view model.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// Upgrade equipment
    /// </summary>
    [ViewAttribute("05_Prefabs/UI/Farm/panel upgrade equipment")]
    public class PanelUpgradeEquipmentView : PanelCreateView
    {
        [SerializeField]
        private UISprite sptStar;

        public new ViewModel.PanelUpgradeEquipmentVM viewModel
        {
            get
            {
                return base.viewModel as ViewModel.PanelUpgradeEquipmentVM;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            // Copied once, not bound, so later changes to starSprite do not show.
            this.sptStar.spriteName = viewModel.starSprite;
        }

    }

}
