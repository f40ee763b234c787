/*
 * Compares UIStatus values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class UIStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.UIStatus>
    {
        public UIStatusEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.UIStatus x, global::GooglePlayGames.BasicApi.UIStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.UIStatus x)
        {
            // Equal values cast to the same int, so the hash agrees with Equals.
            return (int)x;
        }
    }
}
