using Model;
using Newtonsoft.Json.Linq;
using Service;
using View;

namespace ViewModel
{
	/// <summary>
	/// A panel displayed when there is an ongoing network call in the background
	/// </summary>
	[ViewModelAttribute(typeof(PanelConnectingView))]
	public class PanelConnectingVM : BaseVM {
		//Constructors
		public PanelConnectingVM(VMBundle parameterBundle = null) : base(null) {
		}
		
		/// <summary>
		/// Adds a blocking screen if connecting; removes if not
		/// </summary>
		public static void SetBlockingMode(bool block) {
			// Only acts on an open instance and does nothing when none exists, whereas ShowWindow
			// and HideWindow pass true to Instance.
			PanelConnectingVM vm = VMManager.ResolveSingle<PanelConnectingVM>(e => !e.closed);
			if (vm != null) {
				if (!block) {
					vm.Hide();
				} else {
					vm.Show();
				}
			}
		}
		
		private static void OnNetworkCallStarted(bool blocking) {
			if (blocking) {
				ShowWindow();
			}
		}

		/// <summary>
		/// Only the blocking flag is used; the other two parameters are there to match the event's
		/// signature.
		/// </summary>
		private static void OnNetworkCallFinished(bool dummy1, JObject dummy2, bool blocking) {
			if (blocking) {
				HideWindow();
			}
		}
		
		private static void ShowWindow() {
			Instance<PanelConnectingVM>(true).Show();
		}
		
		private static void HideWindow(bool dummy) {
			HideWindow();
		}
		
		private static void HideWindow() {
			Instance<PanelConnectingVM>(true).Hide();
		}

		private static bool initDone = false;
		public static void Init() {
			// The guard stops a second Init from subscribing every handler twice, which would show
			// and hide the window twice per call.
			if (initDone) {
				return;
			}
			initDone = true;
			// watch when any netwrk request is ongoing to display the wait screen
			Connector.onNetworkCallStart += OnNetworkCallStarted;
			Connector.onNetworkCallFinish += OnNetworkCallFinished;
			FacebookService.onFBActionStart += ShowWindow;
			FacebookService.onFBActionFinish += HideWindow;
		}

		/// <summary>
		/// Resets the guard so a later Init subscribes again.
		/// </summary>
		public static void UnBind() {
			initDone = false;
			Connector.onNetworkCallStart -= OnNetworkCallStarted;
			Connector.onNetworkCallFinish -= OnNetworkCallFinished;
			FacebookService.onFBActionStart -= ShowWindow;
			FacebookService.onFBActionFinish -= HideWindow;
		}
	}
}
