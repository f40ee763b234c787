/*
 * Compares VideoCaptureMode values with == and hashes each one by its cast to int.
 */
namespace ZeroFormatter.DynamicObjectSegments.GooglePlayGames.BasicApi
{
    public class VideoCaptureModeEqualityComparer : global::System.Collections.Generic.IEqualityComparer<global::GooglePlayGames.BasicApi.VideoCaptureMode>
    {
        public VideoCaptureModeEqualityComparer()
        {
        }

        public bool Equals(global::GooglePlayGames.BasicApi.VideoCaptureMode x, global::GooglePlayGames.BasicApi.VideoCaptureMode y)
        {
            return x == y;
        }

        public int GetHashCode(global::GooglePlayGames.BasicApi.VideoCaptureMode x)
        {
            // Equal values always cast to the same int, so the hash stays consistent with Equals
            // for keyed lookups.
            return (int)x;
        }
    }
}
