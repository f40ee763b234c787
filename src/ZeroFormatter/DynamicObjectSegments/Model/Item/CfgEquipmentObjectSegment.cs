/*
 * Exposes a serialized CfgEquipment as a live object whose 20 fields (indexes 0 to 19) are backed
 * by the original byte slice. The constructor reads the stored last index and prepares
 * fixed-length fallback bytes. It wraps the ten string and array fields in cache segments and
 * decodes the nested character at index 16 right away. The nine fixed-length fields are read and
 * written through ObjectSegmentHelper on every access. All fields share one child dirty tracker,
 * and Serialize uses it either to copy the original bytes or to rebuild the record in index order.
 * CfgEquipmentFormatter.Deserialize creates these objects, and its Serialize calls back into this
 * one.
 */
#pragma warning disable 162

using System;
using ZeroFormatter;
using ZeroFormatter.Segments;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Overrides every CfgEquipment property so that reads and writes go to the serialized bytes;
    /// TTypeResolver supplies the formatters that the helper calls use.
    /// </summary>
    public class CfgEquipmentObjectSegment<TTypeResolver> : global::Model.Item.CfgEquipment, global::ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Fixed byte width per index 0..19: 12 for the DateTime at 2, 1 for the bool at 3, and 4
        /// for the int and enum fields at 5, 6, 13, 14, 15, 17 and 19. Entries of 0 mark the
        /// strings, arrays and character, which are variable length. The entries must follow the
        /// index order used in the constructor and Serialize.
        /// </summary>
        static readonly int[] __elementSizes = new int[]{0,0,12,1,0,4,4,0,0,0,0,0,0,4,4,4,0,4,0,4};
        /// <summary>
        /// The slice this object was built over; it shares the caller's array rather than copying
        /// it, and fixed-length getters read from it on every call, so that array must not change
        /// while this object is alive.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest field index actually present in the serialized data, passed to every helper call
        /// together with the index being accessed.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from the stored last index, this type's last index 19 and __elementSizes.
        /// Serialize rebuilds instead of copying whenever this is non-null.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _dataId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _icon;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _iconText;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _name;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _desc;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]> _levelMax;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]> _thingLevelIds;
        /// <summary>
        /// Held as a plain object rather than a cache segment: it is decoded once in the
        /// constructor, and its setter marks the tracker itself.
        /// </summary>
        global::Model.Character.Character _character;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _shardId;

        public CfgEquipmentObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            // The array is copied into a local because BinaryUtil.ReadInt32 takes it by ref.
            var __bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // The parameter is reassigned so that __tracker holds a child of the passed tracker,
            // which the cache segments and the character below all share.
            dirtyTracker = dirtyTracker.CreateChild();
            __tracker = dirtyTracker;
            // The last index is read from the second header int, four bytes after the total size
            // at the start of the slice.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 19, CfgEquipmentObjectSegment<TTypeResolver>.__elementSizes);
            // Cache segments go only to the variable-length indexes 0, 1, 4, 7 to 12, and 18; each
            // one wraps the slice that GetSegment finds for its index.
            this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._icon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._iconText = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._name = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._desc = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            this._levelMax = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            this._thingLevelIds = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            // Unlike the other variable-length fields, the character at index 16 is deserialized
            // eagerly from its slice with this object's tracker, so it exists before any property
            // is read.
            this._character = global::ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.Character>(originalBytes, 16, __binaryLastIndex, __tracker);
            this._shardId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
        }

        public override global::System.String id
        {
            get
            {
                return this._id.Value;
            }

            set
            {
                this._id.Value = value;
            }
        }

        public override global::System.String type
        {
            get
            {
                return this._type.Value;
            }

            set
            {
                this._type.Value = value;
            }
        }

        public override global::System.DateTime updatedAt
        {
            get
            {
                // Read from the bytes on each call, as with every fixed-length property here; no
                // decoded value is kept.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Boolean deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.String dataId
        {
            get
            {
                return this._dataId.Value;
            }

            set
            {
                this._dataId.Value = value;
            }
        }

        public override global::System.Int32 ver
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.ThingType thingType
        {
            get
            {
                // ThingType is stored as a 4-byte fixed field at index 6, matching its entry in
                // __elementSizes.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.String icon
        {
            get
            {
                return this._icon.Value;
            }

            set
            {
                this._icon.Value = value;
            }
        }

        public override global::System.String iconText
        {
            get
            {
                return this._iconText.Value;
            }

            set
            {
                this._iconText.Value = value;
            }
        }

        public override global::System.String name
        {
            get
            {
                return this._name.Value;
            }

            set
            {
                this._name.Value = value;
            }
        }

        public override global::System.String desc
        {
            get
            {
                return this._desc.Value;
            }

            set
            {
                this._desc.Value = value;
            }
        }

        public override global::System.Int32[] levelMax
        {
            get
            {
                // Returns the int array held by the cache segment for index 11.
                return this._levelMax.Value;
            }

            set
            {
                this._levelMax.Value = value;
            }
        }

        public override global::System.String[] thingLevelIds
        {
            get
            {
                return this._thingLevelIds.Value;
            }

            set
            {
                this._thingLevelIds.Value = value;
            }
        }

        public override global::System.Int32 grade
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int32 star
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.CharacterClass classType
        {
            get
            {
                // CharacterClass occupies a 4-byte fixed field at index 15, read from the bytes on
                // each call.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.Character.Character character
        {
            get
            {
                // Returns the instance decoded in the constructor, or the one last assigned.
                return this._character;
            }

            set
            {
                // The tracker is marked by hand because this field has no cache segment to do it;
                // without this, Serialize could take the copy branch and write the original
                // character bytes instead of the new value.
                __tracker.Dirty();
                this._character = value;
            }
        }

        public override global::System.Int32 equipCount
        {
            get
            {
                // Fixed 4-byte int at index 17, between the character and shardId.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.String shardId
        {
            get
            {
                return this._shardId.Value;
            }

            set
            {
                this._shardId.Value = value;
            }
        }

        public override global::System.Int32 shardCount
        {
            get
            {
                // Index 19 is this type's last index, the same value passed to
                // CreateExtraFixedBytes and WriteSize.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }

            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }


        public bool CanDirectCopy()
        {
            // Reports true only while the tracker shows no change; it does not look at
            // __extraFixedBytes, which Serialize also checks.
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            // Returns the original slice itself, so the caller shares this object's backing array.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The record is rebuilt when the tracker is dirty or __extraFixedBytes exists;
            // otherwise the else branch copies the original bytes verbatim.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Reserves the header: 88 = 4 (size) + 4 (last index) + 20 × 4 offsets for indexes
                // 0..19. The layout matches what CfgEquipmentFormatter.Serialize writes for plain
                // objects.
                offset += 88;
                // Each helper writes one field at offset, records its position relative to
                // startOffset under its index, and returns the bytes written, so the calls must
                // stay in index order with every result added to offset.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed-length fields are written by index from the original bytes, the extra
                // fixed bytes or a value set since, with the helper choosing among them.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 7, ref this._icon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 8, ref this._iconText);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 9, ref this._name);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 10, ref this._desc);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Int32[]>(ref targetBytes, startOffset, offset, 11, ref this._levelMax);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 12, ref this._thingLevelIds);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.CharacterClass>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // The character is serialized from the object field rather than a cache segment,
                // which matches how the constructor decoded it.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.Character>(ref targetBytes, startOffset, offset, 16, this._character);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 18, ref this._shardId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills in the header with the total length offset - startOffset and last index
                // 19, and returns that length.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 19);
            }
            else
            {
                // For an unchanged object, the original slice is copied into targetBytes at offset
                // and its length is returned.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

#pragma warning restore 162
