/*
 * Shows one fleet entry with an icon, level, count, star and HP bar, or hides itself when given no
 * FleetItemWithHpVM. ChangeVM clears old bindings, binds the view model, and runs UpdateHp,
 * UpdateDestroyed and UpdateStar once; a contentChanged change runs the same three again. UpdateHp
 * decides which of the HP bar, the count label and the star widgets are visible, while UpdateStar
 * only picks the star sprite.
 */
using Model;
using Service;
namespace View {
    using ViewModel;
    using System.Linq.Expressions;
    using System;
    using UnityEngine;
    [View("05_Prefabs/UI/Battle/fleet item with hp")]
    public class FleetItemWithHpView : UIView {
        public FleetItemWithHpVM viewModel {
            get {
                return (FleetItemWithHpVM) base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }
        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private UILabel lblLevel;
        [SerializeField]
        private UILabel lblCount;
        [SerializeField]
        private UISprite sptStar;
        [SerializeField]
        private UISprite sptStarBg;
        [SerializeField]
        private UISprite sptHp;
        [SerializeField]
        private GameObject hpRoot;
        [SerializeField]
        private GameObject lblDestroyed;
        protected override void Start() {
            base.Start();
            // With no view model at Start, nothing is bound and the object keeps its current
            // active state; a later ChangeVM call sets it up.
            if (this.viewModel != null) {
                this.ChangeVM(this.viewModel);
            }
        }
        public void ChangeVM(ViewModel.FleetItemWithHpVM myVM) {
            this.ClearAllBindings();
            // Bindings are cleared before the null check, so passing null detaches the old view
            // model and hides the whole object.
            if (myVM == null) {
                base.gameObject.SetActive(false);
                return;
            }
            base.gameObject.SetActive(true);
            this.viewModel = myVM;
            this.Bind<FleetItemWithHpVM, string>(this.lblLevel, this.viewModel, ((Expression<Func<FleetItemWithHpVM, string>>) (vm => vm.level)), true);
            this.Bind<FleetItemWithHpVM, string>(this.lblCount, this.viewModel, ((Expression<Func<FleetItemWithHpVM, string>>) (vm => vm.count)), true);
            FleetItemWithHpVM viewModel = this.viewModel;
            this.Bind<FleetItemWithHpVM, int>(viewModel, ((Expression<Func<FleetItemWithHpVM, int>>) (vm => vm.currentHp)), new EventDelegate.Callback(this.UpdateHp), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemWithHpVM, bool>(viewModel, ((Expression<Func<FleetItemWithHpVM, bool>>) (vm => vm.destroyed)), new EventDelegate.Callback(this.UpdateDestroyed), false);
            viewModel = this.viewModel;
            this.Bind<FleetItemWithHpVM, int>(viewModel, ((Expression<Func<FleetItemWithHpVM, int>>) (vm => vm.star)), new EventDelegate.Callback(this.UpdateStar), false);
            this.Bind<FleetItemWithHpVM, string>(this.sptIcon, this.viewModel, ((Expression<Func<FleetItemWithHpVM, string>>) (vm => vm.icon)), false);
            viewModel = this.viewModel;
            // contentChanged is not read as a value; any change of it just reruns the three update
            // methods.
            this.Bind<FleetItemWithHpVM, bool>(viewModel, ((Expression<Func<FleetItemWithHpVM, bool>>) (vm => vm.contentChanged)), new EventDelegate.Callback(this.UpdateContent), false);
            this.UpdateHp();
            this.UpdateDestroyed();
            this.UpdateStar();
            this.VMChanged();
        }
        private void UpdateContent() {
            this.UpdateHp();
            this.UpdateDestroyed();
            this.UpdateStar();
        }
        private void UpdateStar() {
            // The int star is cast to Model.Star, and ItemService supplies the sprite name for
            // that star.
            this.sptStar.spriteName = Service.ItemService.GetSpriteOfStar((Model.Star) this.viewModel.star);
        }
        private void UpdateHp() {
            // Without a star, only the count shows; with showCount, the count shows together with
            // the star. Otherwise the HP bar replaces the count, filled by current over total HP,
            // so 30 of 120 gives 0.25.
            if (!this.viewModel.hasStar) {
                this.hpRoot.SetActive(false);
                this.lblCount.gameObject.SetActive(true);
                this.sptStarBg.gameObject.SetActive(false);
                this.sptStar.gameObject.SetActive(false);
            } else if (this.viewModel.showCount) {
                this.hpRoot.SetActive(false);
                this.lblCount.gameObject.SetActive(true);
                this.sptStarBg.gameObject.SetActive(true);
                this.sptStar.gameObject.SetActive(true);
            } else {
                this.hpRoot.SetActive(true);
                this.lblCount.gameObject.SetActive(false);
                this.sptHp.fillAmount = (((float) this.viewModel.currentHp) / ((float) this.viewModel.totalHp));
                this.sptStarBg.gameObject.SetActive(true);
                this.sptStar.gameObject.SetActive(true);
            }
        }
        private void UpdateDestroyed() {
            this.lblDestroyed.gameObject.SetActive(this.viewModel.destroyed);
        }
    }
}
