/*
 * Shows an open-world character's name, detail text and HP bar, attached to the character's avatar
 * through a UIFollowObject. Start binds the labels and HP, points the follower at the avatar
 * view's transform, and hides the detail box and the cancel button. Update swaps between the
 * on-screen widgets and the off-screen marker whenever the follower reports a change.
 */
using ViewModel;
using System;
using UnityEngine;
namespace View {
    [View("05_Prefabs/UI/OpenWorld/char ui")]
    public class CharUIVIew : UIView {
        public CharUIVM viewModel {
            get {
                return (CharUIVM) base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }
        [SerializeField]
        private UILabel lblName;
        [SerializeField]
        private UISprite sptHp;
        [SerializeField]
        private UISprite sptOutOfScreen;
        [SerializeField]
        private GameObject onScrrenUI;
        [SerializeField]
        private UIFollowObject follow;
        [SerializeField]
        private UIButton btnMenu;
        [SerializeField]
        private UIButton btnCancel;
        [SerializeField]
        private UIButton btnFollow;
        [SerializeField]
        private UIButton btnFight;
        [SerializeField]
        private GameObject detail;
        [SerializeField]
        private UILabel lblDetail;
        protected override void Start() {
            base.Start();
            this.Bind<CharUIVM, string>(this.lblName, this.viewModel, ((System.Linq.Expressions.Expression<Func<CharUIVM, string>>) (vm => vm.name)), true);
            this.Bind<CharUIVM, string>(this.lblDetail, this.viewModel, ((System.Linq.Expressions.Expression<Func<CharUIVM, string>>) (vm => vm.detail)), true);
            this.Bind<CharUIVM, int>(this.viewModel, ((System.Linq.Expressions.Expression<Func<CharUIVM, int>>) (vm => vm.currentHp)), new EventDelegate.Callback(this.UpdateHP), false);
            this.follow.target = this.viewModel.worldAvatarVm.view.transform;
            this.Bind<CharUIVM, bool>(this.viewModel, ((System.Linq.Expressions.Expression<Func<CharUIVM, bool>>) (vm => vm.focus)), new EventDelegate.Callback(this.UpdateFocus), false);
            this.detail.SetActive(false);
            this.btnCancel.gameObject.SetActive(false);
        }
        private void UpdateHP() {
            // A max of zero or less gives an empty bar; otherwise, 30 of 120 gives 0.25. Only
            // currentHp is bound, so a change of maxHp alone does not redraw the bar.
            this.sptHp.fillAmount = ((this.viewModel.maxHp <= 0) ? 0f : (((float) this.viewModel.currentHp) / ((float) this.viewModel.maxHp)));
        }
        private void UpdateFocus() {
        }
        private bool offScreenNow;
        private void Update() {
            // The cached flag starts false, so widgets are touched only when the follower's state
            // differs from it; while the follower stays on screen from the start, the prefab's own
            // state is kept.
            if (this.offScreenNow != this.follow.offScreenNow) {
                this.sptOutOfScreen.enabled = this.follow.offScreenNow;
                this.onScrrenUI.SetActive(!this.follow.offScreenNow);
                this.offScreenNow = this.follow.offScreenNow;
            }
        }
    }
}
