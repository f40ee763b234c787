/*
 * One selectable entry in the default-language list. Its label shows the view model's language,
 * and the GameObject of the tick sprite, rather than the sprite itself, is bound to tick. The
 * choose button calls Choose with a click sound.
 */
using UnityEngine;

namespace View
{
    [View("05_Prefabs/UI/Alliance/select default language entry")]
    public class SelectDefaultLanguageEntryView : UIView
    {
        #region Private Serialize Fields

        [SerializeField]
        private UILabel lblLanguage;

        [SerializeField]
        private UIButton btnChoose;

        [SerializeField]
        private UISprite sptTick;

        #endregion Private Serialize Fields

        #region Public Properties

        public new ViewModel.SelectDefaultLanguageEntryVM viewModel
        {
            get { return (ViewModel.SelectDefaultLanguageEntryVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        #endregion Public Properties

        #region Start / Update

        protected override void Start()
        {
            base.Start();

            Bind(lblLanguage, viewModel, vm => vm.language);
            Bind(sptTick.gameObject, viewModel, vm => vm.tick);
            Bind(btnChoose, viewModel.Choose, "07_sfx/sfx generic click");
        }

        #endregion Start / Update
    }
}
