/*
 * Application-wide view model whose static helpers send scene loading, garbage collection, delayed
 * calls and analytics logging to the AppView of the open AppVM. When VMManager finds no AppVM that
 * is not closed, the helper creates one with CreateViewModel. Audio helpers work directly on every
 * open AudioVM rather than through the view. Other helpers open pages in the in-app browser, play
 * one-shot clips, and ask for quit confirmation on escape when no popup takes the key.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using View;

namespace ViewModel
{
	[ViewModel(typeof(AppView))]
	public class AppVM : BaseVM
	{
		public class Parameters
		{
			public Parameters()
			{
			}
		}

		#region variable
		private bool _quitAppOnBroswerClose;
		#endregion

		#region constructor
		/// <summary>
		/// The bundle is optional; when given, its Parameters are read and handed to UpdateContent,
		/// whose body is empty.
		/// </summary>
		public AppVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null) UpdateContent(parameterBundle.Read<Parameters>());
		}
		#endregion

		#region accessor
		public bool quitApOnBroswerClose
		{
			get
			{
				return _quitAppOnBroswerClose;
			}
			set
			{
				SetProperty(ref _quitAppOnBroswerClose, value, () => quitApOnBroswerClose);
			}
		}
		#endregion

		#region methods
		public void UpdateContent(Parameters parameters)
		{

		}
		/// <summary>
		/// Each static helper uses this resolve-or-create step, so callers need no reference to an
		/// AppVM; the cast assumes the view is an AppView.
		/// </summary>
		public static void GarbageCollect()
		{
			// get
			AppVM singleObj = VMManager.ResolveSingle<AppVM>(e => (e.closed == false));
			if (singleObj == null) singleObj = CreateViewModel<AppVM>();
			((AppView)singleObj.view).GarbageCollect();
		}

		public static void LoadLevel(string levelName, bool fadeOut = true, bool fadeIn = true, bool keepVM = false, bool garbageCollect = false)
		{
			// get
			AppVM singleObj = VMManager.ResolveSingle<AppVM>(e => (e.closed == false));
			if (singleObj == null) singleObj = CreateViewModel<AppVM>();
			((AppView)singleObj.view).LoadLevel(levelName, fadeOut, fadeIn, keepVM, garbageCollect);
		}

		public static void CallCoroutine(Action action, float delay = 0.0f)
		{
			// get
			AppVM singleObj = VMManager.ResolveSingle<AppVM>(e => (e.closed == false));
			if (singleObj == null) singleObj = CreateViewModel<AppVM>();
			// AppView.Call takes an EventDelegate.Callback, so the Action is wrapped in a lambda
			// that invokes it when the callback runs.
			EventDelegate.Callback callback = () => action();
			((AppView)singleObj.view).Call(callback, delay);
		}

		/// <summary>
		/// Open audios on another track fade out only when removeAll is true, sound effects
		/// included; one already on the requested track has its fade-out cancelled and is reused.
		/// Example: A and B open, request B, so A fades out and B is returned unchanged, with the
		/// fade, volume and pitch arguments ignored; with several matches the last one wins.
		/// </summary>
		public static AudioVM LoadBgm(string bgm, float fadeInTime = 5f, float fadeOutTime = 2f, float volume = .8f, bool play = true, bool removeAll = true, bool isSfx = false, float pitch = 1f)
		{
			// get
			var allAudios = VMManager.ResolveMult<AudioVM>(e => (e.closed == false)).ToArray();
			bool containsBgm = false;
			AudioVM returnVM = null;
			foreach (var audio in allAudios)
			{
				if (audio.bgm != bgm)
				{
					if (removeAll) audio.FadeOut();
				}
				else
				{
					containsBgm = true;
					audio.StopFadeOut();
					returnVM = audio;
				}
			}
			if (!containsBgm) return AudioVM.Create(bgm, fadeInTime, fadeOutTime, volume, play, isSfx, pitch);
			else return returnVM;
		}

		public static void FadeOutAllBgm()
		{
			var allAudios = VMManager.ResolveMult<AudioVM>(e => (e.closed == false)).ToArray();
			foreach (var audio in allAudios)
			{
				// Unlike LoadBgm, this leaves entries flagged as sound effects playing.
				if (audio.isSfx == false) audio.FadeOut();
			}
		}

		public static void PlaySfx(string sfx)
		{
			NGUITools.PlaySound((AudioClip)Resources.Load("07_sfx/" + sfx));
		}

		public void Escape()
		{
			// The confirmation appears only when PopupVM.Escape returns false; OK calls
			// Application.Quit and Cancel has no callback.
			if (PopupVM.Escape() == false)
			{
				MessageVM.CreateMessage("Confirmation",
					"Are you sure to quit?",
					"OK", () => Application.Quit(),
					true, "Cancel", null, false, false);
			}
		}

		public static void LogGaEvent(string eventCategory, string eventAction, string eventLabel, long value)
		{
			// get
			AppVM singleObj = VMManager.ResolveSingle<AppVM>(e => (e.closed == false));
			if (singleObj == null) singleObj = CreateViewModel<AppVM>();
			((AppView)singleObj.view).OnGAEvent(eventCategory, eventAction, eventLabel, value);
		}

		public static void LogTransaction(string transId, string packageName, double revenue, double tax, double shipping, string currencyCode)
		{
			// get
			AppVM singleObj = VMManager.ResolveSingle<AppVM>(e => (e.closed == false));
			if (singleObj == null) singleObj = CreateViewModel<AppVM>();
			((AppView)singleObj.view).OnGATransaction(transId, packageName, revenue, tax, shipping, currencyCode);
		}

		public static void OpenURL(string url)
		{
			InAppBrowser.OpenURL(url);
		}

		public static void OpenURL(string url, bool quitAfterClose)
		{
			if (quitAfterClose)
			{
				// With quitAfterClose set, the browser gets options whose back button shows the
				// localized "OK" text; otherwise default options apply.
				var option = new InAppBrowser.DisplayOptions();
				option.backButtonText = Language.Get("OK");

				InAppBrowser.OpenURL(url, option);
			}
			else
			{
				InAppBrowser.OpenURL(url);
			}
		}

		/// <summary>
		/// These page helpers each pass a fixed address to the one-argument OpenURL.
		/// </summary>
		public static void PrivacyPolicy()
		{
			OpenURL("http://www.garrodex.example/_privacy-policy/");
		}

		public static void TermsOfUse()
		{
			OpenURL("http://www.garrodex.example/_terms-of-use/");
		}

		public static void Eula()
		{
			OpenURL("http://www.garrodex.example/_eula/");
		}

		public static void DrawlotDetails()
		{
			OpenURL("http://www.garrodex.example/overspace/_drawlots");
		}


		#endregion


	}
}
