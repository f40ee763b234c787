/*
 * Declares the contracts for loading a player's game statistics. A Result exposes its Status, and
 * a ResultCallback receives a result whose type must implement Result. Stats.loadPlayerStats takes
 * a client and a bool and returns a PendingResult over the stats result object.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
namespace Com.Google.Android.Gms.Common.Api {
	public interface ResultCallback<R>
		where R : Com.Google.Android.Gms.Common.Api.Result {
		/// <summary>
		/// Because R is limited to Result types, the handler can always call getStatus on what it
		/// receives.
		/// </summary>
		void onResult(R arg_Result_1);
	}
}
namespace Com.Google.Android.Gms.Games.Stats {
	public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {
		global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
namespace Com.Google.Android.Gms.Games.Stats {
	public interface Stats {
		global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
