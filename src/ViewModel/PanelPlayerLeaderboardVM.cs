/*
 * View model for PanelPlayerLeaderboardView that exposes an array of rank-entry parameters as a
 * change-notifying property, plus three handlers that only write a log line. Create packs an empty
 * Parameters into a VMBundle and passes it to BaseVM.CreateViewModel. The constructor reads that
 * Parameters back and hands it to UpdateContent, whose body is empty, so no state changes.
 */
using System.Linq.Expressions;


namespace ViewModel
{
    [ViewModelAttribute(typeof(View.PanelPlayerLeaderboardView))]
	public class PanelPlayerLeaderboardVM : BaseVM
    {
		private PlayerRankEntryVM.Parameters[] _playerRankEntrys;
		/// <summary>
		/// The bundle is optional; with null, UpdateContent is skipped and playerRankEntrys stays
		/// null. The base constructor always receives null rather than the bundle.
		/// </summary>
		public PanelPlayerLeaderboardVM(VMBundle parameterBundle = null) : base(null)
        {
			if (parameterBundle != null) {
				UpdateContent(parameterBundle.Read<Parameters>());
			}
        }
		public PlayerRankEntryVM.Parameters[] playerRankEntrys {
			get {
				return this._playerRankEntrys;
			}
			set {
				this.SetProperty(ref this._playerRankEntrys, value, () => this.playerRankEntrys);
			}
		}
        public void ByMight()
        {
            UnityEngine.Debug.Log("0Might Clicked");
        }

        public void ByWin()
        {
            UnityEngine.Debug.Log("1Win Clicked");
        }

        public void ByCupWin()
        {
            UnityEngine.Debug.Log("2CupWin Clicked");
        }

		public static PanelPlayerLeaderboardVM Create()
		{
			var parameterBundle = new VMBundle();
			var parameters = new PanelPlayerLeaderboardVM.Parameters();
			parameterBundle.Write(parameters);
			return BaseVM.CreateViewModel<PanelPlayerLeaderboardVM>(parameterBundle);
		}

		public class Parameters
		{
			public Parameters()
			{
			}
		}

	public void UpdateContent(PanelPlayerLeaderboardVM.Parameters parameters)
		{
		}
    }
}
