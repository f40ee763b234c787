/*
 * Lets the player pick one of three tactics for the fleet type and side set in the inspector.
 * Start first pushes those settings into TacticChoiceVM through UpdateContent, then reads the
 * sprites and text keys it produces. Each choice button reports its fixed index and toggles the
 * drop-down. UpdateBtnToggle closes the drop-down when the view model reports it is no longer
 * extended.
 */
using Model;
using System.Linq.Expressions;
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Battle/tactic choice")]
    public class TacticChoiceView : UIView
    {
        [SerializeField] private UIButton btnCurrentChoice;
        [SerializeField] private UIButton[] btnChoices;
        [SerializeField] private CharacterClass fleetType;
        [SerializeField] private UISprite[] sptChoices;
        [SerializeField] private UISprite sptCurrentChoice;

        [SerializeField] private UIButtonToggle buttonToggle;
        [SerializeField] private UILabel[] lblButtonTexts;

        [SerializeField] private bool left = true;

        public new TacticChoiceVM viewModel
        {
            get { return (TacticChoiceVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            // Must come before the sprite and text loops, which read buttonSprites and buttonTexts
            // as shaped by this call.
            viewModel.UpdateContent(new TacticChoiceVM.Parameters() { shipType = fleetType, left = left });

            // bind button

            Bind(btnChoices[0], () => { viewModel.Choice(0); buttonToggle.Toggle(); }, "07_sfx/sfx generic click");
            // Each choice button passes its fixed index, 0 to 2, so btnChoices must have at least
            // three entries.
            Bind(btnChoices[1], () => { viewModel.Choice(1); buttonToggle.Toggle(); }, "07_sfx/sfx generic click");
            Bind(btnChoices[2], () => { viewModel.Choice(2); buttonToggle.Toggle(); }, "07_sfx/sfx generic click");

            Bind(viewModel, vm => vm.extended, UpdateBtnToggle);

            Bind(btnCurrentChoice, viewModel.Toggle, "07_sfx/sfx generic click");

            // The loop runs over btnChoices but indexes sptChoices and buttonSprites, so both need
            // at least as many entries as there are buttons.
            for (var i = 0; i < btnChoices.Length; i++)
                sptChoices[i].spriteName = viewModel.buttonSprites[i];

            // Texts are looked up once through Language.Get and are not bound, so later changes to
            // buttonTexts are not shown.
            for (var i = 0; i < lblButtonTexts.Length; i++)
                lblButtonTexts[i].text = Language.Get(viewModel.buttonTexts[i]);

            Bind(sptCurrentChoice, viewModel, vm => vm.currentSprite);
            // Read once at Start; later changes to unlocked do not reach the button here.
            btnCurrentChoice.isEnabled = viewModel.unlocked;
        }

        private void UpdateBtnToggle()
        {
            // Only closes the drop-down. Opening it is left to the Toggle calls.
            if (!viewModel.extended) buttonToggle.Hide();
        }

    }
}
