/*
 * Shows the ultimate-skill splash for one battle character. The parameters supply the
 * BattleCharVM. The constructor reads that character's ultimate skill name and description, team
 * and portrait, then plays the ultimate starter sound. The view calls AnimationFinished to close
 * the panel.
 */
using View;
using ViewModel;
using Model;
using UnityEngine;
using Model.Character;


namespace ViewModel 
{
	[ViewModelAttribute(typeof(PanelUltimateView))]
	public class PanelUltimateVM : BaseVM
	{
		private Team _team;
		private string _skillName = "skillname";
		private string _skillDesc = "skillDesc";
		private string _heroPic = "skill_char_1a";
		private BattleCharVM _battleCharVm;

		private GCharacter gCharacter;

		public PanelUltimateVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null) 
			{
				UpdateContent (parameterBundle.Read<Parameters> ());
			}

			// Requires a bundle carrying a BattleCharVM; without one, battleCharVm is null and
			// this line throws.
			gCharacter = battleCharVm.character;

			skillName = Language.Get (gCharacter.ultimateSkill.skill.skillName);
			// The lookup key is the skill description key with " one line" appended, so a key "X"
			// is looked up as "X one line".
			skillDesc = Language.Get (gCharacter.ultimateSkill.skill.skillDesc + " one line");
			team = gCharacter.team;

			heroPic = gCharacter.ultimateCharIcon;

			AppVM.PlaySfx("sfx battle ult starter");

		}
		public string skillName
		{
			set { this.SetProperty(ref _skillName, value, () => skillName); }
			get { return _skillName; }
		}
		public string skillDesc
		{
			set { this.SetProperty(ref _skillDesc, value, () => skillDesc); }
			get { return _skillDesc; }
		}
		public string heroPic
		{
			set { this.SetProperty(ref _heroPic, value, () => heroPic); }
			get { return _heroPic; }
		}
		public Team team
		{
			set { this.SetProperty(ref _team, value, () => team); }
			get { return _team; }
		}

		public BattleCharVM battleCharVm
		{
			set { this.SetProperty(ref _battleCharVm, value, () => battleCharVm); }
			get { return _battleCharVm; }
		}
		public void UpdateContent(Parameters parameters)
		{
			battleCharVm = parameters.battleCharVm;
		}

		/// <summary>
		/// Closes the panel once the splash animation ends.
		/// </summary>
		public void AnimationFinished()
		{
			Close();
		}
        public class Parameters
	    {
			public BattleCharVM battleCharVm;
	    }
	}
}
