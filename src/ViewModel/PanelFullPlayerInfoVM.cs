/*
 * Fills a read-only profile of another player from a UsrDetails record. It reads the name and
 * level from FriendService, the alliance and pet from the repositories, and the stats from the
 * record's hero ship. Every bound text starts empty and is set in UpdateContent. The two bool
 * flags turn the friend and alliance buttons on or off. Invite, Guild and Pm all act on the stored
 * userDetails, so UpdateContent must run before any of them.
 */
using Model;
using Model.Item;
using Model.Multiplayer;
using Service;

namespace ViewModel
{
    /// <summary>
    /// Another player's full profile, opened from the friend screens: id, name, alliance, the
    /// hero ship's stats and pet, with buttons to befriend, invite to the alliance or write to
    /// the player.
    /// </summary>
    [ViewModel(typeof(View.PanelFullPlayerInfoView))]
    public class PanelFullPlayerInfoVM : BaseVM
    {
        /// <summary>
        /// The only input is the player's details; it must not be null, because UpdateContent reads
        /// it at once.
        /// </summary>
        public class Parameters
        {
            public UsrDetails userDetails;
        }

        /// <summary>
        /// Without a bundle nothing is filled in, and Invite, Guild and Pm would have no player to
        /// act on.
        /// </summary>
        public PanelFullPlayerInfoVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        public PlayerIconVM pIconVM;
        public HeroAvatarVM heroAvatarVM;

        public string playerId { get { return _playerId; } private set { SetProperty(ref _playerId, value, () => playerId); } }
        public string name { get { return _name; } private set { SetProperty(ref _name, value, () => name); } }
        public string classRank { get { return _classRank; } private set { SetProperty(ref _classRank, value, () => classRank); } }
        public string totalPower { get { return _totalPower; } private set { SetProperty(ref _totalPower, value, () => totalPower); } }
        public string clanName { get { return _clanName; } private set { SetProperty(ref _clanName, value, () => clanName); } }
        public string petIcon { get { return _petIcon; } private set { SetProperty(ref _petIcon, value, () => petIcon); } }
        public string petStar { get { return _petStar; } private set { SetProperty(ref _petStar, value, () => petStar); } }
        public string hp { get { return _hp; } private set { SetProperty(ref _hp, value, () => hp); } }
        public string attack { get { return _attack; } private set { SetProperty(ref _attack, value, () => attack); } }
        public string defence { get { return _defence; } private set { SetProperty(ref _defence, value, () => defence); } }
        public string speed { get { return _speed; } private set { SetProperty(ref _speed, value, () => speed); } }
        public string critC { get { return _critC; } private set { SetProperty(ref _critC, value, () => critC); } }
        public string eAttack1 { get { return _eAttack1; } private set { SetProperty(ref _eAttack1, value, () => eAttack1); } }
        public string eAttack2 { get { return _eAttack2; } private set { SetProperty(ref _eAttack2, value, () => eAttack2); } }
        public string eAttack3 { get { return _eAttack3; } private set { SetProperty(ref _eAttack3, value, () => eAttack3); } }
        public string eAttack4 { get { return _eAttack4; } private set { SetProperty(ref _eAttack4, value, () => eAttack4); } }
        public string eAttack5 { get { return _eAttack5; } private set { SetProperty(ref _eAttack5, value, () => eAttack5); } }
        public string eDefence1 { get { return _eDefence1; } private set { SetProperty(ref _eDefence1, value, () => eDefence1); } }
        public string eDefence2 { get { return _eDefence2; } private set { SetProperty(ref _eDefence2, value, () => eDefence2); } }
        public string eDefence3 { get { return _eDefence3; } private set { SetProperty(ref _eDefence3, value, () => eDefence3); } }
        public string eDefence4 { get { return _eDefence4; } private set { SetProperty(ref _eDefence4, value, () => eDefence4); } }
        public string eDefence5 { get { return _eDefence5; } private set { SetProperty(ref _eDefence5, value, () => eDefence5); } }

        /// <summary>
        /// Befriending is offered for players who are neither the account itself nor already a
        /// friend.
        /// </summary>
        public bool friendInviteEnable { get { return _friendInviteEnable; } private set { SetProperty(ref _friendInviteEnable, value, () => friendInviteEnable); } }

        /// <summary>
        /// Inviting to the alliance needs an alliance of our own and a player without one.
        /// </summary>
        public bool guildEnable { get { return _guildEnable; } private set { SetProperty(ref _guildEnable, value, () => guildEnable); } }

        /// <summary>
        /// Looks each field up separately, so a missing piece leaves only its own text empty. For
        /// example, an unknown clan id gives an empty alliance name, and a missing friend record
        /// gives an empty name.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            userDetails = parameters.userDetails;
            playerId = userDetails.playerId;

            var usrInfo = FriendService.GetUsrInfo(userDetails.usrGameAccountId);
            var hero = userDetails.usrShip;
            name = usrInfo != null ? usrInfo.name : string.Empty;

            var alliance = string.IsNullOrEmpty(userDetails.clanId) ? null : RepositoryDao<UsrAlliance>.Get(userDetails.clanId);
            clanName = alliance != null ? alliance.name : string.Empty;

            // With no hero ship, the power and every stat text keep their earlier values, which
            // are empty on the first call.
            if (hero != null)
            {
                var ch = hero.Calculate(null, false);
                classRank = CharacterService.GetClassLevelName(hero.classType, hero.level);
                // N0 adds group separators and no decimals; for example, a power of 1234567 shows
                // as 1,234,567 in an English culture.
                totalPower = string.Format("{0:N0}", hero.Power(null));
                hp = ch.Hp().ToString();
                attack = ch.AtkForDisplay().ToString();
                defence = ch.DefForDisplay().ToString();
                speed = ch.Spd().ToString();
                // P0 shows the chance as a whole percentage; for example, 0.25 shows as 25
                // percent.
                critC = string.Format("{0:P0}", ch.CriticHitChance());
                eAttack1 = ch.ElemAtk(ElemType.Type1).ToString();
                eAttack2 = ch.ElemAtk(ElemType.Type2).ToString();
                eAttack3 = ch.ElemAtk(ElemType.Type3).ToString();
                eAttack4 = ch.ElemAtk(ElemType.Type4).ToString();
                eAttack5 = ch.ElemAtk(ElemType.Type5).ToString();
                eDefence1 = ch.ElemDef(ElemType.Type1).ToString();
                eDefence2 = ch.ElemDef(ElemType.Type2).ToString();
                eDefence3 = ch.ElemDef(ElemType.Type3).ToString();
                eDefence4 = ch.ElemDef(ElemType.Type4).ToString();
                eDefence5 = ch.ElemDef(ElemType.Type5).ToString();
            }

            var pet = string.IsNullOrEmpty(userDetails.petCfgId) ? null : RepositoryDao<CfgThing>.Get(userDetails.petCfgId);
            petIcon = pet != null ? pet.icon : string.Empty;
            // The pet's star text is always empty here.
            petStar = string.Empty;

            var myId = GameAccountService.GetUsrGameAccountId();
            // The account's own id is compared first, so the account never offers to befriend
            // itself.
            friendInviteEnable = userDetails.usrGameAccountId != myId && !FriendService.IsFriend(userDetails.usrGameAccountId);
            var myAlliance = AllianceService.MyAlliance();
            // The account's own id is excluded here as well.
            guildEnable = myAlliance != null && userDetails.usrGameAccountId != myId && string.IsNullOrEmpty(userDetails.clanId);

            // The level shown on the icon comes from the friend record, then from the hero ship's
            // level, and is otherwise empty.
            pIconVM = PlayerIconVM.New(userDetails.playerId,
                usrInfo != null ? usrInfo.level.ToString() : (hero != null ? hero.level.ToString() : string.Empty),
                usrInfo != null ? usrInfo.icon : string.Empty, PlayerIconVM.IconType.Player);

            var bundle = new VMBundle();
            // The avatar is created with no hero and zoomed out, whatever ship the player has.
            bundle.Write(new HeroAvatarVM.Parameters { hero = null, isZoomedIn = false });
            heroAvatarVM = CreateViewModel<HeroAvatarVM>(bundle);
        }

        /// <summary>
        /// Asks for confirmation first; Cancel does nothing. On success the button is turned off
        /// and an UpdateFriendRequest command goes over IRC to the player's id. On failure the
        /// service's status text is shown as an error.
        /// </summary>
        public void Invite()
        {
            MessageVM.CreateMessage("Notice", "Invite friend?", "OK", () =>
            {
                FriendService.AddRequest(userDetails.usrGameAccountId, (status) =>
                {
                    if (status)
                    {
                        friendInviteEnable = false;
                        ChatVM.SendCommandByIrc(string.Empty, playerId, "UpdateFriendRequest");
                    }
                    else
                    {
                        MessageVM.CreateMessage("Error", FriendService.instance.status, "OK", null);
                    }
                });
            }, true, "Cancel");
        }

        /// <summary>
        /// Sends the alliance invitation without asking first. On success the button is turned off
        /// and a notice is shown; on failure the service's status text is shown as an error.
        /// </summary>
        public void Guild()
        {
            AllianceService.Invite(userDetails.usrGameAccountId, (status) =>
            {
                if (status)
                {
                    guildEnable = false;
                    MessageVM.CreateMessage("Notice", "Invitation sent.", "OK", null);
                }
                else
                {
                    MessageVM.CreateMessage("Error", AllianceService.instance.status, "OK", null);
                }
            });
        }

        /// <summary>
        /// Opens the message composer addressed to this player.
        /// </summary>
        public void Pm()
        {
            // The recipient text is the displayed name, which is empty when no friend record was
            // found; the account id is what addresses the message.
            var bundle = new VMBundle();
            bundle.Write(new PanelCreateMessageVM.Parameters
            {
                to = name,
                toAllianceMembers = false,
                usrGameAccountId = userDetails.usrGameAccountId,
                allianceId = string.Empty,
            });
            CreateViewModel<PanelCreateMessageVM>(bundle);
        }

        /// <summary>
        /// Close is called directly.
        /// </summary>
        public void OnClose()
        {
            Close();
        }

        /// <summary>
        /// Closes the player icon and the avatar before the base cleanup; either one may be null if
        /// UpdateContent never ran.
        /// </summary>
        public override void Dispose()
        {
            if (pIconVM != null)
            {
                pIconVM.Close();
            }
            if (heroAvatarVM != null)
            {
                heroAvatarVM.Close();
            }
            base.Dispose();
        }

        /// <summary>
        /// Set by UpdateContent and read by Invite, Guild and Pm.
        /// </summary>
        private UsrDetails userDetails;
        private string _playerId = string.Empty;
        private string _name = string.Empty;
        private string _classRank = string.Empty;
        private string _totalPower = string.Empty;
        private string _clanName = string.Empty;
        private string _petIcon = string.Empty;
        private string _petStar = string.Empty;
        private string _hp = string.Empty;
        private string _attack = string.Empty;
        private string _defence = string.Empty;
        private string _speed = string.Empty;
        private string _critC = string.Empty;
        private string _eAttack1 = string.Empty;
        private string _eAttack2 = string.Empty;
        private string _eAttack3 = string.Empty;
        private string _eAttack4 = string.Empty;
        private string _eAttack5 = string.Empty;
        private string _eDefence1 = string.Empty;
        private string _eDefence2 = string.Empty;
        private string _eDefence3 = string.Empty;
        private string _eDefence4 = string.Empty;
        private string _eDefence5 = string.Empty;
        private bool _friendInviteEnable;
        private bool _guildEnable;
    }
}
