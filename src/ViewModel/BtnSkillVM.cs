/*
 * Backs one battle skill button for a single ship. The constructor reads the ship, battle and
 * fleet number from a parameter bundle and derives the sprite names from them. It then ties the
 * ship's hit points, shield, state and status, and the battle's showUI flag, to update methods,
 * and seeds the percentages once. Those methods turn raw model numbers into 0–1 fractions for the
 * view, while canUse combines destroyed, stunned and an AI-service check to gate the ultimate.
 */
using System;
using Model;
using Model.Battle;
using Model.Character;
using Model.Game;
using Service;
using UnityEngine;
using View;
using ViewModel;
namespace ViewModel {
    [ViewModel(typeof(BtnSkillView))]
    public class BtnSkillVM : BaseVM 
	{
		private GShip _gShip;
		private GBattle _gBattle;
		
		private string _icon = "icon";
		private string _star = "v8_battle_star1" ;
		private string _ap = String.Empty;
		private string _fleetNoIcon = "v8_battle_ap1";

		private float _ready;
		private float _hpPercent;
		private float _shPercent;

		private StatusEffect _status;
		private bool _showUI;
		private bool _destroyed;

		private int _fleetNo;

		private UsrGameAccount acc;

		/// <summary>
		/// Needs a bundle holding a non-null gShip: UpdateContent must run first, because every
		/// line after it dereferences gShip and hands gBattle to a watcher.
		/// </summary>
		public BtnSkillVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<BtnSkillVM.Parameters>());
			}

			icon = gShip.usrShip.icon;
			// The star sprite is named from the ship's star count, so star 3 gives
			// v8_battle_star3.
			star = String.Format("v8_battle_star{0}", gShip.usrShip.star);
			// Ships without an ultimate keep the empty ap text and a ready value of 0, and get no
			// cooldown watcher.
			if (this.gShip.ultimateSkill != null) {
				this.ap = String.Format("{0}", gShip.ultimateSkill.skill.ap);
				// Reruns UpdateCoolDown on each coolDown change; ready = 1 − coolDown /
				// skill.cooldown, so coolDown 3 of 10 gives 0.7 and coolDown 0 gives 1.
				this.Bind<GSkill, float>(this.gShip.ultimateSkill, (GSkill s) => s.coolDown, () => this.UpdateCoolDown());
				this.UpdateCoolDown();
			}
			// Built after UpdateContent so fleetNo is already set; fleetNo 2 yields
			// battle_icon_bs2.
			this.fleetNoIcon = $"battle_icon_bs{fleetNo}";

			//Watchers
			this.Bind<GShip, int>(this.gShip, (GShip vm) => vm.currentHp, () => this.UpdateHP());
			this.Bind<GShip, int>(this.gShip, (GShip vm) => vm.shieldHp, () => this.UpdateSH());
			this.Bind<GShip, CharState>(this.gShip, (GShip vm) => vm.state, () => this.UpdateState());
			this.BindValue<GShip, StatusEffect>(this.gShip, (GShip c) => c.status, () => this.status);
			this.BindValue<GBattle, bool>(this.gBattle, (GBattle gb) => gb.showUI, () => this.showUI);
			this.UpdateHP(); //Initial Value; 	
			this.UpdateSH(); //Initial Value;
		}

		//Properties for UI
		public GShip gShip {
			get => this._gShip;
			set => base.SetProperty(ref this._gShip, value, (() => this.gShip));
		}

		public GBattle gBattle {
			get => this._gBattle;
			set => base.SetProperty(ref this._gBattle, value, (() => this.gBattle));
		}

		public string icon {
			get => this._icon;
			set => base.SetProperty(ref this._icon, value, (() => this.icon));
		}

		public string star {
			get => this._star;
			set => base.SetProperty(ref this._star, value, (() => this.star));
		}

		public string ap {
			get => this._ap;
			set => base.SetProperty<string>(ref this._ap, value, () => this.ap);
		}

		public string fleetNoIcon {
			get => this._fleetNoIcon;
			set => base.SetProperty<string>(ref this._fleetNoIcon, value, () => this.fleetNoIcon);
		}

		
		public float ready {
			get => this._ready;
			set => base.SetProperty<float>(ref this._ready, value, () => this.ready);
		}

		public float hpPercent {
			get => this._hpPercent;
			set => base.SetProperty(ref this._hpPercent, value, () => this.hpPercent);
		}

		public float shPercent {
			get => this._shPercent;
			set => base.SetProperty(ref this._shPercent, value, () => this.shPercent);
		}

		public StatusEffect status {
			get => this._status;
			set => base.SetProperty(ref this._status, value, () => this.status);
		}

		public bool showUI {
			get => this._showUI;
			set => base.SetProperty(ref this._showUI, value, () => this.showUI);
		}
		
		public bool destroyed {
			get => this._destroyed;
			set => base.SetProperty(ref this._destroyed, value, () => this.destroyed);
		}
		
		public int fleetNo {
			get => this._fleetNo;
			set => base.SetProperty(ref this._fleetNo, value, () => this.fleetNo);
		}

		//Properties to control if USE button is available
		public bool stunned => status.HasFlag(StatusEffect.Stunned);

		/// <summary>
		/// True only when the ship has an ultimate, is not destroyed or stunned, and the AI service
		/// allows it; the &amp;&amp; chain stops early, so the service is consulted only once the
		/// local checks pass.
		/// </summary>
		public bool canUse {
			get {
				bool result;
				if (this.gShip.ultimateSkill != null && !this.destroyed && !this.stunned && Service.AIService.CanUltimateBeUsed( gShip, gBattle ) ) {
					result = true;
				} else {
					result = false;
				}
				return result;
			}
		}

		//Callbacks to manipulate from Model to UI
		private void UpdateCoolDown() 
			=> this.ready = 1f - this.gShip.ultimateSkill.coolDown / this.gShip.ultimateSkill.skill.cooldown;	

		private void DefaultCallback(bool pStatus) { }

		private void UpdateState() => this.destroyed = this.gShip.state == CharState.Dead; // Once the WarShip is destroyed, its state will change.

		/// <summary>
		/// Forwards straight to the model; canUse is not consulted here.
		/// </summary>
		public void Skill() => this.gShip.TriggerUltimate();

		/// <summary>
		/// The constructor calls this before anything reads gShip.
		/// </summary>
		public void UpdateContent(BtnSkillVM.Parameters parameters) {
			gShip = parameters.gShip;
			gBattle = parameters.gBattle;
			fleetNo = parameters.fleetNo;
		}	

		/// <summary>
		/// The casts avoid integer division, so 250 of 1000 gives 0.25; unlike the shield, no clamp
		/// is applied.
		/// </summary>
		private void UpdateHP() => this.hpPercent = (float)this.gShip.currentHp / (float)this.gShip.maxHp;
		
		/// <summary>
		/// The shield is measured against maxHp and clamped, so shieldHp 1500 with maxHp 1000 gives
		/// 1.
		/// </summary>
		private void UpdateSH() => this.shPercent = Mathf.Clamp((float)this.gShip.shieldHp / (float)this.gShip.maxHp, 0f, 1f);

		/// <summary>
		/// Acts only while the combo hint has not ended, and the account is fetched once and cached
		/// in acc. After the demo battle, the battle is paused unless tutorialSkipped is 1, and the
		/// hint is set either way.
		/// </summary>
		public void CheckUltimateComboHint(){
			if(!UITutorialHint.IsHintEnded(UITutorialHint.Hint.UltimateComboReady)){
				if (this.acc == null){
					this.acc = Service.GameAccountService.GetUsrGameAccount();
				}
				if (this.acc.DemoBattleFinished()) {
					if(this.acc.tutorialSkipped != 1){
						gBattle.TogglePause (true);
					}
					UITutorialHint.SetHint (UITutorialHint.Hint.UltimateComboReady);
				}
			}
		}

		public class Parameters
		{
			public GShip gShip;
			public GBattle gBattle;
			public int fleetNo;
		}
	}
}
