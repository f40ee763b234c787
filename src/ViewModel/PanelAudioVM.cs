/*
 * A popup with two switches, background music and sound effects, stored in PlayerPrefs as 1 or 0
 * under "bgm" and "sfx" and read as on when no value is saved. Each toggle saves the new state and
 * passes it to a static handler that other code can set. Closing the panel while it is still open
 * toggles pause on an open battle control.
 */
using System;
using Model;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(View.PanelAudioView))]
	public class PanelAudioVM : PopupVM
	{
		/// <summary>
		/// Static listeners called with the new state after each toggle; when null, the toggle only
		/// saves.
		/// </summary>
		public static Action<bool> bgmStatusHandler;
		public static Action<bool> sfxStatusHandler;

		private bool _bgmEnabled;
		private bool _sfxEnabled;
		
		public class Parameters
		{
		}

		public PanelAudioVM (VMBundle parameterBundle = null)
		{
			if (parameterBundle != null)
			{
				UpdateContent(parameterBundle.Read<Parameters>());
			}

			bgmEnabled = (PlayerPrefs.GetInt ("bgm", 1) == 1);
			sfxEnabled = (PlayerPrefs.GetInt ("sfx", 1) == 1);
		}

		public bool bgmEnabled {
			get {
				return _bgmEnabled;
			}
			set {
				SetProperty (ref _bgmEnabled, value, () => bgmEnabled);
			}
		}

		public bool sfxEnabled {
			get {
				return _sfxEnabled;
			}
			set {
				SetProperty (ref _sfxEnabled, value, () => sfxEnabled);
			}
		}

		public void Bgm ()
		{
			bgmEnabled = !bgmEnabled;
			PlayerPrefs.SetInt ("bgm", bgmEnabled ? 1 : 0);

			if (bgmStatusHandler != null) {
				bgmStatusHandler.Invoke (bgmEnabled);
			}
		}

		public void Sfx ()
		{
			sfxEnabled = !sfxEnabled;
			PlayerPrefs.SetInt ("sfx", sfxEnabled ? 1 : 0);
			// Sound effects also set NGUI's global sound volume to full or mute.
			NGUITools.soundVolume = sfxEnabled ? 1 : 0;

			if (sfxStatusHandler != null) {
				sfxStatusHandler.Invoke (sfxEnabled);
			}
		}

		public static PanelAudioVM Create ()
		{
			var parameterBundle = new VMBundle ();
			Parameters parameters = new Parameters ();
			parameterBundle.Write(parameters);
			return CreateViewModel<PanelAudioVM>(parameterBundle);
		}

		public void UpdateContent (Parameters parameters)
		{
		}

		/// <summary>
		/// The closed check means only the first close toggles pause; later calls go straight to
		/// the base close.
		/// </summary>
		public override void Close ()
		{
			if (!closed) {
				var ctrl = VMManager.ResolveSingle<PanelBattleControlVM>(e => !e.closed);
				if(ctrl != null) {
					ctrl.TogglePause();
				}
			}

			base.Close();
		}
	}
}
