/*
 * Presents the current hero's computed stats on the equipment screen and refreshes them when the
 * hero's level or star changes. The constructor fetches the account and hero from
 * GameAccountService, binds both properties to UpdateContent and fills everything once. With no
 * hero nothing is bound and every text stays empty. UpdateContent builds one Character from the
 * hero and formats each stat into its string property. The commands level the hero up through
 * ShipService, show the cost split panel, or switch between hero and pet pages.
 */
using Model;
using Model.Character;
using Model.Game;
using Model.Item;
using Service;
using View;

namespace ViewModel
{
    /// <summary>
    /// Stats of the player's hero ship on the equipment screen: class title, power, hit points,
    /// attack, defence, speed, critical chance and the five element attack and defence values,
    /// with account bonuses applied. The buttons level the hero up and open the cost split.
    /// </summary>
    [ViewModel(typeof(PanelEquipmentHeroInfoView))]
    public class PanelEquipmentHeroInfoVM : BaseVM
    {
        private UsrShip hero;
        /// <summary>
        /// Account whose vals feed the stat and power calculations; when it is absent, null is
        /// passed instead.
        /// </summary>
        private UsrGameAccount acc;

        private string _classRank = string.Empty;
        private string _classExp = string.Empty;
        private string _totalPower = string.Empty;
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
        private string _costLeft = string.Empty;
        private float _expFillAmount;
        private bool _isHeroInfo = true;

        /// <summary>
        /// Icon of the companion shown on the pet page; none is kept in this model.
        /// </summary>
        public BaseVM pIconVM;

        public PanelEquipmentHeroInfoVM(VMBundle parameterBundle = null) : base(null)
        {
            acc = GameAccountService.GetUsrGameAccount();
            hero = GameAccountService.GetCurrentUsrShip();
            if (hero != null)
            {
                // Both bindings call the same full refresh, since either change can alter every
                // stat shown.
                Bind(hero, h => h.level, UpdateContent);
                Bind(hero, h => h.star, UpdateContent);
                UpdateContent();
            }
        }

        public string classRank { get { return _classRank; } set { SetProperty(ref _classRank, value, () => classRank); } }
        public string classExp { get { return _classExp; } set { SetProperty(ref _classExp, value, () => classExp); } }
        public string totalPower { get { return _totalPower; } set { SetProperty(ref _totalPower, value, () => totalPower); } }
        public string hp { get { return _hp; } set { SetProperty(ref _hp, value, () => hp); } }
        public string attack { get { return _attack; } set { SetProperty(ref _attack, value, () => attack); } }
        public string defence { get { return _defence; } set { SetProperty(ref _defence, value, () => defence); } }
        public string speed { get { return _speed; } set { SetProperty(ref _speed, value, () => speed); } }
        public string critC { get { return _critC; } set { SetProperty(ref _critC, value, () => critC); } }
        public string eAttack1 { get { return _eAttack1; } set { SetProperty(ref _eAttack1, value, () => eAttack1); } }
        public string eAttack2 { get { return _eAttack2; } set { SetProperty(ref _eAttack2, value, () => eAttack2); } }
        public string eAttack3 { get { return _eAttack3; } set { SetProperty(ref _eAttack3, value, () => eAttack3); } }
        public string eAttack4 { get { return _eAttack4; } set { SetProperty(ref _eAttack4, value, () => eAttack4); } }
        public string eAttack5 { get { return _eAttack5; } set { SetProperty(ref _eAttack5, value, () => eAttack5); } }
        public string eDefence1 { get { return _eDefence1; } set { SetProperty(ref _eDefence1, value, () => eDefence1); } }
        public string eDefence2 { get { return _eDefence2; } set { SetProperty(ref _eDefence2, value, () => eDefence2); } }
        public string eDefence3 { get { return _eDefence3; } set { SetProperty(ref _eDefence3, value, () => eDefence3); } }
        public string eDefence4 { get { return _eDefence4; } set { SetProperty(ref _eDefence4, value, () => eDefence4); } }
        public string eDefence5 { get { return _eDefence5; } set { SetProperty(ref _eDefence5, value, () => eDefence5); } }
        public string costLeft { get { return _costLeft; } set { SetProperty(ref _costLeft, value, () => costLeft); } }
        public float expFillAmount { get { return _expFillAmount; } set { SetProperty(ref _expFillAmount, value, () => expFillAmount); } }

        /// <summary>
        /// True shows the hero pages, false the pet pages.
        /// </summary>
        public bool isHeroInfo { get { return _isHeroInfo; } set { SetProperty(ref _isHeroInfo, value, () => isHeroInfo); } }

        public void UpgradeCommand()
        {
            if (hero != null)
            {
                // Sends the hero's config id and its current level. A successful level change
                // reaches this panel through the level binding, since the callback does nothing on
                // success.
                ShipService.LevelUp(hero.cfgThingId, hero.level, UpgradeCallback);
            }
        }

        private void UpgradeCallback(bool status)
        {
            if (!status)
            {
                // Only failures are reported, using the service's status text.
                MessageVM.CreateMessage("Error", ShipService.status, "OK", null);
            }
        }

        /// <summary>
        /// The cost split lives in the same prefab, so it is shown rather than created.
        /// </summary>
        public void AddCostCommand()
        {
            // Looks up a single cost split view model that is not closed; when there is none, the
            // command does nothing.
            var addCostVm = VMManager.ResolveSingle<PanelEquipmentAddCostVM>(e => !e.closed);
            if (addCostVm != null)
            {
                addCostVm.Show();
            }
        }

        /// <summary>
        /// Switches back to the hero pages.
        /// </summary>
        public void LockPetCommand()
        {
            isHeroInfo = true;
        }

        /// <summary>
        /// Switches to the pet pages.
        /// </summary>
        public void ChangePetCommand()
        {
            isHeroInfo = false;
        }

        /// <summary>
        /// Assumes hero is not null; it is bound and called only when the constructor found a hero.
        /// </summary>
        private void UpdateContent()
        {
            // Every stat below reads from this one computed Character; the account values are
            // included when an account exists.
            Character ch = hero.Calculate(acc != null ? acc.vals : null, false);
            classRank = CharacterService.GetClassLevelName(hero.classType, hero.level);
            // The cap is the last entry of the ship config's levelMax. Without a config or entries
            // it falls back to the current level, which shows a full bar. Example: level 12 with
            // levelMax ending in 30 gives "12/30" and a fill of 0.4.
            int maxLevel = hero.cfgShip != null && hero.cfgShip.levelMax.Length > 0 ? hero.cfgShip.levelMax[hero.cfgShip.levelMax.Length - 1] : hero.level;
            classExp = string.Format("{0}/{1}", hero.level, maxLevel);
            // Guards against division by zero when the cap is 0.
            expFillAmount = maxLevel > 0 ? (float)hero.level / maxLevel : 0f;
            // N0 adds group separators and drops decimals, so 12345 shows as 12,345 in an English
            // culture.
            totalPower = string.Format("{0:N0}", hero.Power(acc != null ? acc.vals : null));
            hp = ch.Hp().ToString();
            attack = ch.AtkForDisplay().ToString();
            defence = ch.DefForDisplay().ToString();
            speed = ch.Spd().ToString();
            // P0 multiplies by 100 and shows no decimals, so 0.25 appears as 25 percent in the
            // current culture's format.
            critC = string.Format("{0:P0}", ch.CriticHitChance());
            // Element values are read one per ElemType: attacks for Type1 to Type5, then defences
            // in the same order.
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
            // One cost point per hero level, as the cost split counts them.
            costLeft = hero.level.ToString();
        }
    }
}
