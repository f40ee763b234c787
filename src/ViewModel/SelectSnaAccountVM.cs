/*
 * A popup listing account entries that arrive through Parameters. Cancel resets the start screen
 * only when the active scene is "Login" and the flag is still set: page 2 if login is done,
 * otherwise page 1. It then closes the popup. CloseWithoutTouchingGameStart clears the flag before
 * cancelling.
 */
using ZeroFormatter;
using Model;
using Model.Character;
using Model.Item;
using UnityEngine.SceneManagement;
using UnityEngine;

using ViewModel;
using View;

namespace ViewModel
{
	[ViewModel(typeof(SelectSnaAccountView))]
	public class SelectSnaAccountVM : PopupVM
	{

		private SnaAccountVM.Parameters[] _snaAccounts;
		public SnaAccountVM.Parameters[] snaAccounts
		{
			get { return _snaAccounts; }
			set { SetProperty(ref _snaAccounts, value, () => snaAccounts); }
		}

		/// <summary>
		/// Starts true and is only ever cleared, so after CloseWithoutTouchingGameStart every later
		/// Cancel on this instance also skips the start screen.
		/// </summary>
		private bool touchGameStartOnClose = true;

        public SelectSnaAccountVM(VMBundle parameterBundle = null)
        {

            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

        }

		public void CloseWithoutTouchingGameStart()
		{
			touchGameStartOnClose = false;
			Cancel();
		}

        public void Cancel()
        {
            Scene scene = SceneManager.GetActiveScene();
			if (scene.name == "Login" && touchGameStartOnClose)
			{
                if (Service.GameAccountService.loginDone)
                    BaseVM.Instance<PanelGameStartVM>(true).ShowPage2();
                else
                    BaseVM.Instance<PanelGameStartVM>(true).ShowPage1();
			}

            Close();
        }

		public override void Close()
		{
			base.Close();
		}
		
		public void UpdateContent(Parameters parameters)
		{
			// Stays null when the bundle's parameters carried no array.
			snaAccounts = parameters.snaAccounts;
		}

		public class Parameters
		{
			public SnaAccountVM.Parameters[] snaAccounts;
		}
	}
}
