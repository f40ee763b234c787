// Stand-in for ZeroFormatter.Constants: the byte sizes some generated segments compute their header with.
namespace ZeroFormatter
{
    public static class Constants
    {
        public const int IntSize = 4;
    }
}
