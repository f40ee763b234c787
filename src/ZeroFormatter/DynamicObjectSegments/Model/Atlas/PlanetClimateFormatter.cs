/*
 * Serializes PlanetClimate as a ZeroFormatter object with five elements (indices 0..4) and
 * deserializes it into a PlanetClimateObjectSegment over the original bytes. Null is encoded as a
 * size of -1 that takes 4 bytes, and values that are already segments serialize themselves.
 */
using System;
using Model;
using Model.Atlas;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class PlanetClimateFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Atlas.PlanetClimate>
        where TTypeResolver : ITypeResolver, new()
    {        
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.PlanetClimate value)
        {
            var zeroFormatterSegment = value as IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 28 bytes = size + last index + 5 element offsets, 4 bytes each; this must agree with
            // the 4 given to WriteSize and with the same reservation in
            // PlanetClimateObjectSegment.Serialize.
            offset += 4 * 7;
            // The index order matches PlanetClimateObjectSegment: status, chance, durationMin and
            // durationMax at 0–3 are fixed 4-byte elements there, and vals at 4 is
            // variable-length.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.PlanetStatus>(ref bytes, startOffset, offset, 0, value.status);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Single>(ref bytes, startOffset, offset, 1, value.chance);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 2, value.durationMin);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 3, value.durationMax);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<VarType, Double>>(ref bytes, startOffset, offset, 4, value.vals);

            // Writes the total size and last index 4 into the reserved header and returns the byte
            // count.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 4);
        }
        
        public override global::Model.Atlas.PlanetClimate Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            else
            {
                // The segment covers exactly byteSize bytes from offset and shares the caller's
                // array.
                return new global::ZeroFormatter.DynamicObjectSegments.Model.Atlas.PlanetClimateObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }
}
