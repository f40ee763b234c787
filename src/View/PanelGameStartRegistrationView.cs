/*
 * Name entry panel for new players. The input field's text is trimmed, checked for length, and
 * written back to PanelGameStartRegistrationVM.userName on every change. That same check enables
 * or disables the Done button. Done can be reached from its button or from submitting the input.
 * The dice button fills the field with a name from the view model.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [ViewAttribute(@"05_Prefabs/UI/Login/Panel Game Start Registration")]
    public class PanelGameStartRegistrationView : UIView
    {
        [SerializeField]
        UILabel labelEnterName;
        [SerializeField]
        UILabel labelUserName;
        [SerializeField]
        UILabel labelUserNameDesc;
        [SerializeField]
        UIButton btnDice;
        [SerializeField]
        UIButton btnDone;
        [SerializeField]
        UIButton btnX;
        [SerializeField]
        UIInput Input_Registration;

        public new PanelGameStartRegistrationVM viewModel
        {
            get { return (PanelGameStartRegistrationVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        protected override void Start()
        {
            base.Start();

            Bind(btnDice, RandomName, "07_sfx/sfx generic click");
            Bind(btnDone, viewModel.Done, "07_sfx/sfx generic click");
            Bind(btnX, viewModel.X, "07_sfx/sfx generic click");

            // Submitting the input and tapping Done call the same command.
            Bind(Input_Registration, "onSubmit", viewModel.Done);
            Bind(Input_Registration, "onChange", RegisterInputChanged);
            
            // The stored name is written before the check, so the check sees that name and keeps it.
            Input_Registration.value = viewModel.userName;
            Input_Registration.UpdateLabel();
            RegisterInputChanged();
        }

        /// <summary>
        /// The rule depends on the trimmed text. If Helpers.ContainsUnicodeCharacter finds such a
        /// character, the name needs at least 2 characters and the field is capped at 8. Otherwise
        /// it needs at least 3 and is capped at 15. For example, "Al" with no such character has
        /// length 2, so Done is disabled, while "Alex" enables it. Leading and trailing spaces
        /// never count.
        /// </summary>
        void RegisterInputChanged()
        {
            var name = Input_Registration.value.Trim();
            if (Helpers.ContainsUnicodeCharacter(name))
            {
                btnDone.isEnabled = name.Length >= 2;
                Input_Registration.characterLimit = 8;
            }
            else 
            {
                btnDone.isEnabled = name.Length >= 3;
                Input_Registration.characterLimit = 15;
            } 
            // The view model receives the trimmed text, not the raw field value.
            viewModel.userName = name;
        }

        void RandomName()
        {
            // The field is set directly. UpdateLabel is then called so the displayed label shows
            // the new value.
            Input_Registration.value = viewModel.RandomName();
            Input_Registration.UpdateLabel();
        }
    }

}
