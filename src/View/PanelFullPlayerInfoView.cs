/*
 * Displays a player's profile. The id, name, class rank, power, clan, pet icon and star, and the
 * listed stats are bound from PanelFullPlayerInfoVM, and the invite, guild, private-message and
 * close buttons forward to its commands. The player icon and the avatar are views owned by child
 * view models, and this view only reparents them into its own anchors. The icon is moved once in
 * Start, while the avatar is checked from Update until its view object is available.
 */
using UnityEngine;
using ViewModel;
namespace View
{
 	[View("05_Prefabs/UI/panel full player info")]
	public class PanelFullPlayerInfoView : UIView
	{
        public new PanelFullPlayerInfoVM viewModel
        {
            get { return (PanelFullPlayerInfoVM)base.viewModel; }
            set { base.viewModel = value; }
        }

        [SerializeField]
		private UILabel							lblPlayerId;
		[SerializeField]
		private UILabel							lblName;
		[SerializeField]
		private UIButton						btnInvite;
		[SerializeField]
		private UIButton						btnGuild;
		[SerializeField]
		private UIButton						btnPm;
		[SerializeField]
		private UIButton						btnClose;
		[SerializeField]
		private UILabel							lblClassLevel;
		[SerializeField]
		private UILabel							lblTotalPower;
		[SerializeField]
		private UILabel							lblClanName;
		[SerializeField]
		private UITexture						texPetIcon;
		[SerializeField]
		private UISprite						petStar;
		[SerializeField]
		private UILabel							lblHp;
		[SerializeField]
		private UILabel							lblAttack;
		[SerializeField]
		private UILabel							lblDefence;
		[SerializeField]
		private UILabel							lblSpeed;
		[SerializeField]
		private UILabel							lblCritC;
		[SerializeField]
		private UILabel							lblEAttack1;
		[SerializeField]
		private UILabel							lblEAttack2;
		[SerializeField]
		private UILabel							lblEAttack3;
		[SerializeField]
		private UILabel							lblEAttack4;
		[SerializeField]
		private UILabel							lblEAttack5;
		[SerializeField]
		private UILabel							lblEDefence1;
		[SerializeField]
		private UILabel							lblEDefence2;
		[SerializeField]
		private UILabel							lblEDefence3;
		[SerializeField]
		private UILabel							lblEDefence4;
		[SerializeField]
		private UILabel							lblEDefence5;
		[SerializeField]
		private Transform						playerIconPath;
		[SerializeField]
		private Transform						characterRoot;
		/// <summary>
		/// Stops the per-frame avatar check after the first successful reparent.
		/// </summary>
		private bool							positionedCharacter = false;
		[SerializeField]
		private GameObject						gCharacter;

        protected override void Start()
		{
			base.Start();

			this.Bind(lblPlayerId, viewModel, vm => vm.playerId);
			this.Bind(lblName, viewModel, vm => vm.name);
			Bind(btnInvite, viewModel.Invite, "07_sfx/sfx generic click");
			Bind(btnGuild, viewModel.Guild, "07_sfx/sfx generic click");
			Bind(btnPm, viewModel.Pm, "07_sfx/sfx generic click");
			Bind(btnClose, viewModel.OnClose, "07_sfx/sfx generic click");
			this.Bind(lblClassLevel, viewModel, vm => vm.classRank);
			this.Bind(lblTotalPower, viewModel, vm => vm.totalPower);
			this.Bind(lblClanName, viewModel, vm => vm.clanName);
			this.Bind(texPetIcon, viewModel, vm => vm.petIcon);
			this.Bind(petStar, viewModel, vm => vm.petStar);
			this.Bind(lblHp, viewModel, vm => vm.hp);
			this.Bind(lblAttack, viewModel, vm => vm.attack);
			this.Bind(lblDefence, viewModel, vm => vm.defence);
			this.Bind(lblSpeed, viewModel, vm => vm.speed);
			this.Bind(lblCritC, viewModel, vm => vm.critC);
			this.Bind(lblEAttack1, viewModel, vm => vm.eAttack1);
			this.Bind(lblEAttack2, viewModel, vm => vm.eAttack2);
			this.Bind(lblEAttack3, viewModel, vm => vm.eAttack3);
			this.Bind(lblEAttack4, viewModel, vm => vm.eAttack4);
			this.Bind(lblEAttack5, viewModel, vm => vm.eAttack5);
			this.Bind(lblEDefence1, viewModel, vm => vm.eDefence1);
			this.Bind(lblEDefence2, viewModel, vm => vm.eDefence2);
			this.Bind(lblEDefence3, viewModel, vm => vm.eDefence3);
			this.Bind(lblEDefence4, viewModel, vm => vm.eDefence4);
			this.Bind(lblEDefence5, viewModel, vm => vm.eDefence5);

			// The icon view is adopted by its transform and its holder is switched on here, so the
			// icon appears only after Start has run.
			viewModel.pIconVM.view.transform.SetParent(playerIconPath, true, true, true, false);
			playerIconPath.gameObject.SetActive(true);

			// These flags are read once at Start and not bound, so later changes to
			// friendInviteEnable or guildEnable do not update the buttons.
			btnInvite.isEnabled = viewModel.friendInviteEnable;
			btnGuild.isEnabled = viewModel.guildEnable;
        }

        private void Update()
		{
			PositionCharacter();
        }

		/// <summary>
		/// Takes the avatar from heroAvatarVM instead of searching the scene. It moves the avatar
		/// under characterRoot and gives its children characterRoot's layer so it draws with that
		/// root's layer.
		/// </summary>
		private void PositionCharacter(){
			if(!positionedCharacter){
				gCharacter = viewModel.heroAvatarVM.view.gameObject;
				if(gCharacter != null){
					gCharacter.transform.SetParent(characterRoot, true, true, true, false);
					NGUITools.SetChildLayer(characterRoot, characterRoot.gameObject.layer);
					positionedCharacter = true;
				}
			}
		}
	}
}
