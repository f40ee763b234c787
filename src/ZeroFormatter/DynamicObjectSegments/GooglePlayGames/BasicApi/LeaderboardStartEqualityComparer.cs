/*
 * Compares LeaderboardStart values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class LeaderboardStartEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.LeaderboardStart>
    {
        public LeaderboardStartEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.LeaderboardStart x, global::GooglePlayGames.BasicApi.LeaderboardStart y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.LeaderboardStart x)
        {
            // Equal values give the same int, so the hash agrees with Equals when these values
            // serve as keys.
            return (int)x;
        }
    }
}
