/*
 * Converts CfgPlanet values to and from ZeroFormatter's object layout with 24 elements, indices 0
 * through 23. Serialize has three paths: a value that is already a segment writes itself, null is
 * written as a size of -1, and any other instance is written element by element after a reserved
 * header. Deserialize reads the size back and, for non-null data, returns a CfgPlanetObjectSegment
 * over the same byte array instead of building a plain CfgPlanet.
 */
using System;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class CfgPlanetFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Atlas.CfgPlanet>
        where TTypeResolver : ITypeResolver, new()
    {        
        /// <summary>
        /// No fixed length, because the size depends on the strings, arrays and lists inside;
        /// callers must rely on the byte counts returned.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.CfgPlanet value)
        {
            // This check runs before the null check, and a null value fails the cast and falls
            // through to it; objects produced by Deserialize take this path and serialize
            // themselves.
            var zeroFormatterSegment = value as IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // -1 in the size slot marks null; only this 4-byte marker is written, and
                // Deserialize maps it back to null.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 104 bytes = 4 for the size + 4 for the last index + 4 × 24 element offsets; this
            // count, the 23 passed to WriteSize and the index list must change together.
            offset += 4 * 26;
            // The index numbers are the only link between a property and its bytes, so reordering
            // or reusing one makes existing data land in the wrong property.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 6, value.system);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.systemName);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.name);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 9, value.pos);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 10, value.materials);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 11, value.stages);
            // Collection and Vector3MF elements are written by whichever formatter TTypeResolver
            // supplies for their type.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.Vector3MF>>(ref bytes, startOffset, offset, 12, value.mapPos);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 13, value.miningIncidentGroups);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 14, value.cfgRewardValIds);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<global::Model.Atlas.PlanetClimate>>(ref bytes, startOffset, offset, 15, value.climates);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 16, value.exploreCost);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 17, value.levelReq);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 18, value.smugglingRewardId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 19, value.moneyPerCargo);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Int32>(ref bytes, startOffset, offset, 20, value.scorePerSmuggle);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 21, value.nextPlanetId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 22, value.requiredPlanet);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 23, value.oneTimeRewardBundleId);

            // Fills the header with the final size and last index 23, and returns the total bytes
            // written.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 23);
        }
        
        public override global::Model.Atlas.CfgPlanet Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first Int32 is either the object's full byte size or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // A null still took up its 4-byte marker, so byteSize is set to 4 rather than left
                // at -1, and the caller advances past it.
                byteSize = 4;
                return null;
            }
            else
            {
                // The ArraySegment wraps the caller's array without copying it and covers exactly
                // byteSize bytes from offset.
                return new global::ZeroFormatter.DynamicObjectSegments.Model.Atlas.CfgPlanetObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            }
        }
    }
}
