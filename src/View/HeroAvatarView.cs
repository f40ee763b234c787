/*
 * Ties the hero's name label and a zoomed-in object to the view model: the label follows the hero
 * binding through UpdateHero, and the object follows isZoomedIn.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    /// <summary>
    /// The hero's ship shown during hero creation; it follows the view model's hero and zoom.
    /// </summary>
    [View("05_Prefabs/UI/HeroCreate/Hero Avatar")]
    public class HeroAvatarView : BaseView
    {
        [SerializeField]
        private UILabel lblName;
        [SerializeField]
        private GameObject zoomedIn;

        public new HeroAvatarVM viewModel
        {
            get { return (HeroAvatarVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(viewModel, vm => vm.hero, UpdateHero);
            Bind(zoomedIn, viewModel, vm => vm.isZoomedIn);
            // Fills the label at once instead of waiting for the hero binding to report a change.
            UpdateHero();
        }

        private void UpdateHero()
        {
            // The label is optional; with no hero the name shows as empty.
            if (lblName != null)
            {
                lblName.text = viewModel.hero != null ? viewModel.hero.character.name : string.Empty;
            }
        }
    }
}
