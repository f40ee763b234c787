/*
 * Draws a crew slot button that either shows a crew member's star, icon and star background or
 * shows an empty placeholder, depending on the view model's isEmpty flag. Start binds the sprites,
 * the click action and the optional level label, then hooks UpdateIsEmpty to isEmpty and runs it
 * once so the first state is applied.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/SubMap/btn deploy crew")]
    public class BtnDeployCrewView : UIView
    {
        public ViewModel.BtnDeployCrewVM viewModel
        {
            get { return (ViewModel.BtnDeployCrewVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField] UIButton btnDeployCrew;
        [SerializeField] UISprite sptCrewStar;
        [SerializeField] UISprite sprtCrewIcon;
        [SerializeField] UISprite sptEmpty;
        [SerializeField] UISprite sptStarBg;
        [SerializeField] UILabel lblLevel;

        protected override void Start()
        {
            base.Start();

            Bind(sptCrewStar, viewModel, vm => vm.crewStar);
            Bind(sprtCrewIcon, viewModel, vm => vm.crewIcon);
            // A click calls DeployCrew on the view model and plays the given click sound.
            Bind(btnDeployCrew, viewModel.DeployCrew, "07_sfx/sfx generic click");

            Bind(viewModel, vm => vm.isEmpty, UpdateIsEmpty);

            // The level label is optional in the prefab, so it is only bound when assigned.
            if (lblLevel != null)
            {
                Bind(lblLevel, viewModel, vm => vm.level, true);
            }
            UpdateIsEmpty();
        }

        /// <summary>
        /// The empty placeholder is shown exactly when isEmpty is true and the other three sprites
        /// exactly when it is false, so the slot never shows both at once.
        /// </summary>
        void UpdateIsEmpty()
        {
            sptCrewStar.gameObject.SetActive(!viewModel.isEmpty);
            sprtCrewIcon.gameObject.SetActive(!viewModel.isEmpty);
            sptEmpty.gameObject.SetActive(viewModel.isEmpty);
            sptStarBg.gameObject.SetActive(!viewModel.isEmpty);
        }
    }
}
