/*
 * Requests alliance and player might rankings from the server and returns stored rank records
 * sorted by might, highest first. ServiceCallback wraps each request: it writes a progress message
 * to the shared status text before sending. When the result arrives, it either appends OK or swaps
 * in the connector's error, then hands the flag to the caller's optional callback.
 */
using System;
using System.Linq;
using Model;
using Model.Multiplayer;
using UnityEngine;

namespace Service
{
    public class RankService : BaseService
    {
        private static RankService _instance;

        private string _status;

        public RankService()
        {
        }

        public static RankService instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RankService();
                }

                return _instance;
            }
        }

        public string status
        {
            get
            {
                // Never returns null; it is empty until first set.
                if (_status == null)
                {
                    _status = string.Empty;
                }

                return _status;
            }
            set { SetProperty(ref this._status, value, () => this.status); }
        }

        private static Action<bool> ServiceCallback(string funcName, Action<bool> callback)
        {
            Action<bool> onResult = (b) =>
            {
                instance.status = b ? instance.status + " OK" : Connector.Instance.error;
                if (callback != null)
                {
                    callback(b);
                }
            };
            // This runs while the request's arguments are built, so status reads
            // "Rank::SearchByAllianceMight..." before the call is sent and becomes
            // "Rank::SearchByAllianceMight... OK" on success.
            instance.status = string.Format("Rank::{0}...", funcName);

            return onResult;
        }

        public static void SearchByAllianceMight(Action<bool> callback = null)
        {
            Connector.Instance.RequestNeedToken("alliance/alliance_rank_by_might", null,
                ServiceCallback("SearchByAllianceMight", callback), false, true);
        }
		
        public static void SearchByPlayerMight(Action<bool> callback = null)
        {
            Connector.Instance.RequestNeedToken("rank/" + RankType.ServerMight, null,
                ServiceCallback("SearchByPlayerMight", callback), false, true);
        }

        public static AllianceRank[] GetAllianceRankByMight()
        {
            return RepositoryDao<AllianceRank>.GetAll().Values.OrderByDescending(e => e.might).ToArray();
        }

        public static UsrRank[] GetPlayerRankByMight()
        {
            // Only ServerMight entries are kept, so other rank types in the repository are
            // ignored.
            return RepositoryDao<UsrRank>.GetAll().Values.Where(e => e.rankType == RankType.ServerMight)
                    .OrderByDescending(e => e.might).ToArray();
        }

    }
}
