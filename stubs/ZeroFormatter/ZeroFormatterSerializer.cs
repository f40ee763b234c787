// Stand-in for ZeroFormatter.ZeroFormatterSerializer: whole-object Serialize/Deserialize through the DefaultResolver formatters.
using System;
using ZeroFormatter.Formatters;

namespace ZeroFormatter
{
    public static class ZeroFormatterSerializer
    {
        public static byte[] Serialize<T>(T obj)
        {
            var formatter = GetFormatter<T>();
            byte[] bytes = null;
            var size = formatter.Serialize(ref bytes, 0, obj);
            if (bytes == null) return new byte[0];
            if (bytes.Length != size)
            {
                Array.Resize(ref bytes, size);
            }
            return bytes;
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            var formatter = GetFormatter<T>();
            int byteSize;
            return formatter.Deserialize(ref bytes, 0, new DirtyTracker(), out byteSize);
        }

        static Formatter<DefaultResolver, T> GetFormatter<T>()
        {
            var formatter = Formatter<DefaultResolver, T>.Default;
            if (formatter == null)
            {
                throw new InvalidOperationException("No ZeroFormatter formatter for type " + typeof(T).FullName + ".");
            }
            return formatter;
        }
    }
}
