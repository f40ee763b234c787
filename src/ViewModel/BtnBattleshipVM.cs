/*
 * Supplies data for a button that shows one ship type. It pairs the ship config cfgShip with the
 * player's owned ship usrShip, which is null when not owned. UpdateContent stores the parameters
 * and binds level, stack and star changes of the owned ship, plus shard and quest changes of the
 * game account, to the Update methods, then runs each once. UpdateStar sets nextStar, UpdateShard
 * sets iStack, and UpdateQuest reads both, so the call order in UpdateContent matters. Unlock
 * calls ShipService.StarUp; its callback puts the ship id in a static field so that the next
 * UpdateContent for that ship marks it justUnlocked once.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using Service;

namespace ViewModel
{
    [ViewModel(typeof(View.BtnBattleshipView))]
    public class BtnBattleshipVM : BaseVM
    {
        private bool _highlight;
        private bool _readyToLevelUp;

        private Model.Item.CfgShip _cfgShip;

        public Model.Item.CfgShip cfgShip
        {
            get { return _cfgShip; }
            set { SetProperty(ref this._cfgShip, value, () => this.cfgShip); }
        }

        private Model.Item.UsrShip _usrShip;

        public Model.Item.UsrShip usrShip
        {
            get { return _usrShip; }
            set { SetProperty(ref this._usrShip, value, () => this.usrShip); }
        }

        private bool _toBeUnlocked;
        private int _nextLevel;
        private int _nextStar;
        private float _shardProgress;
        private bool _justUnlocked;

        private string _level = "level";

        public string level
        {
            get { return _level; }
            set { SetProperty(ref this._level, value, () => this.level); }
        }

        private string _name = "name";

        public string name
        {
            get { return _name; }
            set { SetProperty(ref this._name, value, () => this.name); }
        }

        private string _stack = "name";

        public string stack
        {
            get { return _stack; }
            set { SetProperty(ref this._stack, value, () => this.stack); }
        }

        private string _icon = string.Empty;

        public string icon
        {
            get { return _icon; }
            set { SetProperty(ref this._icon, value, () => this.icon); }
        }

        private string _shard = string.Empty;

        public string shard
        {
            get { return _shard; }
            set { SetProperty(ref this._shard, value, () => this.shard); }
        }

        private string _star = string.Empty;

        public string star
        {
            get { return _star; }
            set { SetProperty(ref this._star, value, () => this.star); }
        }

        public bool highlight
        {
            get { return _highlight; }
            set { SetProperty(ref this._highlight, value, () => this.highlight); }
        }

        public bool readyToLevelUp
        {
            get { return _readyToLevelUp; }
            set { SetProperty(ref this._readyToLevelUp, value, () => this.readyToLevelUp); }
        }

        public bool toBeUnlocked
        {
            get { return _toBeUnlocked; }
            set { SetProperty(ref this._toBeUnlocked, value, () => this.toBeUnlocked); }
        }

        public int nextLevel
        {
            get { return _nextLevel; }
            set { SetProperty(ref this._nextLevel, value, () => this.nextLevel); }
        }

        public int nextStar
        {
            get { return _nextStar; }
            set { SetProperty(ref this._nextStar, value, () => this.nextStar); }
        }

        public float shardProgress
        {
            get { return _shardProgress; }
            set { SetProperty(ref this._shardProgress, value, () => this.shardProgress); }
        }

        public bool justUnlocked
        {
            get { return _justUnlocked; }
            set { SetProperty(ref this._justUnlocked, value, () => this.justUnlocked); }
        }

        /// <summary>
        /// Clears this button's highlight and then opens the detail panel for the same config and
        /// owned ship.
        /// </summary>
        public void Detail()
        {
            highlight = false;
            PanelBsDetailVM.Create(cfgShip, usrShip);
        }

        /// <summary>
        /// Shared by every instance: UnlockCallback sets it, and the first UpdateContent whose
        /// cfgShip.repoId matches sets justUnlocked and empties it again.
        /// </summary>
        private static string unlockedShipId = string.Empty;

        public class Parameters
        {
            public Model.Item.CfgShip cfgShip;
            public Model.Item.UsrShip usrShip;
            public bool highlight;
        }

        public BtnBattleshipVM(VMBundle parameterBundle = null)
            : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Fetched in UpdateContent; every Update method reads it, so none of them may run before
        /// UpdateContent.
        /// </summary>
        Model.Game.UsrGameAccount acc;

        private bool _toBeEquip;

        public bool toBeEquip
        {
            get { return _toBeEquip; }
            set { SetProperty(ref this._toBeEquip, value, () => this.toBeEquip); }
        }

        public void UpdateContent(Parameters parameters)
        {
            ClearBindings();
            cfgShip = parameters.cfgShip;
            usrShip = parameters.usrShip;
            // This value does not last: UpdateQuest, called at the end of this method, always
            // writes highlight again.
            highlight = parameters.highlight;
            // cfgShip.repoId is read before any null check, so parameters.cfgShip must be
            // non-null; UpdateShard and UpdateLevelUp also dereference it.
            justUnlocked = cfgShip.repoId == unlockedShipId;
            if (justUnlocked)
            {
                unlockedShipId = "";
            }
            if (usrShip != null)
            {
                this.Bind(usrShip, u => u.level, UpdateLevel);
                this.Bind(usrShip, u => u.stack, UpdateStack);
                this.Bind(usrShip, u => u.star, UpdateStar);
                UpdateLevel();
                UpdateStack();
                UpdateStar();
            }
            else
            {
                // An unowned ship gets empty texts and nextLevel and nextStar of 1, so the shard
                // texts and tests below refer to unlocking the first star.
                level = string.Empty;
                toBeUnlocked = false;
                stack = string.Empty;
                star = string.Empty;
                nextLevel = 1;
                nextStar = 1;
            }

            if (cfgShip != null)
            {
                name = cfgShip.name;
                icon = cfgShip.icon;
            }
            else
            {
                name = string.Empty;
                icon = string.Empty;
            }

            acc = GameAccountService.GetUsrGameAccount();
            // consumableDict is bound twice, once for the shard display and once for the level-up
            // flag, so a shard change refreshes both.
            this.Bind(acc, g => g.consumableDict, UpdateShard);
            this.Bind(acc, g => g.adventureQuests, UpdateQuest);
            this.Bind(acc, g => g.consumableDict, UpdateLevelUp);
            UpdateLevelUp();
            UpdateShard();
            UpdateQuest();
        }

        void UpdateLevelUp()
        {
            // True when the account can star up this ship, or when an owned ship can level up.
            readyToLevelUp = acc.IfShipCanStarUp(cfgShip) || (usrShip != null && usrShip.canLevelUp);
        }

        void UpdateQuest()
        {
            toBeEquip = false;
            highlight = false;
            // Only a mandatory selected quest can set highlight here. Otherwise it stays false,
            // even if UpdateShard just set it during UpdateContent.
            if (acc.selectedAdvQuest != null && acc.selectedAdvQuest.mandatory)
            {
                if (acc.selectedAdvQuest.questType == QuestType.EquipModifer)
                {
                    // For an equip-modifier quest that is not yet achieved, the first modifier
                    // whose ship type is Any or matches this ship's class highlights the button
                    // and ends the search.
                    if (cfgShip != null && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                    {
                        foreach (var item in acc.modifierDict)
                        {
                            var usrModifier = item.Value;
                            var shipType = usrModifier.ShipType();
                            if (shipType == CharacterClass.Any || shipType == cfgShip.classType)
                            {
                                toBeEquip = true;
                                highlight = true;
                                return;
                            }
                        }
                    }
                }
                else if ((acc.selectedAdvQuest.questType == QuestType.ShipStar
                    && cfgShip != null
                    && this.iStack >= cfgShip.UnlockShardCount(nextStar)
                    && cfgShip.repoId == acc.selectedAdvQuest.cfgThingId) || (acc.selectedAdvQuest.questType == QuestType.EquipACrew
                        && cfgShip != null
                        && cfgShip.repoId == acc.selectedAdvQuest.cfgThingId
                        && acc.selectedAdvQuest.achieved < acc.selectedAdvQuest.req)
                        || (acc.selectedAdvQuest.questType == QuestType.ShipLevel
                            && usrShip != null
                            && usrShip.level < acc.selectedAdvQuest.level
                            && usrShip.canLevelUp))
                {
                    // Reached for a ShipStar quest on this ship when the cached shards cover
                    // nextStar's count, for an unfinished EquipACrew quest on this ship, or for a
                    // ShipLevel quest when the owned ship is below the quest level and can level
                    // up.
                    highlight = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Shard count cached by UpdateShard and read by UpdateQuest; it is 0 until UpdateShard
        /// first runs.
        /// </summary>
        int iStack = 0;

        void UpdateShard()
        {
            // A ship with no shard entry counts as 0 shards.
            this.iStack = acc.consumableDict.GetValueOrDefault(cfgShip.shardId);
            // The text depends on the owned ship's star state. An owned ship with stars that is
            // not maxed shows next-star progress, and a maxed ship shows Max. An unowned ship or
            // one at star 0 shows unlock progress.
            if (usrShip != null && usrShip.star > 0 && !usrShip.starMaxed)
            {
                shard = string.Format(Language.Get("Next Star: {0}/{1} shards"), this.iStack, cfgShip.UnlockShardCount(nextStar));
            }
            else if (usrShip != null && usrShip.starMaxed)
            {
                shard = Language.Get("[00ff00]Max[-]");
            }
            else
            {
                shard = string.Format(Language.Get("Unlock: {0}/{1} shards"), this.iStack, cfgShip.UnlockShardCount(nextStar));
            }

            // Only a ship still at its first star can be marked for unlock: with a count of 10 and
            // 12 shards, toBeUnlocked is true.
            toBeUnlocked = (nextStar == 1 && !(this.iStack < cfgShip.UnlockShardCount(nextStar)));
            // Not capped at 1: 12 shards out of 10 give 1.2. A count of 0 gives infinity from
            // float division, or NaN with 0 shards.
            shardProgress = ((float)this.iStack) / cfgShip.UnlockShardCount(nextStar);
            // During a mandatory equip-modifier quest, highlight is left to UpdateQuest.
            if (acc.selectedAdvQuest != null
                && acc.selectedAdvQuest.mandatory
                && acc.selectedAdvQuest.questType == QuestType.EquipModifer)
            {
                return;
            }
            highlight = this.iStack >= cfgShip.UnlockShardCount(nextStar) && !(nextStar > 5);
        }

        void UpdateLevel()
        {
            // A level of 0 shows no level text.
            if (usrShip.level > 0)
            {
                level = usrShip.level.ToString();
            }
            else
            {
                level = string.Empty;
            }
            // levelMax is indexed by star - 1, and star 0 uses the first entry. For example, star
            // 2, level 40 and levelMax[1] = 40 gives nextLevel 40.
            nextLevel = Mathf.Clamp(usrShip.level + 1, 1, cfgShip.levelMax[Mathf.Max(usrShip.star - 1, 0)]);
        }

        void UpdateStack()
        {
            // The count text is shown only once the ship has a level above 0.
            if (usrShip.level > 0)
            {
                stack = string.Format(Language.Get("you have: {0:N0}"), usrShip.stack);
            }
            else
            {
                stack = string.Empty;
            }
        }

        void UpdateStar()
        {
            star = ItemService.GetStarSprite(usrShip.star);
            // Star 0 gives nextStar 1, and a ship already at star 5 keeps nextStar 5.
            nextStar = Mathf.Clamp(usrShip.star + 1, 1, 5);
        }

        public void Unlock()
        {
            highlight = false;
            // An unowned ship is starred up from star 0.
            ShipService.StarUp(cfgShip.dataId, usrShip != null ? usrShip.star : 0, UnlockCallback);
        }

        void UnlockCallback(bool ok)
        {
            if (ok)
            {
                AppVM.PlaySfx("sfx evolve");
                // Recorded before the panel refresh, so the button rebuilt by ItemChanged can show
                // this ship as just unlocked.
                unlockedShipId = cfgShip.repoId;
                // Only a tech panel that is not closed is told to refresh.
                var vm = VMManager.ResolveSingle<PanelBattleshipTechVM>(e => !e.closed);
                if (vm != null)
                {
                    vm.ItemChanged();
                }
            }
            else
            {
                MessageVM.CreateMessage("Error", ShipService.status);
            }
            // AutoPlayVM is told the result on both success and failure.
            BaseVM.Instance<AutoPlayVM>().BsStarUpCallback(ok);
        }
    }
}
