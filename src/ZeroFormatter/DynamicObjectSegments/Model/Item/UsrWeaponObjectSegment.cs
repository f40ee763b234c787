/*
 * Presents serialized UsrWeapon bytes as a live UsrWeapon, with seventeen fields at indexes 0 to
 * 16 that are decoded only on access. The seven string fields (0, 1, 5, 11, 13, 14, 15) are
 * wrapped in CacheSegment objects when constructed. The ten fixed-size fields are read and written
 * through ObjectSegmentHelper by index each time. One child DirtyTracker is shared by every
 * accessor. Serialize uses it, together with __extraFixedBytes, to either copy the original bytes
 * unchanged or rebuild the whole object with a 76-byte header.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    public class UsrWeaponObjectSegment<TTypeResolver> : global::Model.Item.UsrWeapon, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Exactly this object's bytes. Fixed getters and setters are handed it, and the unchanged
        /// path of Serialize copies it as is.
        /// </summary>
        private readonly global::System.ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        /// <summary>
        /// The last field index stored in the bytes, read from the header. It can differ from this
        /// type's own last index 16, and it is passed to every field access.
        /// </summary>
        private readonly int __binaryLastIndex;
        /// <summary>
        /// Non-null whenever CreateExtraFixedBytes returns a buffer for the stored last index. In
        /// that case Serialize always takes the rebuild path.
        /// </summary>
        private readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Only the string fields are cached; every field with a 0 in __elementSizes is a string
        /// here.
        /// </summary>
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgThingId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _usrGameAccountId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgSkillId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _icon;

        public UsrWeaponObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes) { unchecked
        {
            {
                var data = originalBytes.Array;
                __originalBytes = originalBytes;
                // The child tracker is stored in __tracker. Writing to the dirtyTracker parameter
                // only changes the local copy.
                __tracker = dirtyTracker = dirtyTracker.CreateChild();
                // The second header int, at Offset + 4, after the 4-byte total length.
                __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref data, originalBytes.Offset + 4);
                // 16 is this type's last field index. It must match the 16 in WriteSize and the
                // length of __elementSizes (17 entries).
                __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 16, __elementSizes);
                this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
                this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
                this._cfgThingId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
                // dataId at index 11 sits between fixed fields 10 and 12. Fields are laid out by
                // index, with cached and fixed kinds interleaved.
                this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
                this._usrGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
                this._cfgSkillId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
                // icon, index 15, is the last string; the fixed int star follows it at 16.
                this._icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            }
        }}

        public override string id {
            get { unchecked {
                return _id.Value;
            }}
            set { unchecked {
                _id.Value = value;
            }}
        }

        public override string type {
            get { unchecked {
                return _type.Value;
            }}
            set { unchecked {
                _type.Value = value;
            }}
        }

        public override global::System.DateTime updatedAt {
            get { unchecked {
                // updatedAt is index 2, a 12-byte DateTime slot per __elementSizes[2].
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override bool deleted {
            get { unchecked {
                // deleted is index 3, 1 byte wide.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>( __originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>( __originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override global::System.DateTime createdAt {
            get { unchecked {
                // createdAt is index 4, a 12-byte slot.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override string cfgThingId {
            get { unchecked {
                return _cfgThingId.Value;
            }}
            set { unchecked {
                _cfgThingId.Value = value;
            }}
        }

        public override global::Model.ThingType thingType {
            get { unchecked {
                // thingType is an enum at index 6, stored in 4 bytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>( __originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>( __originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override int stack {
            get { unchecked {
                // stack is index 7, a 4-byte int.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>( __originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>( __originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override int level {
            get { unchecked {
                // level is index 8, a 4-byte int.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>( __originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>( __originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override global::Model.BuildingStatus status {
            get { unchecked {
                // status is the BuildingStatus enum at index 9, 4 bytes.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.BuildingStatus>( __originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.BuildingStatus>( __originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override global::System.DateTime statusStartAt {
            get { unchecked {
                // statusStartAt is index 10, the third 12-byte DateTime.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>( __originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override string dataId {
            get { unchecked {
                return _dataId.Value;
            }}
            set { unchecked {
                _dataId.Value = value;
            }}
        }

        public override int ver {
            get { unchecked {
                // ver is index 12, a 4-byte int between the cached dataId and usrGameAccountId.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>( __originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>( __originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public override string usrGameAccountId {
            get { unchecked {
                return _usrGameAccountId.Value;
            }}
            set { unchecked {
                _usrGameAccountId.Value = value;
            }}
        }

        public override string cfgSkillId {
            get { unchecked {
                return _cfgSkillId.Value;
            }}
            set { unchecked {
                _cfgSkillId.Value = value;
            }}
        }

        public override string icon {
            get { unchecked {
                return _icon.Value;
            }}
            set { unchecked {
                _icon.Value = value;
            }}
        }

        public override int star {
            get { unchecked {
                // star is index 16, the last field, which sets the 16 used by the constructor and
                // WriteSize.
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>( __originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }}
            set { unchecked {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>( __originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }}
        }

        public bool CanDirectCopy() { unchecked {
            // Reflects only the tracker. Serialize also rebuilds when __extraFixedBytes is
            // non-null.
            return !__tracker.IsDirty;
        }}

        public global::System.ArraySegment<byte> GetBufferReference() { unchecked {
            // Returns the slice itself, sharing the array this object reads from.
            return __originalBytes;
        }}

        public int Serialize(ref byte[] targetBytes, int offset) { unchecked {
            // Rebuilds when the stored layout needed extra fixed bytes or any field was marked
            // dirty. Otherwise the original bytes are still exact.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Header size: 76 = 8 bytes (total length, last index) + 17 four-byte slots for
                // indexes 0 to 16.
                offset += 76;
                // Each call writes field data at offset, is given startOffset and its index, and
                // returns its byte count. The order follows the indexes 0 to 16.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed fields get both __originalBytes and __extraFixedBytes, so a field that
                // only lives in the extra buffer is still written.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>( ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>( ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>( ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 5, ref _cfgThingId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>( ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>( ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>( ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.BuildingStatus>( ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>( ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // The cached string at index 11 is written between fixed fields 10 and 12, keeping
                // index order.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 11, ref _dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>( ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 13, ref _usrGameAccountId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 14, ref _cfgSkillId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>( ref targetBytes, startOffset, offset, 15, ref _icon);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>( ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // 16 is the last index written above. The return is the object's byte count.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 16);
            }
            else
            {
                // Copies __originalBytes whole, header included, and returns its length.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }}

        /// <summary>
        /// Widths by index: 0 for the seven strings; 12 for the three DateTime fields at 2, 4 and
        /// 10; 1 for the bool at 3; 4 for the enums at 6 and 9 and the ints at 7, 8, 12 and 16. The
        /// 17 entries, the last index 16 and the 76-byte header all follow from the same field
        /// count.
        /// </summary>
        private static readonly int[] __elementSizes = new int[]{0,0,12,1,12,0,4,4,4,4,12,0,4,0,0,0,4};
    }
}
