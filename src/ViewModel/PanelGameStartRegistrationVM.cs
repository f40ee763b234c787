/*
 * Collects a user name and gender, then hands the trimmed name to the shared LoginVM and calls
 * Register. On construction it prepares NameGenerator, fills the name from the first non-empty
 * saved social-network name, and registers with PopupVM using X as the callback. X closes the
 * popup and returns PanelGameStartVM to page 1. RandomName takes a name from NameGenerator for the
 * chosen gender.
 */
using System;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(PanelGameStartRegistrationView))]
	public class PanelGameStartRegistrationVM : BaseVM
	{
		public class Parameters
		{
			public string userName
			{
				get;
				set;
			}
		}

		private bool _isMale = true;

		private string _userName = string.Empty;

		public bool isMale
		{
			get
			{
				return this._isMale;
			}
			set
			{
				base.SetProperty<bool>(ref this._isMale, value, () => this.isMale);
			}
		}

		public string userName
		{
			get
			{
				return this._userName;
			}
			set
			{
				base.SetProperty<string>(ref this._userName, value, () => this.userName);
			}
		}

		public PanelGameStartRegistrationVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null)
			{
				this.UpdateContent(parameterBundle.Read<PanelGameStartRegistrationVM.Parameters>());
			}
			NameGenerator.instance.Setup();
			// This runs after UpdateContent, so the saved social name, even an empty one, replaces
			// any name passed in the parameters.
			this.InitNameFromSocialNetwork();
			PopupVM.Add(this, new EventDelegate.Callback(this.X));
		}

		public override void Close()
		{
			PopupVM.Remove(this);
			base.Close();
		}

		private void InitNameFromSocialNetwork()
		{
			// Tries FBName, then GoogleName, then GameCenterName, so with no FBName but a saved
			// GoogleName the Google name is used.
			string text = PlayerPrefs.GetString("FBName", string.Empty);
			if (text == string.Empty)
			{
				text = PlayerPrefs.GetString("GoogleName", string.Empty);
			}
			if (text == string.Empty)
			{
				text = PlayerPrefs.GetString("GameCenterName", string.Empty);
			}
			this.userName = text;
		}

		public void Done()
		{
			// For an empty name this shows an info message and leaves the popup open.
			if (this.userName == string.Empty)
			{
				MessageVM.CreateMessage("Info", "Please enter a name.", "OK", null, false, string.Empty, null, false, true);
				return;
			}
			LoginVM loginVM = BaseVM.Instance<LoginVM>(true);
			loginVM.userName = this.userName.Trim();
			loginVM.Register();
			this.Close();
		}

		public void X()
		{
			this.Close();
			BaseVM.Instance<PanelGameStartVM>(true).ShowPage1();
		}

		public void UpdateContent(PanelGameStartRegistrationVM.Parameters parameters)
		{
			this.userName = parameters.userName;
		}

		public string RandomName()
		{
			NameGenerator.instance.SetGender(this.isMale);
			this.userName = NameGenerator.instance.GetRandomName();
			return this.userName;
		}
	}
}
