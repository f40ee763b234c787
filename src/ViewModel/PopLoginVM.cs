/*
 * Runs a chained login: LoginFlow, then Register if no account exists, then Login, then CreateHero
 * if no ship exists. After CreateHero, LoginFlow runs again, and its final callback sets loginDone
 * and shows the chat. A false result at any step ends the chain with no message. The status
 * property is bound to the status of both the account service and the character service.
 */
using ZeroFormatter;
using Model;
using Model.Character;
using Model.Item;
using System.Collections.Generic;
using UnityEngine;
using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PopLoginView))]
	public class PopLoginVM : BaseVM
	{
		private string _status;
		public string status
		{
			get { return _status; }
			set { SetProperty(ref _status, value, () => status); }
		}

		private bool _loginDone;
		public bool loginDone
		{
			get { return _loginDone; }
			set { SetProperty(ref _loginDone, value, () => loginDone); }
		}

		public PopLoginVM(VMBundle parameterBundle = null) : base(null)
		{
			_status = string.Empty;

			// Both services are bound to the same status property.
			BindValue(Service.GameAccountService.instance, gas => gas.status, () => this.status);
			BindValue(Service.CharacterService.instance, gas => gas.status, () => this.status);

			if (parameterBundle != null)
				UpdateContent(parameterBundle.Read<Parameters>());

			PanelConnectingVM.Init();

			// Taken from the service, so a popup opened after login starts in the done state.
			loginDone = Service.GameAccountService.loginDone;
			
		}

		public void CreateUser()
        {
            Service.GameAccountService.LoginFlow(LoginFlowCallback);
        }

        private void DefaultCallback(bool pStatus)
		{
		}

		/// <summary>
		/// There are three outcomes: register a new account, create a missing hero, or finish by
		/// showing the chat.
		/// </summary>
		public void LoginFlowCallback(bool res)
		{
			if (!res)
				return;

			if (!Service.GameAccountService.HasRegisteredAccount())
				Service.GameAccountService.Register("TestUser", string.Empty, RegisterCallback);
			else
			{
				if(Service.GameAccountService.GetCurrentUsrShip() == null)
					CreateHero();
				else
				{
					loginDone = true;

					BaseVM.Instance<ChatVM>(true).Show();
				}
			}
		}

		public void RegisterCallback(bool res)
		{
			if (!res)
				return;

			Service.GameAccountService.Login(LoginCallback);
		}

		public void LoginCallback(bool res)
		{
			if (!res)
				return;
			
			// When a ship already exists after Login, the chain stops here without setting
			// loginDone or showing the chat.
			if(Service.GameAccountService.GetCurrentUsrShip() == null)
				CreateHero();
		}

		public void CreateHero()
		{
             // A fixed starter hero: Ranger class, attack and defence 1, hp 10, every multiplier
             // 1, and five preset skill ids.
             UsrShip ufa = new UsrShip
            {
                classType = CharacterClass.Ranger,
                character = new Model.Character.Character
                {
                    name = "Player",
                    stat = new CharStat
                    {
                        atk = 1,
                        atkMult = 1f,
                        df = 1,
                        dfMult = 1f,
                        hp = 10,
                        hpMult = 1f,
                    },
                    gameSkillList = new List<string>()
                    {
                        "10003",
                        "10004",
                        "10005",
                        "10006",
						"10001",
                    }
                },
            };

            Service.CharacterService.Create("f_portrait_001", "TestingHero", ufa, CreateUserCallback);
		}

		public void CreateUserCallback(bool res)
		{
			if(res)
				Service.GameAccountService.LoginFlow(LoginFinalCallback);
		}

		public void LoginFinalCallback(bool res)
		{
			if (!res)
				return;

			loginDone = true;
			
			BaseVM.Instance<ChatVM>(true).Show();
		}

		public void UpdateContent(Parameters parameters)
		{
			
		}

		public class Parameters
		{
		}
	}
}
