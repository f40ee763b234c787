/*
 * Extends UsrInfo with one leaderboard entry: rank type, planet id, period, score and rank. Its
 * properties take ZeroFormatter indexes 15 to 19, right after index 14, the highest one UsrInfo
 * uses. UpdateRepository stores the entry in the UsrRank repository and does not call the UsrInfo
 * version.
 */
using System.Collections.Generic;
using ZeroFormatter;

namespace Model.Multiplayer
{
    [ZeroFormattable]
    public class UsrRank : UsrInfo   // usrId: id's counting period+rankType
    {
        private RankType _rankType;
        private string _planetId;
        private int _period;
        private long _score;
        private int _rank;

        /// <summary>
        /// New indexes must stay above 14, or they would collide with slots inherited from UsrInfo.
        /// </summary>
        [Index(15)]
        public virtual RankType rankType
        {
            get { return _rankType; }
            set { SetDelayedProperty(ref _rankType, value, "rankType"); }
        }
        [Index(16)]
        public virtual string planetId
        {
            get { return _planetId; }
            set { SetDelayedProperty(ref _planetId, value, "planetId"); }
        }
        [Index(17)]
        public virtual int period
        {
            get { return _period; }
            set { SetDelayedProperty(ref _period, value, "period"); }
        }
        [Index(18)]
        public virtual long score
        {
            get { return _score; }
            set { SetDelayedProperty(ref _score, value, "score"); }
        }
        [Index(19)]
        public virtual int rank
        {
            get { return _rank; }
            set { SetDelayedProperty(ref _rank, value, "rank"); }
        }

        public override void UpdateRepository()
        { 
            RepositoryDao<UsrRank>.AddIfNotExist(this);
        }
        /// <summary>
        /// Creates a string-keyed dictionary of UsrRank, the same pattern the other documents
        /// follow.
        /// </summary>
        private void _unusedMethod()
        {
            var dict1 = new Dictionary<string, UsrRank>();
        }
    }
}
