// Stand-in for ZeroFormatter's built-in formatters: primitives, string, DateTime, TimeSpan, enums, nullables, arrays, lists, dictionaries.
using System;
using System.Collections.Generic;
using System.Text;
using ZeroFormatter.Comparers;
using ZeroFormatter.Internal;

namespace ZeroFormatter.Formatters
{
    // Wire format (little-endian): fixed-size values take their own size; string, array, list and dictionary start
    // with an int32 count (byte count for strings), -1 meaning null.
    internal static class BuiltinFormatters
    {
        static readonly Dictionary<Type, Type> primitives = new Dictionary<Type, Type>
        {
            { typeof(bool), typeof(BooleanFormatter<>) },
            { typeof(byte), typeof(ByteFormatter<>) },
            { typeof(sbyte), typeof(SByteFormatter<>) },
            { typeof(short), typeof(Int16Formatter<>) },
            { typeof(ushort), typeof(UInt16Formatter<>) },
            { typeof(char), typeof(CharFormatter<>) },
            { typeof(int), typeof(Int32Formatter<>) },
            { typeof(uint), typeof(UInt32Formatter<>) },
            { typeof(long), typeof(Int64Formatter<>) },
            { typeof(ulong), typeof(UInt64Formatter<>) },
            { typeof(float), typeof(SingleFormatter<>) },
            { typeof(double), typeof(DoubleFormatter<>) },
            { typeof(decimal), typeof(DecimalFormatter<>) },
            { typeof(DateTime), typeof(DateTimeFormatter<>) },
            { typeof(TimeSpan), typeof(TimeSpanFormatter<>) },
            { typeof(string), typeof(StringFormatter<>) },
        };

        // Returns a new formatter object for type, or null when no built-in one fits.
        public static object Create(Type resolver, Type type)
        {
            Type formatterType = null;
            Type generic;
            if (primitives.TryGetValue(type, out generic))
            {
                formatterType = generic.MakeGenericType(resolver);
            }
            else if (type.IsEnum)
            {
                formatterType = typeof(EnumFormatter<,>).MakeGenericType(resolver, type);
            }
            else if (type.IsArray && type.GetArrayRank() == 1)
            {
                formatterType = typeof(ArrayFormatter<,>).MakeGenericType(resolver, type.GetElementType());
            }
            else if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                var args = type.GetGenericArguments();
                if (definition == typeof(Nullable<>))
                {
                    formatterType = typeof(NullableFormatter<,>).MakeGenericType(resolver, args[0]);
                }
                else if (definition == typeof(List<>))
                {
                    formatterType = typeof(CollectionFormatter<,,>).MakeGenericType(resolver, args[0], type);
                }
                else if (definition == typeof(Dictionary<,>))
                {
                    formatterType = typeof(DictionaryFormatter<,,>).MakeGenericType(resolver, args[0], args[1]);
                }
            }
            else if (type.IsDefined(typeof(ZeroFormattableAttribute), false))
            {
                formatterType = FindGeneratedFormatter(resolver, type);
            }
            return formatterType == null ? null : Activator.CreateInstance(formatterType);
        }

        // A [ZeroFormattable] class nobody registered: its generated formatter, found by the generator's naming
        // (ZeroFormatter.DynamicObjectSegments.<namespace>.<Name>Formatter<TTypeResolver>) in the class's assembly.
        static Type FindGeneratedFormatter(Type resolver, Type type)
        {
            var name = "ZeroFormatter.DynamicObjectSegments." + (type.Namespace == null ? "" : type.Namespace + ".") + type.Name + "Formatter`1";
            var generic = type.Assembly.GetType(name);
            if (generic == null || !generic.IsGenericTypeDefinition)
            {
                return null;
            }
            var closed = generic.MakeGenericType(resolver);
            return typeof(Formatter<,>).MakeGenericType(resolver, type).IsAssignableFrom(closed) ? closed : null;
        }
    }

    // A value of `size` bytes stored as the low bytes of an unsigned 64-bit number.
    internal abstract class FixedFormatter<TTypeResolver, T> : Formatter<TTypeResolver, T>
        where TTypeResolver : ITypeResolver, new()
    {
        readonly int size;

        protected FixedFormatter(int size)
        {
            this.size = size;
        }

        protected abstract ulong ToBits(T value);

        protected abstract T FromBits(ulong bits);

        public override int? GetLength()
        {
            return size;
        }

        public override int Serialize(ref byte[] bytes, int offset, T value)
        {
            return BinaryUtil.WriteUInt64(ref bytes, offset, ToBits(value), size);
        }

        public override T Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = size;
            return FromBits(BinaryUtil.ReadUInt64(bytes, offset, size));
        }
    }

    internal sealed class BooleanFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, bool> where TTypeResolver : ITypeResolver, new()
    {
        public BooleanFormatter() : base(1) { }
        protected override ulong ToBits(bool value) { return value ? 1UL : 0UL; }
        protected override bool FromBits(ulong bits) { return bits != 0; }
    }

    internal sealed class ByteFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, byte> where TTypeResolver : ITypeResolver, new()
    {
        public ByteFormatter() : base(1) { }
        protected override ulong ToBits(byte value) { return value; }
        protected override byte FromBits(ulong bits) { return (byte)bits; }
    }

    internal sealed class SByteFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, sbyte> where TTypeResolver : ITypeResolver, new()
    {
        public SByteFormatter() : base(1) { }
        protected override ulong ToBits(sbyte value) { return unchecked((byte)value); }
        protected override sbyte FromBits(ulong bits) { return unchecked((sbyte)(byte)bits); }
    }

    internal sealed class Int16Formatter<TTypeResolver> : FixedFormatter<TTypeResolver, short> where TTypeResolver : ITypeResolver, new()
    {
        public Int16Formatter() : base(2) { }
        protected override ulong ToBits(short value) { return unchecked((ushort)value); }
        protected override short FromBits(ulong bits) { return unchecked((short)(ushort)bits); }
    }

    internal sealed class UInt16Formatter<TTypeResolver> : FixedFormatter<TTypeResolver, ushort> where TTypeResolver : ITypeResolver, new()
    {
        public UInt16Formatter() : base(2) { }
        protected override ulong ToBits(ushort value) { return value; }
        protected override ushort FromBits(ulong bits) { return (ushort)bits; }
    }

    internal sealed class CharFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, char> where TTypeResolver : ITypeResolver, new()
    {
        public CharFormatter() : base(2) { }
        protected override ulong ToBits(char value) { return value; }
        protected override char FromBits(ulong bits) { return (char)bits; }
    }

    internal sealed class Int32Formatter<TTypeResolver> : FixedFormatter<TTypeResolver, int> where TTypeResolver : ITypeResolver, new()
    {
        public Int32Formatter() : base(4) { }
        protected override ulong ToBits(int value) { return unchecked((uint)value); }
        protected override int FromBits(ulong bits) { return unchecked((int)(uint)bits); }
    }

    internal sealed class UInt32Formatter<TTypeResolver> : FixedFormatter<TTypeResolver, uint> where TTypeResolver : ITypeResolver, new()
    {
        public UInt32Formatter() : base(4) { }
        protected override ulong ToBits(uint value) { return value; }
        protected override uint FromBits(ulong bits) { return (uint)bits; }
    }

    internal sealed class Int64Formatter<TTypeResolver> : FixedFormatter<TTypeResolver, long> where TTypeResolver : ITypeResolver, new()
    {
        public Int64Formatter() : base(8) { }
        protected override ulong ToBits(long value) { return unchecked((ulong)value); }
        protected override long FromBits(ulong bits) { return unchecked((long)bits); }
    }

    internal sealed class UInt64Formatter<TTypeResolver> : FixedFormatter<TTypeResolver, ulong> where TTypeResolver : ITypeResolver, new()
    {
        public UInt64Formatter() : base(8) { }
        protected override ulong ToBits(ulong value) { return value; }
        protected override ulong FromBits(ulong bits) { return bits; }
    }

    internal sealed class SingleFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, float> where TTypeResolver : ITypeResolver, new()
    {
        public SingleFormatter() : base(4) { }
        protected override ulong ToBits(float value) { return unchecked((uint)BitConverter.ToInt32(BitConverter.GetBytes(value), 0)); }
        protected override float FromBits(ulong bits) { return BitConverter.ToSingle(BitConverter.GetBytes(unchecked((int)(uint)bits)), 0); }
    }

    internal sealed class DoubleFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, double> where TTypeResolver : ITypeResolver, new()
    {
        public DoubleFormatter() : base(8) { }
        protected override ulong ToBits(double value) { return unchecked((ulong)BitConverter.DoubleToInt64Bits(value)); }
        protected override double FromBits(ulong bits) { return BitConverter.Int64BitsToDouble(unchecked((long)bits)); }
    }

    internal sealed class TimeSpanFormatter<TTypeResolver> : FixedFormatter<TTypeResolver, TimeSpan> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// ZeroFormatter stores a TimeSpan in 12 bytes, as seconds and nanoseconds, while this stub
        /// writes 8 bytes of ticks, so everything after a TimeSpan sits at other offsets than in
        /// the library's output.
        /// </summary>
        public TimeSpanFormatter() : base(8) { }
        protected override ulong ToBits(TimeSpan value) { return unchecked((ulong)value.Ticks); }
        protected override TimeSpan FromBits(ulong bits) { return new TimeSpan(unchecked((long)bits)); }
    }

    // 12 bytes, as the generated element-size tables expect: the ticks (8) and the DateTimeKind (4).
    internal sealed class DateTimeFormatter<TTypeResolver> : Formatter<TTypeResolver, DateTime> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 12; }

        /// <summary>
        /// ZeroFormatter itself converts a DateTime to UTC and writes whole seconds (8 bytes) and
        /// nanoseconds (4 bytes), while this stub writes the raw ticks and the Kind, so the bytes
        /// do not match the library's even though the length does.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, DateTime value)
        {
            BinaryUtil.WriteUInt64(ref bytes, offset, unchecked((ulong)value.Ticks), 8);
            BinaryUtil.WriteInt32(ref bytes, offset + 8, (int)value.Kind);
            return 12;
        }

        public override DateTime Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 12;
            var ticks = unchecked((long)BinaryUtil.ReadUInt64(bytes, offset, 8));
            return new DateTime(ticks, (DateTimeKind)BinaryUtil.ReadInt32(ref bytes, offset + 8));
        }
    }

    // 16 bytes: the four ints of decimal.GetBits.
    internal sealed class DecimalFormatter<TTypeResolver> : Formatter<TTypeResolver, decimal> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 16; }

        public override int Serialize(ref byte[] bytes, int offset, decimal value)
        {
            var bits = decimal.GetBits(value);
            for (int i = 0; i < 4; i++) BinaryUtil.WriteInt32(ref bytes, offset + i * 4, bits[i]);
            return 16;
        }

        public override decimal Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 16;
            var bits = new int[4];
            for (int i = 0; i < 4; i++) bits[i] = BinaryUtil.ReadInt32(ref bytes, offset + i * 4);
            return new decimal(bits);
        }
    }

    // int32 byte count (-1 for null), then UTF-8.
    internal sealed class StringFormatter<TTypeResolver> : Formatter<TTypeResolver, string> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return null; }

        public override int Serialize(ref byte[] bytes, int offset, string value)
        {
            if (value == null)
            {
                return BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }
            var count = Encoding.UTF8.GetByteCount(value);
            BinaryUtil.EnsureCapacity(ref bytes, offset, 4 + count);
            BinaryUtil.WriteInt32(ref bytes, offset, count);
            Encoding.UTF8.GetBytes(value, 0, value.Length, bytes, offset + 4);
            return 4 + count;
        }

        public override string Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            var count = BinaryUtil.ReadInt32(ref bytes, offset);
            if (count == -1)
            {
                byteSize = 4;
                return null;
            }
            byteSize = 4 + count;
            return Encoding.UTF8.GetString(bytes, offset + 4, count);
        }
    }

    // An enum takes the size of its underlying type.
    internal sealed class EnumFormatter<TTypeResolver, T> : Formatter<TTypeResolver, T> where TTypeResolver : ITypeResolver, new()
    {
        static readonly Type underlying = Enum.GetUnderlyingType(typeof(T));
        static readonly int size = underlying == typeof(byte) || underlying == typeof(sbyte) ? 1
            : underlying == typeof(short) || underlying == typeof(ushort) ? 2
            : underlying == typeof(long) || underlying == typeof(ulong) ? 8 : 4;
        static readonly bool unsigned = underlying == typeof(byte) || underlying == typeof(ushort) || underlying == typeof(uint) || underlying == typeof(ulong);

        public override int? GetLength() { return size; }

        public override int Serialize(ref byte[] bytes, int offset, T value)
        {
            var bits = unsigned ? Convert.ToUInt64(value) : unchecked((ulong)Convert.ToInt64(value));
            return BinaryUtil.WriteUInt64(ref bytes, offset, bits, size);
        }

        public override T Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = size;
            var bits = BinaryUtil.ReadUInt64(bytes, offset, size);
            if (unsigned)
            {
                return (T)Enum.ToObject(typeof(T), bits);
            }
            var shift = 64 - 8 * size;
            return (T)Enum.ToObject(typeof(T), unchecked((long)(bits << shift) >> shift));
        }
    }

    // A presence byte, then the value. A fixed-size value keeps its room even when absent.
    internal sealed class NullableFormatter<TTypeResolver, T> : Formatter<TTypeResolver, T?>
        where TTypeResolver : ITypeResolver, new()
        where T : struct
    {
        public override int? GetLength()
        {
            var length = Formatter<TTypeResolver, T>.Default.GetLength();
            return length.HasValue ? 1 + length.Value : (int?)null;
        }

        public override int Serialize(ref byte[] bytes, int offset, T? value)
        {
            var inner = Formatter<TTypeResolver, T>.Default;
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                return 1 + inner.Serialize(ref bytes, offset + 1, value.Value);
            }
            var length = inner.GetLength();
            if (length.HasValue)
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, 1 + length.Value);
                return 1 + length.Value;
            }
            return 1;
        }

        public override T? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            var inner = Formatter<TTypeResolver, T>.Default;
            if (!BinaryUtil.ReadBoolean(ref bytes, offset))
            {
                var length = inner.GetLength();
                byteSize = 1 + (length.HasValue ? length.Value : 0);
                return null;
            }
            int size;
            var result = inner.Deserialize(ref bytes, offset + 1, tracker, out size);
            byteSize = 1 + size;
            return result;
        }
    }

    internal sealed class ArrayFormatter<TTypeResolver, T> : Formatter<TTypeResolver, T[]> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return null; }

        public override int Serialize(ref byte[] bytes, int offset, T[] value)
        {
            if (value == null)
            {
                return BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }
            var formatter = Formatter<TTypeResolver, T>.Default;
            var start = offset;
            offset += BinaryUtil.WriteInt32(ref bytes, offset, value.Length);
            foreach (var item in value)
            {
                offset += formatter.Serialize(ref bytes, offset, item);
            }
            return offset - start;
        }

        public override T[] Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            var count = BinaryUtil.ReadInt32(ref bytes, offset);
            if (count == -1)
            {
                byteSize = 4;
                return null;
            }
            var formatter = Formatter<TTypeResolver, T>.Default;
            var start = offset;
            offset += 4;
            var result = new T[count];
            for (int i = 0; i < count; i++)
            {
                int size;
                result[i] = formatter.Deserialize(ref bytes, offset, tracker, out size);
                offset += size;
            }
            byteSize = offset - start;
            return result;
        }
    }

    internal sealed class CollectionFormatter<TTypeResolver, TElement, TCollection> : Formatter<TTypeResolver, TCollection>
        where TTypeResolver : ITypeResolver, new()
        where TCollection : ICollection<TElement>, new()
    {
        public override int? GetLength() { return null; }

        public override int Serialize(ref byte[] bytes, int offset, TCollection value)
        {
            if (value == null)
            {
                return BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }
            var formatter = Formatter<TTypeResolver, TElement>.Default;
            var start = offset;
            offset += BinaryUtil.WriteInt32(ref bytes, offset, value.Count);
            foreach (var item in value)
            {
                offset += formatter.Serialize(ref bytes, offset, item);
            }
            return offset - start;
        }

        public override TCollection Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            var count = BinaryUtil.ReadInt32(ref bytes, offset);
            if (count == -1)
            {
                byteSize = 4;
                return default(TCollection);
            }
            var formatter = Formatter<TTypeResolver, TElement>.Default;
            var start = offset;
            offset += 4;
            var result = new TCollection();
            for (int i = 0; i < count; i++)
            {
                int size;
                result.Add(formatter.Deserialize(ref bytes, offset, tracker, out size));
                offset += size;
            }
            byteSize = offset - start;
            return result;
        }
    }

    // int32 count (-1 for null), then each key followed by its value.
    internal sealed class DictionaryFormatter<TTypeResolver, TKey, TValue> : Formatter<TTypeResolver, Dictionary<TKey, TValue>>
        where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return null; }

        public override int Serialize(ref byte[] bytes, int offset, Dictionary<TKey, TValue> value)
        {
            if (value == null)
            {
                return BinaryUtil.WriteInt32(ref bytes, offset, -1);
            }
            var keyFormatter = Formatter<TTypeResolver, TKey>.Default;
            var valueFormatter = Formatter<TTypeResolver, TValue>.Default;
            var start = offset;
            offset += BinaryUtil.WriteInt32(ref bytes, offset, value.Count);
            foreach (var pair in value)
            {
                offset += keyFormatter.Serialize(ref bytes, offset, pair.Key);
                offset += valueFormatter.Serialize(ref bytes, offset, pair.Value);
            }
            return offset - start;
        }

        public override Dictionary<TKey, TValue> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            var count = BinaryUtil.ReadInt32(ref bytes, offset);
            if (count == -1)
            {
                byteSize = 4;
                return null;
            }
            var keyFormatter = Formatter<TTypeResolver, TKey>.Default;
            var valueFormatter = Formatter<TTypeResolver, TValue>.Default;
            var start = offset;
            offset += 4;
            var result = new Dictionary<TKey, TValue>(count, ZeroFormatterEqualityComparer<TKey>.Default);
            for (int i = 0; i < count; i++)
            {
                int size;
                var key = keyFormatter.Deserialize(ref bytes, offset, tracker, out size);
                offset += size;
                var item = valueFormatter.Deserialize(ref bytes, offset, tracker, out size);
                offset += size;
                result[key] = item;
            }
            byteSize = offset - start;
            return result;
        }
    }
}
