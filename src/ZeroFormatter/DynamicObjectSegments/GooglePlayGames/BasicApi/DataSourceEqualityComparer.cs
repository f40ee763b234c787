/*
 * Compares DataSource values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class DataSourceEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.DataSource>
    {
        public DataSourceEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.DataSource x, global::GooglePlayGames.BasicApi.DataSource y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.DataSource x)
        {
            // Equal values cast to the same int, keeping the hash consistent with Equals for keyed
            // collections.
            return (int)x;
        }
    }
}
