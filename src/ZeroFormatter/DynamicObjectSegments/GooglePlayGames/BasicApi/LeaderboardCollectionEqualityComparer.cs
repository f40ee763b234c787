/*
 * Compares LeaderboardCollection values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class LeaderboardCollectionEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.LeaderboardCollection>
    {
        public LeaderboardCollectionEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.LeaderboardCollection x, global::GooglePlayGames.BasicApi.LeaderboardCollection y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.LeaderboardCollection x)
        {
            // Equal values always cast to the same int, so this hash stays consistent with Equals
            // in dictionaries and sets.
            return (int)x;
        }
    }
}
