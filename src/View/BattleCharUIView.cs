/*
 * Draws the battle overlay for one character: HP and sh fill bars, a fleet number icon, and a look
 * that depends on class and team. Start attaches the overlay to the matching BattleCharView
 * through UIFollowObject and calls ChangeVM. ChangeVM clears bindings, stores the view model,
 * binds its properties to the update methods, then runs those methods once so the bars show
 * current values. UpdateHP and UpdateShowUI switch the whole game object on or off, while
 * UpdateState and NoPlayer switch only GO_panel.
 */
using ViewModel;
using System;
using UnityEngine;
namespace View {
    [View("05_Prefabs/UI/Battle/battle char ui")]
    public class BattleCharUIView : UIView {
        public ViewModel.BattleCharUIVM viewModel {
            get {
                return (ViewModel.BattleCharUIVM) base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }
        [SerializeField]
        private UISprite sprite_hp_bg;
        [SerializeField]
        private UISprite sprite_hp;
        [SerializeField]
        private UISprite sprite_sh;
        [SerializeField]
        private UISprite sprite_fleetNo;
        [SerializeField]
        private GameObject GO_panel;
        protected override void Start() {
            base.Start();
            // Start passes the view model already set on the view into ChangeVM, so the bindings
            // are built once the object is live.
            ChangeVM(viewModel);
            UIFollowObject follow = GetComponent<UIFollowObject>();
            if (follow != null) {
                // Finds the BattleCharVM whose character is the very same object as this overlay's
                // character (reference equality, not value equality). Its view is cast to
                // BattleCharView, and the first entry of charViews becomes the follow target; this
                // lookup runs only when a UIFollowObject is on this object.
                BattleCharView view = ((BattleCharView) VMManager.ResolveSingle<BattleCharVM>(((Func<BattleCharVM, bool>) ((BattleCharVM e) => {
                    return object.ReferenceEquals(e.character, viewModel.character);
                }))).view);
                follow.target = view.charViews[0].transform;
            }
            // With OnEnable, NGUI recalculates these widgets' anchors when they are enabled rather
            // than on every frame.
            this.sprite_hp.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            this.sprite_sh.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            this.sprite_hp_bg.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        }
        public void NoPlayer() {
            // Hides only the panel, not the game object; the next ChangeVM call turns the panel
            // back on as its first step.
            this.GO_panel.SetActive(false);
        }
        public void ChangeVM(ViewModel.BattleCharUIVM battleCharacterUIVM) {
            // ChangeVM is public and is also called from Start, so it reactivates the panel and
            // clears earlier bindings before it stores and binds the new view model.
            this.GO_panel.SetActive(true);
            this.ClearAllBindings();
            this.viewModel = battleCharacterUIVM;
            ViewModel.BattleCharUIVM viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, int>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, int>>) (vm => vm.characterCurrentHP)), new EventDelegate.Callback(this.UpdateHP), false);
            viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, float>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, float>>) (vm => vm.shPercent)), new EventDelegate.Callback(this.UpdateSH), false);
            viewModel = this.viewModel;
            // characterMaxHP is bound twice, to UpdateHP and to UpdateSH, so a change of max HP
            // refreshes both bars.
            this.Bind<BattleCharUIVM, int>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, int>>) (vm => vm.characterMaxHP)), new EventDelegate.Callback(this.UpdateHP), false);
            viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, int>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, int>>) (vm => vm.characterMaxHP)), new EventDelegate.Callback(this.UpdateSH), false);
            viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, bool>>) (vm => vm.showUI)), new EventDelegate.Callback(this.UpdateShowUI), false);
            viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, Model.CharState>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, Model.CharState>>) (vm => vm.state)), new EventDelegate.Callback(this.UpdateState), false);
            viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, bool>>) (vm => vm.missed)), new EventDelegate.Callback(this.UpdateMissed), false);
            viewModel = this.viewModel;
            this.Bind<BattleCharUIVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, bool>>) (vm => vm.critted)), new EventDelegate.Callback(this.UpdateCritical), false);
            this.Bind<BattleCharUIVM, string>(this.sprite_fleetNo, this.viewModel, ((System.Linq.Expressions.Expression<Func<BattleCharUIVM, string>>) (vm => vm.fleetNoIcon)), false);
            // After binding, the HP, sh and showUI handlers run once so the widgets match the
            // current values without waiting for a change.
            this.VMChanged();
            this.UpdateHP();
            this.UpdateSH();
            this.UpdateShowUI();
            // Tank and BsTank share one background sprite, Speeder and BsSpeeder another, and
            // Ranger and BsRanger a third; any other class gets the default one.
            switch (viewModel.character.classType) {
                case Model.CharacterClass.Tank:
                case Model.CharacterClass.BsTank:
                    this.sprite_hp_bg.spriteName = "v8_battle_bg_hp_cv1";
                    break;
                case Model.CharacterClass.Speeder:
                case Model.CharacterClass.BsSpeeder:
                    this.sprite_hp_bg.spriteName = "v8_battle_bg_hp_ds1";
                    break;
                case Model.CharacterClass.Ranger:
                case Model.CharacterClass.BsRanger:
                    this.sprite_hp_bg.spriteName = "v8_battle_bg_hp_fg1";
                    break;
                default:
                    this.sprite_hp_bg.spriteName = "v8_battle_bg_hp_ms1";
                    break;
            }
            // TeamB gets a horizontally mirrored panel (x scale -1) and its own bar sprite; every
            // other team gets the other bar sprite.
            if (viewModel.character.team == Model.Team.TeamB) {
                this.GO_panel.transform.localScale = new Vector3(-1f, 1f, 1f);
                this.sprite_hp.spriteName = "v8_battle_bar_hp_e1";
            } else {
                this.sprite_hp.spriteName = "v8_battle_bar_hp_p1";
            }
        }
        private void UpdateMissed() {
        }
        private void UpdateCritical() {
        }
        private void UpdateHP() {
            // Fill is current HP over max HP, and a max of zero or less gives an empty bar instead
            // of a division by zero; for example, 50 of 200 gives 0.25.
            this.sprite_hp.fillAmount = ((this.viewModel.characterMaxHP <= 0) ? 0f : (((float) this.viewModel.characterCurrentHP) / ((float) this.viewModel.characterMaxHP)));
            // At zero HP the whole overlay turns off, and turns back on if HP rises above zero
            // while showUI is set.
            bool shouldShow = (this.viewModel.characterCurrentHP > 0) && this.viewModel.showUI;
            if (this.gameObject.activeSelf != shouldShow) {
                this.gameObject.SetActive(shouldShow);
            }
        }
        private void UpdateSH() {
            this.sprite_sh.fillAmount = this.viewModel.shPercent;
        }
        private void UpdateShowUI() {
            // Only showUI is checked here; UpdateHP adds the HP condition, so these two handlers
            // together decide whether the overlay is active.
            if (this.viewModel.showUI != this.gameObject.activeSelf) {
                this.gameObject.SetActive(this.viewModel.showUI);
            }
        }
        private void UpdateState() {
            // Dead and Leaving hide the panel, and any other state shows it again; the activeSelf
            // checks skip redundant SetActive calls, and the null checks cover a missing panel
            // reference.
            if ((this.viewModel.state == Model.CharState.Dead) || (this.viewModel.state == Model.CharState.Leaving)) {
                if ((this.GO_panel != null) && this.GO_panel.activeSelf) {
                    this.GO_panel.SetActive(false);
                }
            } else if ((this.GO_panel != null) && !this.GO_panel.activeSelf) {
                this.GO_panel.SetActive(true);
            }
        }
    }
}
