/*
 * Lets the player choose a new name through a PanelChangeNameVM: labels show item, gem, ownership
 * and current name text, the dice button fills the input with a random name from the view model,
 * and the use button runs the Change command. The use button is enabled only when the view model
 * allows a change and the typed name meets a minimum length that depends on whether it contains
 * Unicode characters; each edit also copies the trimmed text back into viewModel.userName.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/panel change name")]
    public class PanelChangeNameView : UIView
    {
        [SerializeField]
        private UILabel lblItemName;
        [SerializeField]
        private UILabel lblGem;
        [SerializeField]
        private UILabel labelUserName;
        [SerializeField]
        private UILabel lblYouhave;
        [SerializeField]
        private UIButton btnDice;
        [SerializeField]
        private UIButton btnUse;
        [SerializeField]
        private UIButton btnX;
        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private UIInput input;

        [SerializeField]
        private GameObject objBuyNUse;

        public PanelChangeNameVM viewModel
        {
            get { return (PanelChangeNameVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind<PanelChangeNameVM, string>(lblItemName, viewModel, vm => vm.itemName, true);
            Bind<PanelChangeNameVM, string>(lblYouhave, viewModel, vm => vm.youHave, true);
            Bind<PanelChangeNameVM, string>(lblGem, viewModel, vm => vm.gem, true);
            Bind<PanelChangeNameVM, string>(labelUserName, viewModel, vm => vm.userName, true);
            Bind<PanelChangeNameVM, string>(sptIcon, viewModel, vm => vm.icon);
            Bind(btnDice, RandomName);
            Bind(btnUse, viewModel.Change);
            Bind<PanelChangeNameVM, bool>(viewModel, vm => vm.canChange, UpdateBtnUse);
            Bind(btnX, viewModel.FadeOutNClose, "07_sfx/sfx generic cancel");
            Bind(input, "onChange", NameChanged);
            Bind<PanelChangeNameVM, bool>(objBuyNUse, viewModel, vm => vm.buyNuse);


            UpdateBtnUse();

            AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn);
        }

        /// <summary>
        /// Unicode names need at least 2 characters and are capped at 8, other names need 3 and are
        /// capped at 15: "ab" leaves the button disabled, "abc" enables it if canChange is true.
        /// The new limit is set after the check, so it governs further typing.
        /// </summary>
        private void NameChanged()
        {
            if (Helpers.ContainsUnicodeCharacter(input.value))
            {
                btnUse.isEnabled = input.value.Length >= 2 && viewModel.canChange;
                input.characterLimit = 8;
            }
            else
            {
                btnUse.isEnabled = input.value.Length >= 3 && viewModel.canChange;
                input.characterLimit = 15;
            }
            viewModel.userName = input.value.Trim();
        }

        /// <summary>
        /// Same length rule as NameChanged, but without touching the character limit; it runs once
        /// at start and whenever canChange changes.
        /// </summary>
        private void UpdateBtnUse()
        {
            if (Helpers.ContainsUnicodeCharacter(input.value))
            {
                btnUse.isEnabled = input.value.Length >= 2 && viewModel.canChange;
            }
            else
            {
                btnUse.isEnabled = input.value.Length >= 3 && viewModel.canChange;
            }
        }

        /// <summary>
        /// UpdateLabel refreshes the shown text after the input value is set from code.
        /// </summary>
        private void RandomName()
        {
            input.value = viewModel.RandomName();
            input.UpdateLabel();
        }
    }
}
