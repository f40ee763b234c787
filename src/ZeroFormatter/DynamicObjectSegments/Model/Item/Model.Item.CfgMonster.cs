/*
 * Maps CfgMonster to and from a binary object layout of 19 indexed fields, numbered 0 to 18.
 * CfgMonsterFormatter writes a plain instance field by field after a reserved header. On read it
 * does not copy values out; it wraps the stored byte slice in CfgMonsterObjectSegment. That
 * segment subclasses CfgMonster and overrides the 19 serialized properties: fixed-size fields are
 * read and written through ObjectSegmentHelper against the buffer, variable-length fields go
 * through CacheSegment wrappers, and edits are reported to a child DirtyTracker. When written
 * back, a segment with no edits and no extra fixed bytes copies its original bytes, and any other
 * segment rebuilds the layout in the formatter's index order.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;

    /// <summary>
    /// Writes CfgMonster values that are not already segments and turns stored bytes back into
    /// CfgMonsterObjectSegment views. The field indices 0 to 18 used here must stay in step with
    /// those in the segment's constructor, properties, __elementSizes and Serialize.
    /// </summary>
    public class CfgMonsterFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.CfgMonster>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public CfgMonsterFormatter()
        {
        }

        /// <summary>
        /// Returns null because the encoded size is not constant: it depends on the strings,
        /// arrays, dictionaries and the nested Character.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.CfgMonster value)
        {
            // A value produced by Deserialize is already a segment over stored bytes, so it
            // serializes itself, and that path can copy an unchanged object byte for byte.
            var zeroFormatterSegment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (zeroFormatterSegment != null)
            {
                return zeroFormatterSegment.Serialize(ref bytes, offset);
            }
            
            // Null is stored as a lone 4-byte -1 in the slot where the size would go, and
            // Deserialize tests for exactly that value.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // 84 = 8 + 19 × 4: two leading 4-byte ints (the size Deserialize reads at offset and
            // the last index the segment reads at offset + 4), plus room for one 4-byte entry per
            // index 0 to 18. Field data starts right after.
            offset += 84;
            // Each call appends one field at offset, is given startOffset and the field's index
            // for the header, and returns the number of bytes it wrote, which advances offset.
            // Order and indices must match the segment's Serialize.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.icon); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.iconText); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.name); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 10, value.desc); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int[]>(ref bytes, startOffset, offset, 11, value.levelMax); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 12, value.thingLevelIds); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, startOffset, offset, 13, value.classType); 
            // Index 14 holds a whole nested Character object, written by the formatter the
            // resolver supplies for that type.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.Character>(ref bytes, startOffset, offset, 14, value.character); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 15, value.bodyPrefab); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 16, value.weaponPrefab); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(ref bytes, startOffset, offset, 17, value.bodyMatDict); 
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(ref bytes, startOffset, offset, 18, value.weaponMatDict); 

            // The 18 passed here is the value the segment constructor later reads back from offset
            // + 4 into __binaryLastIndex, so adding a field means raising it both here and in the
            // segment's Serialize.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 18);
        }

        /// <summary>
        /// Reads the leading size. For a non-null object it returns a segment over exactly byteSize
        /// bytes starting at offset; ArraySegment refers to the caller's array rather than copying
        /// it.
        /// </summary>
        public override global::Model.Item.CfgMonster Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 is the null marker written by Serialize; byteSize is reset to 4 so the caller
            // advances past only that marker.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            return new CfgMonsterObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }


    /// <summary>
    /// A CfgMonster whose state lives in a slice of a serialized buffer, built by
    /// CfgMonsterFormatter.Deserialize. Reads come from that slice or from per-field caches, and
    /// writes mark __tracker so Serialize can tell whether the old bytes still describe the object.
    /// </summary>
    public class CfgMonsterObjectSegment<TTypeResolver> : global::Model.Item.CfgMonster, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The object's bytes, starting at its size int. Fixed-size properties, Serialize and
        /// GetBufferReference all work from this slice.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        /// <summary>
        /// The highest field index recorded in the stored header; it is 18 when the bytes came from
        /// this formatter. Every helper call receives it along with the field index.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes for the stored last index and the 18 known here. When it
        /// is non-null, Serialize always rebuilds instead of copying, and the fixed-size property
        /// helpers receive it as well.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        
        /// <summary>
        /// Each variable-length field keeps a CacheSegment over its stored bytes, bound to
        /// __tracker. The fixed-size indices 2, 3, 5, 6 and 13 have no field and are reached only
        /// through ObjectSegmentHelper.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id; 
        CacheSegment<TTypeResolver, string> _type; 
        CacheSegment<TTypeResolver, string> _dataId; 
        CacheSegment<TTypeResolver, string> _icon; 
        CacheSegment<TTypeResolver, string> _iconText; 
        CacheSegment<TTypeResolver, string> _name; 
        CacheSegment<TTypeResolver, string> _desc; 
        CacheSegment<TTypeResolver, int[]> _levelMax; 
        CacheSegment<TTypeResolver, string[]> _thingLevelIds; 
        /// <summary>
        /// The nested Character is held as a plain object decoded in the constructor, not as a
        /// CacheSegment, so its setter has to dirty the tracker itself.
        /// </summary>
        global::Model.Character.Character _character; 
        CacheSegment<TTypeResolver, string> _bodyPrefab; 
        CacheSegment<TTypeResolver, string> _weaponPrefab; 
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>> _bodyMatDict; 
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>> _weaponMatDict; 

        /// <summary>
        /// Per-index byte size, 0 meaning variable length: 12 for the DateTime at 2, 1 for the bool
        /// at 3, and 4 each for the int at 5, the ThingType at 6 and the CharacterClass at 13. The
        /// position of each entry must equal its field index.
        /// </summary>
        static readonly int[] __elementSizes = new[]{0, 0, 12, 1, 0, 4, 4, 0, 0, 0, 0, 0, 0, 4, 0, 0, 0, 0, 0}; 

        /// <summary>
        /// Creates the child tracker first, because every cache segment and the Character decode
        /// receive it. It then reads the last index from the header and builds one cache per
        /// variable-length index.
        /// </summary>
        public CfgMonsterObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var originalSpan = originalBytes.Array;
            __originalBytes = originalBytes;

            // Each segment gets its own child of the caller's tracker, and CanDirectCopy and
            // Serialize consult that child.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();

            // Reads the second header int, which is the last index passed to WriteSize when these
            // bytes were produced.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref originalSpan, originalBytes.Offset + 4/*TotalSize*/);
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 18, __elementSizes);
            
            // GetSegment is given the field index and the stored last index so it can locate that
            // field's bytes inside originalBytes.
            _id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker)); 
            _type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker)); 
            _dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker)); 
            _icon = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker)); 
            _iconText = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker)); 
            _name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker)); 
            _desc = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker)); 
            _levelMax = new CacheSegment<TTypeResolver, int[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker)); 
            _thingLevelIds = new CacheSegment<TTypeResolver, string[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker)); 
            // Unlike the cached fields, the Character at index 14 is decoded here, when the
            // segment is built.
            _character = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.Character>(originalBytes, 14, __binaryLastIndex, __tracker); 
            _bodyPrefab = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker)); 
            _weaponPrefab = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker)); 
            _bodyMatDict = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker)); 
            _weaponMatDict = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker)); 
        }

        
        /// <summary>
        /// String, array and dictionary properties delegate both ways to their CacheSegment, which
        /// was handed __tracker in the constructor.
        /// </summary>
        public override string id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                _id.Value = value;
            }
        }
        
        public override string type
        {
            get
            {
                return _type.Value;
            }
            set
            {
                _type.Value = value;
            }
        }
        
        /// <summary>
        /// Fixed-size properties keep no field. Each get and set calls ObjectSegmentHelper with the
        /// field index (2 here), the stored last index and __extraFixedBytes, and the setter also
        /// passes __tracker.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override bool deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override string dataId
        {
            get
            {
                return _dataId.Value;
            }
            set
            {
                _dataId.Value = value;
            }
        }
        
        public override int ver
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override global::Model.ThingType thingType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override string icon
        {
            get
            {
                return _icon.Value;
            }
            set
            {
                _icon.Value = value;
            }
        }
        
        public override string iconText
        {
            get
            {
                return _iconText.Value;
            }
            set
            {
                _iconText.Value = value;
            }
        }
        
        public override string name
        {
            get
            {
                return _name.Value;
            }
            set
            {
                _name.Value = value;
            }
        }
        
        public override string desc
        {
            get
            {
                return _desc.Value;
            }
            set
            {
                _desc.Value = value;
            }
        }
        
        public override int[] levelMax
        {
            get
            {
                return _levelMax.Value;
            }
            set
            {
                _levelMax.Value = value;
            }
        }
        
        public override string[] thingLevelIds
        {
            get
            {
                return _thingLevelIds.Value;
            }
            set
            {
                _thingLevelIds.Value = value;
            }
        }
        
        public override global::Model.CharacterClass classType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override global::Model.Character.Character character
        {
            get
            {
                return _character;
            }
            set
            {
                // This call is required: without it, replacing the character would leave the
                // tracker clean, Serialize would copy the old bytes, and the new value would be
                // lost.
                __tracker.Dirty();
                _character = value;
            }
        }
        
        public override string bodyPrefab
        {
            get
            {
                return _bodyPrefab.Value;
            }
            set
            {
                _bodyPrefab.Value = value;
            }
        }
        
        public override string weaponPrefab
        {
            get
            {
                return _weaponPrefab.Value;
            }
            set
            {
                _weaponPrefab.Value = value;
            }
        }
        
        public override global::System.Collections.Generic.Dictionary<string, string> bodyMatDict
        {
            get
            {
                return _bodyMatDict.Value;
            }
            set
            {
                _bodyMatDict.Value = value;
            }
        }
        
        public override global::System.Collections.Generic.Dictionary<string, string> weaponMatDict
        {
            get
            {
                return _weaponMatDict.Value;
            }
            set
            {
                _weaponMatDict.Value = value;
            }
        }

        /// <summary>
        /// Looks only at the tracker, whereas Serialize also rebuilds when __extraFixedBytes is
        /// non-null, so the two can disagree.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public global::System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Rebuilds the full layout when an edit was reported or extra fixed bytes exist; otherwise
        /// it copies the original slice unchanged.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 84-byte header as the formatter writes (8 + 19 × 4).
                offset += 84;
                // Cached fields are written from their CacheSegment. Fixed-size fields are written
                // from the original bytes or __extraFixedBytes through SerializeFixedLength.
                // Indices run 0 to 18 in the formatter's order.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _icon);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _iconText);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _name);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 10, ref _desc);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, int[]>(ref targetBytes, startOffset, offset, 11, ref _levelMax);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 12, ref _thingLevelIds);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.CharacterClass>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Writes the held Character object, so a replacement set through the property is
                // what gets stored.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.Character>(ref targetBytes, startOffset, offset, 14, _character);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 15, ref _bodyPrefab);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 16, ref _weaponPrefab);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(ref targetBytes, startOffset, offset, 17, ref _bodyMatDict);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<string, string>>(ref targetBytes, startOffset, offset, 18, ref _weaponMatDict);

                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 18);
            }
            else
            {
                // Nothing was edited and there are no extra fixed bytes, so the stored slice is
                // copied whole and its length returned.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
