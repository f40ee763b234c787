/*
 * Shows one crew slot at headquarters. Start binds the text, star and icon sprites to a
 * BtnHqCrewVM and sends clicks to its HqCrew method. Two flags, isEmpty and unlocked, decide
 * together which sprites are visible. Each handler recomputes the visibility from both flags, so
 * the result does not depend on which flag changed first.
 */
using UnityEngine;
using ViewModel;

namespace View
{
    [View("05_Prefabs/UI/Farm/btn hq crew")]
    public class BtnHqCrewView : UIView
    {
        [SerializeField]
        private UILabel lblText;

        [SerializeField]
        private UIButton btnHqCrew;

        [SerializeField]
        private UISprite sptIcon;

        [SerializeField]
        private UISprite sptEmpty;

        [SerializeField]
        private UISprite sptCrewStar;

        [SerializeField]
        private UISprite sptCrewStarBg;

        /// <summary>
        /// This is read from the button in Start rather than set in the inspector. It turns the
        /// press-scale effect off while the slot is locked.
        /// </summary>
        private UIButtonScale btnScale;

        public BtnHqCrewVM viewModel
        {
            get
            {
                return (BtnHqCrewVM)base.viewModel;
            }
            set
            {
                base.viewModel = value;
            }
        }

        protected override void Start()
        {
            base.Start();
            this.Bind<BtnHqCrewVM, string>(this.lblText, this.viewModel, (BtnHqCrewVM vm) => vm.text, true);
            this.Bind<BtnHqCrewVM, string>(this.sptCrewStar, this.viewModel, (BtnHqCrewVM vm) => vm.crewStar, null, default(EventDelegate.Callback));
            this.Bind<BtnHqCrewVM, string>(this.sptIcon, this.viewModel, (BtnHqCrewVM vm) => vm.crewIcon, null, default(EventDelegate.Callback));
            this.Bind<BtnHqCrewVM, bool>(this.viewModel, (BtnHqCrewVM vm) => vm.isEmpty, new EventDelegate.Callback(this.UpdateIsEmpty));
            this.Bind<BtnHqCrewVM, bool>(this.viewModel, (BtnHqCrewVM vm) => vm.unlocked, new EventDelegate.Callback(this.UpdateUnlocked));
            this.Bind(this.btnHqCrew, new EventDelegate.Callback(this.viewModel.HqCrew), "07_sfx/sfx generic click");
            // This lookup must come before UpdateUnlocked below, which writes to btnScale.enabled.
            this.btnScale = this.btnHqCrew.GetComponent<UIButtonScale>();
            this.UpdateIsEmpty();
            this.UpdateUnlocked();
        }

        /// <summary>
        /// Visibility table: unlocked and filled shows the star and its background; unlocked and
        /// empty shows the empty sprite; locked hides all three along with the icon and turns off
        /// the scale effect.
        /// </summary>
        private void UpdateUnlocked()
        {
            this.sptCrewStar.gameObject.SetActive(!this.viewModel.isEmpty && this.viewModel.unlocked);
            this.sptCrewStarBg.gameObject.SetActive(!this.viewModel.isEmpty && this.viewModel.unlocked);
            this.sptEmpty.gameObject.SetActive(this.viewModel.isEmpty && this.viewModel.unlocked);
            this.sptIcon.gameObject.SetActive(this.viewModel.unlocked);
            this.btnScale.enabled = this.viewModel.unlocked;
        }

        /// <summary>
        /// This handles the same three sprites as UpdateUnlocked, but it leaves the icon and scale
        /// effect alone, because those depend only on unlocked.
        /// </summary>
        private void UpdateIsEmpty()
        {
            this.sptCrewStar.gameObject.SetActive(!this.viewModel.isEmpty && this.viewModel.unlocked);
            this.sptCrewStarBg.gameObject.SetActive(!this.viewModel.isEmpty && this.viewModel.unlocked);
            this.sptEmpty.gameObject.SetActive(this.viewModel.isEmpty && this.viewModel.unlocked);
        }
    }
}
