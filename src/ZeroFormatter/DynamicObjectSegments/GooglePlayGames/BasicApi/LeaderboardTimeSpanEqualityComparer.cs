/*
 * Compares LeaderboardTimeSpan values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class LeaderboardTimeSpanEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.LeaderboardTimeSpan>
    {
        public LeaderboardTimeSpanEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.LeaderboardTimeSpan x, global::GooglePlayGames.BasicApi.LeaderboardTimeSpan y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.LeaderboardTimeSpan x)
        {
            // Equal values always cast to the same int, so the hash stays consistent with Equals
            // for dictionary and set lookups.
            return (int)x;
        }
    }
}
