/*
 * Drives one skill button in the battle UI from a BtnSkillVM. Start binds the star, icon,
 * background, AP label and fleet number widgets, and wires the button click to the view model's
 * Skill with a click sound. It also binds HP, sh, status, showUI, destroyed and ready to handlers,
 * then runs each of them once. Whether the skill can be used is not bound: Update polls canUse
 * every frame through UpdateSkill, which enables or disables the button and switches the glow
 * objects.
 */
using Model;
using Service;
namespace View {
    using ViewModel;
    using System;
    using UnityEngine;
    [View("05_Prefabs/UI/Battle/btn skill")]
    public class BtnSkillView : UIView {
        public BtnSkillVM viewModel {
            get {
                return (BtnSkillVM) base.viewModel;
            }
            set {
                base.viewModel = value;
            }
        }
        [SerializeField]
        private UIButton btnSkill;
        [SerializeField]
        private UIButtonScale btnScale;
        [SerializeField]
        private UISprite sptHP;
        [SerializeField]
        private UISprite sptSH;
        [SerializeField]
        private UISprite sptIcon;
        [SerializeField]
        private UISprite sptBg;
        [SerializeField]
        private UISprite sptStar;
        [SerializeField]
        private UILabel lblAp;
        [SerializeField]
        private UISprite sptFleetNo;
        [SerializeField]
        private GameObject objGlow;
        [SerializeField]
        private GameObject confuseEffect;
        [SerializeField]
        private GameObject slowEffect;
        [SerializeField]
        private GameObject stunEffect;
        [SerializeField]
        private GameObject glowEffect;
        [SerializeField]
        private GameObject objDestroyed;
        protected override void Start() {
            base.Start();
            this.Bind<BtnSkillVM, string>(this.sptStar, this.viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, string>>) (vm => vm.star)), false);
            this.Bind<BtnSkillVM, string>(this.sptIcon, this.viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, string>>) (vm => vm.icon)), false);
            // sptIcon and sptBg are both bound to icon, so the background shows the same sprite as
            // the icon that fills with cooldown.
            this.Bind<BtnSkillVM, string>(this.sptBg, this.viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, string>>) (vm => vm.icon)), false);
            this.Bind<BtnSkillVM, string>(this.lblAp, this.viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, string>>) (vm => vm.ap)), true);
            this.Bind<BtnSkillVM, string>(this.sptFleetNo, this.viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, string>>) (vm => vm.fleetNoIcon)), false);
            this.Bind(this.btnSkill, new EventDelegate.Callback(this.viewModel.Skill), "07_sfx/sfx generic click");
            BtnSkillVM viewModel = this.viewModel;
            this.Bind<BtnSkillVM, float>(viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, float>>) (vm => vm.hpPercent)), new EventDelegate.Callback(this.UpdateHP), false);
            viewModel = this.viewModel;
            this.Bind<BtnSkillVM, float>(viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, float>>) (vm => vm.shPercent)), new EventDelegate.Callback(this.UpdateSH), false);
            viewModel = this.viewModel;
            this.Bind<BtnSkillVM, Model.StatusEffect>(viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, Model.StatusEffect>>) (vm => vm.status)), new EventDelegate.Callback(this.UpdateStatus), false);
            viewModel = this.viewModel;
            this.Bind<BtnSkillVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, bool>>) (vm => vm.showUI)), new EventDelegate.Callback(this.UpdateShowUI), false);
            viewModel = this.viewModel;
            this.Bind<BtnSkillVM, bool>(viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, bool>>) (vm => vm.destroyed)), new EventDelegate.Callback(this.UpdateDestroyed), false);
            viewModel = this.viewModel;
            this.Bind<BtnSkillVM, float>(viewModel, ((System.Linq.Expressions.Expression<Func<BtnSkillVM, float>>) (vm => vm.ready)), new EventDelegate.Callback(this.UpdateCoolDown), false);
            // The button's normal sprite is copied only once, here; later icon changes reach
            // sptIcon and sptBg through their bindings but not this property.
            this.btnSkill.normalSprite = this.viewModel.icon;
            this.UpdateSkill();
            this.UpdateCoolDown();
            this.UpdateHP();
            this.UpdateSH();
            this.UpdateShowUI();
            this.UpdateDestroyed();
            // OnEnable anchoring makes NGUI recalculate these widgets' anchors when they are
            // enabled instead of every frame.
            this.sptHP.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            this.sptSH.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            this.sptIcon.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            this.sptStar.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            // objGlow is switched off after the UpdateSkill call above. If canUse still holds, the
            // next Update turns it on again, because the button is already enabled and objGlow is
            // inactive.
            this.objGlow.SetActive(false);
        }
        private void UpdateCoolDown() {
            // ready is used directly as the icon's fill fraction, so a value of 0.5 draws half the
            // icon.
            this.sptIcon.fillAmount = this.viewModel.ready;
        }
        private void UpdateSkill() {
            bool canUse = this.viewModel.canUse;
            // CheckUltimateComboHint runs once per view instance, on the first evaluation where
            // canUse is true; the flag is not reset anywhere in this class.
            if (canUse && !this.checkedUlitmateCombo) {
                this.checkedUlitmateCombo = true;
                this.viewModel.CheckUltimateComboHint();
            }
            // This check must run before the button is enabled below. It catches the frame where
            // canUse turns true while the button is still disabled, and turns on glowEffect, which
            // nothing in this class turns off.
            if ((canUse && !this.btnSkill.isEnabled) && !this.glowEffect.activeSelf) {
                this.glowEffect.SetActive(true);
            }
            if (canUse) {
                if (!this.btnSkill.isEnabled) {
                    this.btnSkill.isEnabled = true;
                }
                if (!this.objGlow.activeSelf) {
                    this.objGlow.SetActive(true);
                }
            } else if (this.btnSkill.isEnabled) {
                this.btnSkill.isEnabled = false;
                if (this.objGlow.activeSelf) {
                    this.objGlow.SetActive(false);
                }
            }
        }
        private bool checkedUlitmateCombo;
        private void UpdateDestroyed() {
            this.objDestroyed.SetActive(this.viewModel.destroyed);
        }
        private void UpdateHP() {
            this.sptHP.fillAmount = this.viewModel.hpPercent;
        }
        private void UpdateSH() {
            this.sptSH.fillAmount = this.viewModel.shPercent;
        }
        private void UpdateStatus() {
            // stunned comes from its own view-model property, while confuse and slow are flag bits
            // of status; for example, a status with both Confuse and Slow set turns on both
            // effects.
            this.stunEffect.SetActive(this.viewModel.stunned);
            this.confuseEffect.SetActive((((int) (this.viewModel.status & Model.StatusEffect.Confuse)) > 0));
            this.slowEffect.SetActive((((int) (this.viewModel.status & Model.StatusEffect.Slow)) > 0));
        }
        private void UpdateShowUI() {
            // When showUI is false the object is inactive, so Unity stops calling Update, and
            // UpdateSkill pauses until the button is shown again.
            this.gameObject.SetActive(this.viewModel.showUI);
        }
        private void Update() {
            this.UpdateSkill();
        }
    }
}
