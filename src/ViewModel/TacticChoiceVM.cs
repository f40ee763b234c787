/*
 * View model behind one tactic selector for a ship class on the left or right side of a fleet. The
 * constructor and UpdateContent load the saved tactic from PlayerPrefs and build the class's three
 * button sprites and labels. Choice maps a button index to a tactic and saves it under the same
 * key, and Toggle keeps at most one open selector extended. The key combines an optional "Test"
 * prefix, the fleet type, the side and the ship class, so balance-test choices are stored apart
 * from normal ones.
 */
using System;
using UnityEngine;

#region Models

using Server = Model;

#endregion

namespace ViewModel
{
	[ViewModel(typeof(global::View.TacticChoiceView))]
	public class TacticChoiceVM : BaseVM
	{
		private Server.CharacterClass _shipType;
		private Server.FleetType _fleetType;
		/// <summary>
		/// Holds three entries, one per button; Choice and UpdateContent index into it by button
		/// position.
		/// </summary>
		private string[] _buttonSprites = new string[3];
		private string _currentSprite;
		private Server.Tactic _currentTactic;
		private string[] _buttonTexts = new string[3];
		/// <summary>
		/// Key prefix and side label are set in UpdateContent and reused by Choice, so Choice saves
		/// under the key that was loaded.
		/// </summary>
		private string prefix = string.Empty;
		private string side = string.Empty;
		private bool _unlocked;
		private bool _extended;
		private bool _testing;
		private bool _left;

		public TacticChoiceVM(VMBundle parameterBundle = null) : base(null)
		{
			// This check has to come before UpdateContent, because UpdateContent derives the
			// "Test" key prefix from testing.
			var test = VMManager.ResolveSingle<BattleBalanceTestVM>(e => !e.closed);
			if (test != null)
			{
				testing = true;
			}
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}
		}

		#region Properties
		public Server.CharacterClass shipType
		{
			get { return _shipType; }
			set { SetProperty(ref _shipType, value, () => shipType); }
		}

		public Server.FleetType fleetType
		{
			get { return _fleetType; }
			set { SetProperty(ref _fleetType, value, () => fleetType); }
		}

		public string[] buttonSprites
		{
			get { return _buttonSprites; }
			set { SetProperty(ref _buttonSprites, value, () => buttonSprites); }
		}

		public string currentSprite
		{
			get { return _currentSprite; }
			set { SetProperty(ref _currentSprite, value, () => currentSprite); }
		}

		public Server.Tactic currentTactic
		{
			get { return _currentTactic; }
			set { SetProperty(ref _currentTactic, value, () => currentTactic); }
		}

		public string[] buttonTexts
		{
			get { return _buttonTexts; }
			set { SetProperty(ref _buttonTexts, value, () => buttonTexts); }
		}

		public bool unlocked
		{
			get { return _unlocked; }
			set { SetProperty(ref _unlocked, value, () => unlocked); }
		}

		public bool extended
		{
			get { return _extended; }
			set { SetProperty(ref _extended, value, () => extended); }
		}

		public bool testing
		{
			get { return _testing; }
			private set { SetProperty(ref _testing, value, () => testing); }
		}

		public bool left
		{
			get { return _left; }
			private set { SetProperty(ref _left, value, () => left); }
		}

		#endregion

		/// <summary>
		/// Flips this selector; when it opens, every other open TacticChoiceVM is collapsed, so
		/// only one panel is extended at a time.
		/// </summary>
		public void Toggle()
		{
			extended = !extended;
			if (extended)
			{
				var resolveMult = VMManager.ResolveMult<TacticChoiceVM>(e => !e.closed);
				foreach (var viewModel in resolveMult)
				{
					if (viewModel != this)
					{
						viewModel.extended = false;
					}
				}
			}
		}

		/// <summary>
		/// Button index i becomes a tactic by adding the class's offset in the Tactic enum: 0 for
		/// Tank, 4 for Speeder, 7 for Ranger. For example, Ranger with i = 1 gives (Tactic)8 and
		/// sprite buttonSprites[1].
		/// </summary>
		public void Choice(int i)
		{
			switch (shipType)
			{
				case Server.CharacterClass.Tank:
					{
						currentTactic = (Server.Tactic)i;
						currentSprite = buttonSprites[i];
					}
					break;
				case Server.CharacterClass.Speeder:
					{
						currentTactic = (Server.Tactic)(4 + i);
						currentSprite = buttonSprites[i];
					}
					break;
				case Server.CharacterClass.Ranger:
					{
						currentTactic = (Server.Tactic)(7 + i);
						currentSprite = buttonSprites[i];
					}
					break;
			}
			// The format puts the prefix first, so a test run on the left with Tank and fleet type
			// F is stored as "TestF.LeftTank".
			PlayerPrefs.SetString(string.Format("{3}{0}.{1}{2}", fleetType, side, shipType, prefix), currentTactic.ToString());
		}

		/// <summary>
		/// Wraps default Parameters in a bundle, so the constructor's UpdateContent runs with the
		/// default ship class and left = false.
		/// </summary>
		public static TacticChoiceVM Create()
		{
			var bundle = new VMBundle();
			var parameters = new Parameters();
			bundle.Write(parameters);
			var viewModel = CreateViewModel<TacticChoiceVM>(bundle);
			return viewModel;
		}

		public void UpdateContent(Parameters parameters)
		{
			shipType = parameters.shipType;
			left = parameters.left;
			// If no open fleet-choice panel exists, fleetType keeps its previous value, and the
			// key is built from that.
			var panelFleetChoiceVm = VMManager.ResolveSingle<PanelFleetChoiceVM>(e => !e.closed);
			if (panelFleetChoiceVm != null)
			{
				fleetType = panelFleetChoiceVm.fleetType;
			}

			var tactic = string.Empty;
			prefix = testing ? "Test" : string.Empty;
			side = left ? "Left" : "Right";
			switch (shipType)
			{
				case Server.CharacterClass.Tank:
					{
						// If no value is saved yet, the default is the class's Normal tactic. The
						// sprite index subtracts nothing here, because Tank tactics start at 0 in
						// the enum.
						tactic = PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", fleetType, side, shipType, prefix), Server.Tactic.TankNormal.ToString());
						buttonSprites = new string[] { "v8_tactics_icon_tank1", "v8_tactics_icon_tank2", "v8_tactics_icon_tank1" };
						buttonTexts = new string[] { "Normal", "Defensive", "Offensive" };

						currentTactic = Service.FleetService.GetTactic(tactic);
						currentSprite = buttonSprites[(int)currentTactic];
					}
					break;
				case Server.CharacterClass.Speeder:
					{
						tactic = PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", fleetType, side, shipType, prefix), Server.Tactic.SpeederNormal.ToString());
						buttonSprites = new string[] { "v8_tactics_icon_speeder1", "v8_tactics_icon_speeder2", "v8_tactics_icon_speeder1" };
						buttonTexts = new string[] { "Normal", "Hidden", "Defensive" };

						currentTactic = Service.FleetService.GetTactic(tactic);
						// Speeder tactics start at 4, so a saved value of (Tactic)5 selects
						// buttonSprites[1].
						currentSprite = buttonSprites[(int)currentTactic - 4];
					}
					break;
				case Server.CharacterClass.Ranger:
					{
						tactic = PlayerPrefs.GetString(string.Format("{3}{0}.{1}{2}", fleetType, side, shipType, prefix), Server.Tactic.RangerNormal.ToString());
						buttonSprites = new string[] { "v8_tactics_icon_ranger1", "v8_tactics_icon_ranger2", "v8_tactics_icon_ranger1" };
						buttonTexts = new string[] { "Normal", "Long Range", "Defense" };

						currentTactic = Service.FleetService.GetTactic(tactic);
						// Ranger tactics start at 7, so subtracting 7 turns the saved tactic back
						// into a button index from 0 to 2.
						currentSprite = buttonSprites[(int)currentTactic - 7];
					}
					break;
			}

			unlocked = Service.GameAccountService.IsPvpUnlocked;
		}

		/// <summary>
		/// Carried through a VMBundle from Create into the constructor; left chooses the "Left" or
		/// "Right" part of the PlayerPrefs key.
		/// </summary>
		public class Parameters
		{
			public Server.CharacterClass shipType;
			public bool left;
		}
	}
}
