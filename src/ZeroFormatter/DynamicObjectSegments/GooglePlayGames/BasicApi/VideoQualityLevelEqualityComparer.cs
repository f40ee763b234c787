/*
 * Compares VideoQualityLevel values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class VideoQualityLevelEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.VideoQualityLevel>
    {
        public VideoQualityLevelEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.VideoQualityLevel x, global::GooglePlayGames.BasicApi.VideoQualityLevel y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.VideoQualityLevel x)
        {
            // Equal values always give the same int, keeping the hash consistent with Equals for
            // dictionary and set keys.
            return (int)x;
        }
    }
}
