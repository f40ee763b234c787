/*
 * Lets the player pick one of four character classes, shows that class's description, and creates
 * a hero for it. Class1 to Class4 each set characterClass and desc as a pair, and the constructor
 * calls Class1, so Ranger is the starting choice. Create maps the class to a ship id, loads that
 * UsrShip and hands it to CharacterService.Create. On success the callback loads the Friend scene;
 * on failure it offers a Retry that runs Create again.
 */
using ZeroFormatter;
using UnityEngine;

using Model;
using Model.Character;
using Model.Item;

using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelJobSelectView))]
	public class PanelJobSelectVM : BaseVM
	{
		/// <summary>
		/// Prefix joined directly to the icon name, so it must end with a slash.
		/// </summary>
		private string iconPath = "03_Textures/UI/icon portrait/";

		private string _desc = "desc";
		public string desc
		{
			get { return _desc; }
			set { SetProperty(ref _desc, value, () => desc); }
		}

		private CharacterClass _characterClass = CharacterClass.Ranger;
		public CharacterClass characterClass
		{
			get { return _characterClass; }
			set { SetProperty(ref _characterClass, value, () => characterClass); }
		}

		public PanelJobSelectVM(VMBundle parameterBundle = null) : base(null)
		{
			// Subscribing first and then calling the handler if login is already done makes it run
			// whether login finishes before or after construction. Dispose removes the
			// subscription.
			Service.GameAccountService.onLoginDone += OnLoginDone;

			if (Service.GameAccountService.loginDone)
				OnLoginDone();
			
			Class1();

		}

		public override void Dispose()
		{
			// Removing the handler stops the service's event from keeping this view model
			// reachable.
			Service.GameAccountService.onLoginDone -= OnLoginDone;
			base.Dispose();
		}

		private void OnLoginDone()
		{
		}

		public void Create()
		{
			string iconName = "m_portrait_001";
            // The default "1" is used for any class not listed in the switch.
            string shipId = "1";

			string portrait = iconPath + iconName;

            switch (characterClass)
            {
                case CharacterClass.Ranger:
                    shipId = "1";
                    break;
                case CharacterClass.Speeder:
                    shipId = "2";
                    break;
                case CharacterClass.Tank:
                    shipId = "3";
                    break;
                case CharacterClass.Battleship:
                    shipId = "4";
                    break;
            }

            UsrShip usrShip = RepositoryDao<UsrShip>.Get(shipId);
			Service.CharacterService.Create(portrait, string.Empty, usrShip, CreateHeroCallback);

		}

		private void CreateHeroCallback(bool pStatus)
		{
			if (pStatus)
			{
				AppVM.LoadLevel("Friend", true, true);
			}
			else
			{
				// The retry reads characterClass again when clicked, so a class changed in the
				// meantime is used.
				MessageVM.CreateMessage("Error", Service.CharacterService.instance.status, "Retry", new EventDelegate.Callback(() =>
                {
                    Create();
                }), false);
			}
		}

		public void Class1()
		{
			characterClass = CharacterClass.Ranger;
			desc = "Fighter Desc";
		}

		public void Class2()
		{
			characterClass = CharacterClass.Speeder;
			desc = "Miner Desc";
		}

		public void Class3()
		{
			characterClass = CharacterClass.Tank;
			desc = "Trader Desc";
		}

		public void Class4()
		{
			characterClass = CharacterClass.Battleship;
			desc = "Traveller Desc";
		}

		public class Parameters
		{
		}
    }
}
