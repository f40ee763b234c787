/*
 * Answers questions about event state from the locally stored user schedules and picks a planet
 * for the running event. A schedule counts as active once ranking has started, and as waiting
 * while it is only noticed.
 */
using System.Linq;
using Model;
using Model.Atlas;
using Model.Character;
using Model.Item;

namespace Service
{
	public static class EventService
	{
		private static string _status;
		public static string status 
		{
			get
			{
				return _status;
			}

			private set
			{
				_status = value;
			}
		}

		public static UsrSchedule[] GetActiveOrWaitingSchedules()
		{
			return RepositoryDao<UsrSchedule>.GetAll().Values.Where(e => (e.rankStatus == EventStatus.Noticed) || (e.rankStatus == EventStatus.RankStarted)).ToArray();
		}

		public static UsrSchedule GetActiveSchedule()
		{
			var allEvent = RepositoryDao<UsrSchedule>.GetAll();

			// If several schedules are in RankStarted, returns the first one in the dictionary's
			// enumeration order.
			var activeEvent = allEvent.Where(e => e.Value.rankStatus == EventStatus.RankStarted);

			if (activeEvent.Count() > 0)
			{
				return activeEvent.First().Value;
			}

			return null;
		}

		public static string RecommendedPlanetForEvent()
		{
			var gameAccountInfo = GameAccountService.GetUsrGameAccount();

			var allEvent = RepositoryDao<UsrSchedule>.GetAll();

			var activeEvent = allEvent.Where(e => e.Value.rankStatus == EventStatus.RankStarted);
			if (activeEvent.Count() > 0)
			{
				var cfgSchedule = activeEvent.First().Value;

				string nearestPlanet = string.Empty;
				float nearestDistance = float.MaxValue;
				// Returns the player's current planet at once if the event lists it. Otherwise
				// keeps the planet with the shortest MapService route distance, with ties going to
				// the earlier planet; an empty planetIds list yields an empty string.
				foreach (var targetPlanetId in cfgSchedule.planetIds)
				{
					if (targetPlanetId == gameAccountInfo.currentPlanetId)
					{
						return targetPlanetId;
					}

					var route = MapService.instance.FindRoute(gameAccountInfo.currentPlanetId, targetPlanetId);

					if (route.totalDist < nearestDistance)
					{
						nearestPlanet = targetPlanetId;
						nearestDistance = route.totalDist;
					}
				}

				return nearestPlanet;
			}

			return string.Empty;
		}
	}
}
