/*
 * Encodes UsrIncident objects into a byte layout with a reserved header, and reads them back as a
 * lazy view over the original bytes. The formatter writes a new object field by field, or lets the
 * object write itself when it is already such a view. Deserialize only wraps the byte range in
 * UsrIncidentObjectSegment and decodes no field. The segment serves its two strings through cache
 * wrappers and its time and win values through helper calls on each access, and all of them share
 * one child DirtyTracker. Its own Serialize copies the stored bytes as they are, or rebuilds the
 * layout in index order 0 to 3 when the tracker is dirty or extra fixed bytes exist.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    public class UsrIncidentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Atlas.UsrIncident>
            where TTypeResolver : ITypeResolver, new()
    {
        public UsrIncidentFormatter()
        {
        }
    
        /// <summary>
        /// Returns null because the encoded size depends on the string contents, so callers cannot
        /// reserve a fixed width for this type.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
    
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.UsrIncident value)
        {
            {
                // A value that came from Deserialize writes itself, which lets an unchanged object
                // be copied byte for byte instead of being re-encoded.
                var t = value as IZeroFormatterSegment;
                if (t != null) return t.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                // A null object is encoded as nothing but the int -1 in the size slot, which
                // Deserialize turns back into null with a 4-byte length.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            
            // 24 = 8 + 4 × 4: the size int and the last-index int, read back at offsets 0 and 4,
            // then 16 more bytes for the four field indices 0 to 3; field data begins after this
            // header.
            offset += 24; // skip int field.
            // Fields must be written in ascending index order. Each call gets the header start and
            // its index and returns the bytes it wrote, so offset keeps pointing at the next free
            // byte.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.cfgIncidentId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 1, value.time); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 2, value.win); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 3, value.usrAttackEventId); 
            // 3 is the highest index written above and must match the last index the segment
            // passes to CreateExtraFixedBytes; WriteSize's result is what this method returns.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 3);
        }
        
        public override global::Model.Atlas.UsrIncident Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading int is the object's total byte count. The segment gets exactly that many
            // bytes from offset, so a wrong size would cut fields off or take in bytes of the next
            // value.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }
            // The ArraySegment refers to the caller's array rather than copying it, so the object
            // reads from that array for as long as it is used.
            return new UsrIncidentObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class UsrIncidentObjectSegment<TTypeResolver> : global::Model.Atlas.UsrIncident, IZeroFormatterSegment
            where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Fixed byte width of each field by index: 0 for the two strings, 12 for the DateTime at
        /// index 1 and 1 for the Boolean at index 2.
        /// </summary>
        static readonly int[] __elementSizes = new[] {0, 12, 1, 0 };

        readonly ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        /// <summary>
        /// Passed to every fixed-field read, write and rebuild; when it is non-null, Serialize
        /// rebuilds even if the tracker is clean.
        /// </summary>
        readonly byte[] __extraFixedBytes;
    
        CacheSegment<TTypeResolver, global::System.String> _cfgIncidentId;
        CacheSegment<TTypeResolver, global::System.String> _usrAttackEventId;
    
        public UsrIncidentObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;

            __originalBytes = originalBytes;
            // The cache wrappers and the fixed-field helpers all share this child tracker, and its
            // IsDirty flag is what CanDirectCopy and Serialize test.
            __tracker = dirtyTracker = dirtyTracker.CreateChild(); // create child
            // The int right after the size is the stored last field index, which every field
            // lookup below receives in place of the schema's 3.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 3, __elementSizes);

            // Only the string fields get cache wrappers; each is built from the byte range of its
            // own index, which must match the index used in Serialize.
            _cfgIncidentId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker)); 
            _usrAttackEventId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 3, __binaryLastIndex, __tracker)); 
        }

        public override global::System.String cfgIncidentId
        {
            get
            {
                return _cfgIncidentId.Value;
            }
            set
            {
                _cfgIncidentId.Value = value;
            }
        }
        public override global::System.DateTime time
        {
            get
            {
                // Fixed-size fields have no cache field: each get calls the helper with index 1
                // and both the original bytes and the extra fixed bytes.
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 1, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.Boolean win
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.String usrAttackEventId
        {
            get
            {
                return _usrAttackEventId.Value;
            }
            set
            {
                _usrAttackEventId.Value = value;
            }
        }

        public bool CanDirectCopy()
        {
            // Only the tracker is checked here, while Serialize also rebuilds when extra fixed
            // bytes exist.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild uses the same 24-byte header and index order as
            // UsrIncidentFormatter.Serialize, so both paths produce the same layout.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 24; // skip int field.

                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref _cfgIncidentId); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 1, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); 
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 3, ref _usrAttackEventId); 
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 3);
            }
            else
            {
                // Nothing forces a rebuild, so the whole original range, header included, is
                // copied in one step.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        } 
    }
}
