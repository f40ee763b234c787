/*
 * Compares ResponseStatus values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class ResponseStatusEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.ResponseStatus>
    {
        public ResponseStatusEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.ResponseStatus x, global::GooglePlayGames.BasicApi.ResponseStatus y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.ResponseStatus x)
        {
            // Equal values always give the same int, keeping this hash consistent with Equals in
            // keyed collections.
            return (int)x;
        }
    }
}
