/*
 * Converts the audio encoder type enum to and from a fixed-width binary form. The plain formatter
 * stores the enum's underlying integer in four bytes. The nullable formatter writes a one-byte
 * presence flag first and then the same integer. The size each Deserialize reports therefore never
 * depends on the data read.
 */
namespace ZeroFormatter.DynamicObjectSegments.UTJ.FrameCapturer
{
    public class AudioEncoder_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::UTJ.FrameCapturer.AudioEncoder.Type>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public AudioEncoder_TypeFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::UTJ.FrameCapturer.AudioEncoder.Type value)
        {
            // The enum's integer is written at offset, and WriteInt32's result is passed back as
            // the bytes used. GetLength and Deserialize both take that count as 4.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }
        public override global::UTJ.FrameCapturer.AudioEncoder.Type Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return ((global::UTJ.FrameCapturer.AudioEncoder.Type)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset)));
        }
    }

    public class NullableAudioEncoder_TypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::System.Nullable<global::UTJ.FrameCapturer.AudioEncoder.Type>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableAudioEncoder_TypeFormatter()
        {
        }
        public override global::System.Nullable<System.Int32> GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::UTJ.FrameCapturer.AudioEncoder.Type> value)
        {
            // The byte at offset is the presence flag; when a value is present, its integer starts
            // at offset + 1.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value);
            }
            else
            {
                // For null, no payload is written, but capacity is still ensured. The method
                // returns 5 either way, so null and present records share one width.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::UTJ.FrameCapturer.AudioEncoder.Type> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null without reading the payload bytes, yet byteSize is still
            // 5.
            if (!hasValue) return default(global::System.Nullable<global::UTJ.FrameCapturer.AudioEncoder.Type>);
            return ((global::UTJ.FrameCapturer.AudioEncoder.Type)(ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1)));
        }
    }

}
