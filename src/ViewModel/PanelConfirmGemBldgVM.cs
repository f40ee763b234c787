/*
 * Drives a popup that asks the player to confirm spending gems and offers a checkbox whose state
 * is saved in PlayerPrefs under a key the caller chooses. Create packs the callback, message and
 * key into a VMBundle. The constructor reads them back through UpdateContent and then loads the
 * checkbox state from that key. Ok runs the callback and closes the popup, and Checkbox flips and
 * saves the state.
 */
using UnityEngine;

namespace ViewModel
{
	[ViewModel(typeof(View.PanelConfirmGemBldgView))]
	public class PanelConfirmGemBldgVM : PopupVM
	{
		public class Parameters
		{
			public EventDelegate.Callback kAction;
			public string message;
			public string playerPrefKey;
		}

		public string message
		{
			get { return _message; }
			set { SetProperty(ref _message, value, () => message); }
		}
		public string playerPrefKey
		{
			get { return _playerPrefKey; }
			set { SetProperty(ref _playerPrefKey, value, () => playerPrefKey); }
		}

		public EventDelegate.Callback action
		{
			get { return _action; }
			set { SetProperty(ref _action, value, () => action); }
		}

		public bool toggleEnabled
		{
			get
			{
				return _toggleEnabled;
			}

			set
			{
				SetProperty(ref _toggleEnabled, value, () => toggleEnabled);
			}
		}
	
		/// <summary>
		/// The bundle is optional; without it the message and key keep their initial values.
		/// </summary>
		public PanelConfirmGemBldgVM(VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			// This must run after UpdateContent so that the key read here is the caller's key; a
			// stored 1 means checked, and any other value or a missing entry means unchecked.
			toggleEnabled = PlayerPrefs.GetInt(playerPrefKey, 0) == 1;
		}

		public void Ok()
		{
			// A null callback is allowed: the popup just closes. Otherwise the callback runs
			// before Close.
			if (action != null)
			{
				action();
			}
			Close();
		}

		public void Checkbox()
		{
			toggleEnabled = !toggleEnabled;

			// Saves 1 or 0 so that the next construction under the same key restores this state.
			PlayerPrefs.SetInt(playerPrefKey, toggleEnabled ? 1 : 0);
		}
	
		public void UpdateContent(Parameters parameters)
		{
			message = parameters.message;
			playerPrefKey = parameters.playerPrefKey;
			action = parameters.kAction;
		}

		public static PanelConfirmGemBldgVM Create(EventDelegate.Callback kAction, string message, string playerPrefKey)
		{
			VMBundle parameters = new VMBundle();

			Parameters p = new Parameters
				{
					kAction = kAction,
					message = message,
					playerPrefKey = playerPrefKey
				};

			parameters.Write(p);
			// The Parameters written here match what the constructor reads with
			// Read<Parameters>().
			return CreateViewModel<PanelConfirmGemBldgVM>(parameters);
		}

		private string _message = string.Empty;
		private EventDelegate.Callback _action;
		private bool _toggleEnabled;
		private string _playerPrefKey = string.Empty;
	}
}
