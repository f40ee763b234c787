/*
 * Drives one crew button in a crew list: it shows the crew's name, level, star sprite, skill AP
 * and medal progress, lets the player pick it for a slot, open its details or unlock and star it
 * up. UpdateContent copies the Parameters in, binds to the user's crew and to the account's
 * consumables, and then runs the refresh methods. UpdateStar must run before UpdateShard, because
 * UpdateShard reads nextStar. A static crew id carries a successful unlock over to the next
 * UpdateContent, so the matching button can show justUnlocked once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Service;
using Model;
using Model.Item;
using Model.Game;
using View;
using Model.Battle;

namespace ViewModel
{
	[ViewModel(typeof(BtnCrewView))]
	public class BtnCrewVM : BaseVM
	{
		/// <summary>
		/// Inputs for UpdateContent; cfgCrew null makes the button an un-equip entry, and usrCrew
		/// null means the player does not own the crew yet.
		/// </summary>
		public class Parameters
        {
            public CfgEquipment cfgCrew;
            public UsrEquipment usrCrew;
            public bool canChoose;
			public CharacterClass classTypeToCheck;
            public Action<string> callback;
			public PanelCrewsVM panelCrewsVm;
        }

		/// <summary>
		/// Shared by every instance: UnlockCallback sets it after a successful star-up, and the
		/// first UpdateContent whose cfgCrew matches clears it, so only that one button gets
		/// justUnlocked.
		/// </summary>
		private static string unlockedCrewId = string.Empty;

		string _level = "level";
		public string level
		{
			get { return _level; }
			set { SetProperty(ref _level, value, () => level); }
		}

		string _name = "name";
		public string name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, () => name); }
		}

		string _shard = "shard";
		public string shard
		{
			get { return _shard; }
			set { SetProperty(ref _shard, value, () => shard); }
		}

		string _icon = string.Empty;
		public string icon
		{
			get { return _icon; }
			set { SetProperty(ref _icon, value, () => icon); }
		}

		string _star = "star";
		public string star
		{
			get { return _star; }
			set { SetProperty(ref _star, value, () => star); }
		}

		string _ap = "s";
		public string ap
		{
			get { return _ap; }
			set { SetProperty(ref _ap, value, () => ap); }
		}

		bool _highlight;
		public bool highlight
		{
			get { return _highlight; }
			set { SetProperty(ref _highlight, value, () => highlight); }
		}

		bool _readyToLevelUp;
		public bool readyToLevelUp
		{
			get { return _readyToLevelUp; }
			set { SetProperty(ref _readyToLevelUp, value, () => readyToLevelUp); }
		}

		CfgEquipment _cfgCrew;
		public CfgEquipment cfgCrew
		{
			get { return _cfgCrew; }
			set { SetProperty(ref _cfgCrew, value, () => cfgCrew); }
		}

		UsrEquipment _usrCrew;
		public UsrEquipment usrCrew
		{
			get { return _usrCrew; }
			set { SetProperty(ref _usrCrew, value, () => usrCrew); }
		}

        bool _toBeUnlocked;
        public bool toBeUnlocked
        {
            get { return _toBeUnlocked; }
            set { SetProperty(ref _toBeUnlocked, value, () => toBeUnlocked); }
        }

        int _nextLevel;
        public int nextLevel
        {
            get { return _nextLevel; }
            set { SetProperty(ref _nextLevel, value, () => nextLevel); }
        }

        int _nextStar;
        public int nextStar
        {
            get { return _nextStar; }
            set { SetProperty(ref _nextStar, value, () => nextStar); }
        }

		float _shardProgress;
        public float shardProgress
        {
            get { return _shardProgress; }
            set { SetProperty(ref _shardProgress, value, () => shardProgress); }
        }

		bool _canChoose;
        public bool canChoose
        {
            get { return _canChoose; }
            set { SetProperty(ref _canChoose, value, () => canChoose); }
        }

        bool _equipped;
        public bool equipped
        {
            get { return _equipped; }
            set { SetProperty(ref _equipped, value, () => equipped); }
        }

        bool _justUnlocked;
        public bool justUnlocked
        {
            get { return _justUnlocked; }
            set { SetProperty(ref _justUnlocked, value, () => justUnlocked); }
        }

		CharacterClass _classTypeToCheck;
		public CharacterClass classTypeToCheck
        {
            get { return _classTypeToCheck; }
            set { SetProperty(ref _classTypeToCheck, value, () => classTypeToCheck); }
        }

        public BtnCrewVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

		Action<string> callback;

        UsrGameAccount acc;

        int iShardStack;

		PanelCrewsVM panelCrewsVm;

		BaseVM popupVm;

        /// <summary>
        /// Keeps the popup so Dispose can close it if the button goes away while the popup is open.
        /// </summary>
        public void Detail()
		{
            highlight = false;
			if( cfgCrew != null )
			{
                popupVm = PanelCrewDetailVM.Create(cfgCrew, usrCrew);
			}
		}

		string ClassTypeToString(CharacterClass classType)
		{
			switch( classType )
			{
			case CharacterClass.BsTank:
				return Language.Get("Tank Battleship");
			case CharacterClass.BsSpeeder:
				return Language.Get("Speeder Battleship");
			case CharacterClass.BsRanger:
				return Language.Get("Ranger Battleship");
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// A crew passes when the slot takes None or Any, when the classes match, or when the crew
		/// itself is Any; otherwise a notice names the class the crew needs.
		/// </summary>
		public void Choose()
		{
            highlight = false;

			if( callback != null )
			{
				if( cfgCrew != null )
				{
					if( classTypeToCheck == CharacterClass.None || 
						classTypeToCheck == CharacterClass.Any ||
						classTypeToCheck == cfgCrew.classType || 
						cfgCrew.classType == CharacterClass.Any )
					{
						callback(cfgCrew.repoId);
					}
					else
					{
						MessageVM.CreateMessage(
							"Notice",
							string.Format( Language.Get("{0} can only be assigned to {1}."), cfgCrew.name, ClassTypeToString(cfgCrew.classType) ),
							"OK",
							null, false, string.Empty, null, true, true
						);
					}
				}
				else
				{
					// A button with no config reports an empty id to the callback.
					callback(string.Empty); // un-equip
				}
			}
		}

        public void UpdateContent(Parameters parameters)
        {
            // Drops earlier bindings before new ones are made, so a reused button stops following
            // the crew it showed before.
            ClearBindings();
            cfgCrew = parameters.cfgCrew;
            usrCrew = parameters.usrCrew;
            canChoose = parameters.canChoose;
            callback = parameters.callback;
			panelCrewsVm = parameters.panelCrewsVm;

			// Consumes the shared unlock marker only when this button is the crew that was just
			// unlocked.
			if( cfgCrew != null )
				justUnlocked = cfgCrew.repoId == unlockedCrewId;
			else
				justUnlocked = false;

			if( justUnlocked )
				unlockedCrewId = string.Empty;

            acc = GameAccountService.GetUsrGameAccount();

            if (usrCrew != null)
            {
                Bind(usrCrew, u => u.level, UpdateLevelnName);
                Bind(usrCrew, u => u.star, UpdateStar);
                BindValue(usrCrew, u => u.equipped, () => equipped);

                // Both refreshes run at once so the labels and nextStar are right before
                // UpdateShard reads them below.
                UpdateLevelnName();
                UpdateStar();
            }
            else
            {
                // Sets name for an unowned crew; the level it writes is then cleared, and nextStar
                // 1 makes the shard text show the unlock cost.
                UpdateLevelnName();
                level = string.Empty;
                toBeUnlocked = false;
                star = string.Empty;
                nextLevel = 1;
                nextStar = 1;
                equipped = false;
            }

            if (cfgCrew != null)
            {
                icon = cfgCrew.icon;
                // AP shown on the button comes from the first skill in the character's game skill
                // list.
                CfgSkill skill = BattleService.GetSkillFromId(cfgCrew.character.gameSkillList[0]);
                ap = string.Format("{0}", skill.ap);
            }
            else
            {
                name = string.Empty;
                icon = string.Empty;
            }

            // Both refreshes follow the same consumables dictionary, since a change in medals can
            // change both the shard text and the star-up badge.
            Bind(acc, u => u.consumableDict, UpdateShard);
            Bind(acc, g => g.consumableDict, UpdateLevelUp);

			classTypeToCheck = parameters.classTypeToCheck;

			UpdateLevelUp();
			UpdateShard();
        }

        /// <summary>
        /// True if the account can star up this crew or the owned crew can level up; either state
        /// lights the same badge.
        /// </summary>
        private void UpdateLevelUp()
        {
            readyToLevelUp = ( cfgCrew != null && acc.IsCrewCanStarUp(cfgCrew) ) 
                            || ( usrCrew!= null && usrCrew.canLevelUp );
        }

        /// <summary>
        /// Medal count comes from the account's consumables under the crew's shard id, with the
        /// default value when the player has none.
        /// </summary>
        private void UpdateShard()
        {
            if (cfgCrew == null) return;

            iShardStack = acc.consumableDict.GetValueOrDefault(cfgCrew.shardId);

            // Owned and not maxed shows the cost of the next star, maxed shows Max, and unowned or
            // zero-star shows the unlock cost.
            if (usrCrew != null && usrCrew.star > 0 && !usrCrew.starMaxed)
            {
                shard = string.Format(Language.Get("Next Star: {0}/{1} medals"), iShardStack, cfgCrew.UnlockShardCount(nextStar));
            }
            else if (usrCrew != null && usrCrew.starMaxed)
            {
                shard = Language.Get("[00ff00]Max[-]");
            }
            else if (cfgCrew != null)
            {
                shard = string.Format(Language.Get("Unlock: {0}/{1} medals"), iShardStack, cfgCrew.UnlockShardCount(nextStar));
            }

            // Unlock is offered only for the first star: a crew at star 0 has nextStar 1, so with
            // 10 medals and UnlockShardCount(1) of 10 this is true.
            toBeUnlocked = nextStar == 1 && iShardStack >= cfgCrew.UnlockShardCount(nextStar) && !(nextStar > 5);

			// Highlights the button for the selected quest: a mandatory crew-level quest for this
			// crew still above its level, or a crew-star quest when this crew can star up.
			if( acc.selectedAdvQuest != null )
			{
				if( (acc.selectedAdvQuest.mandatory && cfgCrew != null && 
						acc.selectedAdvQuest.questType == QuestType.CrewLevel && 
						acc.selectedAdvQuest.cfgThingId == cfgCrew.repoId && 
						usrCrew != null && usrCrew.canLevelUp &&
						usrCrew.level < acc.selectedAdvQuest.level) ||
					(acc.selectedAdvQuest.questType == QuestType.CrewStar && acc.IsCrewCanStarUp(cfgCrew))
				)
				{
					highlight = true;
				}
				else
				{
					highlight = false;
				}
			}
			else
			{
				highlight = false;
			}

            // Fraction of medals held for the next star, e.g. 6 of 10 gives 0.6; it is not capped,
            // so extra medals push it above 1.
            shardProgress = iShardStack / (float)cfgCrew.UnlockShardCount(nextStar);
        }

        private void UpdateLevelnName()
        {
            if (cfgCrew == null) return;

			// Shows level 1 for an unowned crew, and the last entry of levelMax as the cap.
			level = string.Format(Language.Get("Lv {0}/{1}"), (usrCrew != null ? usrCrew.level : 1), cfgCrew.levelMax[cfgCrew.levelMax.Length - 1]);

            if (usrCrew != null)
                name = string.Format("{0} {1}({2})[-]", Language.Get(cfgCrew.name), "[ffc864]", level);
            else
                name = cfgCrew.name;
        }
        /// <summary>
        /// Only called with a non-null usrCrew; nextStar is capped at 6, so star 5 and star 6 both
        /// give 6.
        /// </summary>
        private void UpdateStar()
        {
            star = ItemService.GetStarSprite(usrCrew.star);
            nextStar = Mathf.Clamp(usrCrew.star + 1, 0, 6);
        }

        public void Unlock()
        {
            highlight = false;
            // Unowned crews star up from 0, which is the unlock.
            CrewService.StarUp(cfgCrew.repoId, usrCrew != null ? usrCrew.star : 0, UnlockCallback);
        }

        private void UnlockCallback(bool ok)
        {
            if (ok)
            {
				AppVM.PlaySfx("sfx evolve");
				// Setting the shared id before ItemChanged lets the button rebuilt for this crew
				// show justUnlocked.
				unlockedCrewId = cfgCrew.repoId;
				if( panelCrewsVm != null )
					panelCrewsVm.ItemChanged();
            }
            else
            {
                MessageVM.CreateMessage("Error", CrewService.status, "OK", null, false, string.Empty, null, false, true);
            }

            // AutoPlayVM gets the result on success and on failure.
            Instance<AutoPlayVM>(true).CrewStarUpCallback(ok);
        }

		public override void Dispose()
		{
			if( popupVm != null)
				popupVm.Close();

			base.Dispose();
		}
	}
}
