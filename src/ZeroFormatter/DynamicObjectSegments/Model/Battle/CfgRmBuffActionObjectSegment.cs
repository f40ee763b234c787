/*
 * Presents a serialized CfgRmBuffAction record as a live object over its byte buffer, reading each
 * of its 38 indexed fields (0 to 37) from the original bytes when asked instead of copying them
 * all at construction. Strings and lists sit behind CacheSegment wrappers built in the
 * constructor, while fixed-size values (booleans, integers, doubles, enums and one DateTime) are
 * read and written through ObjectSegmentHelper using the per-index widths in __elementSizes. Every
 * wrapper and fixed-property call shares one dirty tracker, a child of the caller's. Serialize
 * consults that tracker and the extra fixed bytes: an untouched record without extra bytes is
 * copied back whole, otherwise every field is rewritten in index order.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Overrides every property of the base model so reads and writes go to the segment rather than
    /// to storage in the base. TTypeResolver is passed to each CacheSegment and helper call along
    /// with the field type. The IZeroFormatterSegment members are CanDirectCopy, GetBufferReference
    /// and Serialize at the end of the class.
    /// </summary>
    public class CfgRmBuffActionObjectSegment<TTypeResolver> : global::Model.Battle.CfgRmBuffAction, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
    
        /// <summary>
        /// Window onto the serialized record. Its Offset marks the record start, so the header is
        /// read relative to Offset and not to element 0 of the array. Fixed-size getters and
        /// Serialize take it, and DirectCopyAll copies it unchanged when nothing forces a rebuild.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor. Each CacheSegment and every GetFixedProperty,
        /// SetFixedProperty and SerializeFixedLength call receives this same instance, and its
        /// IsDirty flag is one of the two inputs to Serialize's copy-or-rebuild choice.
        /// </summary>
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes, read from the record header. It is
        /// passed with every fixed-size access, every GetSegment call and the extra-bytes setup. It
        /// can differ from 37, the index this class writes up to.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes, handed to every fixed-size getter, setter and
        /// SerializeFixedLength call. Whenever it is non-null, Serialize rebuilds the record even
        /// if the tracker is clean.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// Byte width of each field by index, 0 to 37, where 0 marks a variable-length field held
        /// in a CacheSegment. For example, index 2 (the DateTime updatedAt) is 12, index 3 (the
        /// bool deleted) is 1, index 5 (the int ver) is 4, index 10 (the double successChance) is
        /// 8, and the enums at 6, 7 and 15 are 4 each. The array must stay 38 entries long and in
        /// step with the indexes used by the properties and by Serialize.
        /// </summary>
        readonly static int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 4, 0, 0, 8, 8, 4, 1, 0, 4, 1, 0, 0, 0, 0, 8, 1, 1, 1, 0, 0, 0, 0, 8, 8, 0, 4, 4, 1, 1, 1, 8 };
        /// <summary>
        /// This field and the following fields through _rmBuffId wrap the variable-length
        /// properties. Each is bound to one index by its GetSegment call in the constructor and
        /// written at that same index in Serialize. They are not readonly because Serialize passes
        /// them by ref.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _id;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _type;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _dataId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _nextGameActionId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _levelCurveId;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _nextGameActionIdOnFail;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _animation;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _pName;
        /// <summary>
        /// A whole List is one variable-length field: index 19 holds the entire list as a single
        /// segment, with width 0 in __elementSizes. _sSelf and _sPos are wrapped the same way.
        /// </summary>
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.String>> _sName;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _eName;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _pFromPos;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _pToPos;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.Boolean>> _sSelf;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.String>> _sPos;
        global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _rmBuffId;
    
        // original bytes is for direct copy optimize.
        public CfgRmBuffActionObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            // Local copy of the backing array, needed because ReadInt32 takes its array by ref.
            var t = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The tracker is created before any wrapper so that every CacheSegment below receives
            // this one child instance through __tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The header's second four bytes, at Offset + 4, hold the last stored index. It must
            // be read here, before CreateExtraFixedBytes and every GetSegment call, since all of
            // them take it.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref t, originalBytes.Offset + 4);
            // 37 is the highest index this class knows. Together with __binaryLastIndex and the
            // width table it determines the extra fixed storage, and a non-null result makes every
            // later Serialize call take the rebuild branch.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 37, __elementSizes);
            // Each GetSegment call locates one variable-length index in the original buffer. The
            // indexes used here (0, 1, 4, 8, 9, 14, 17 to 20, 25 to 28, 31) are exactly the ones
            // whose width in __elementSizes is 0, and they must stay the same as the ones
            // Serialize writes.
            this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._nextGameActionId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._levelCurveId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._nextGameActionIdOnFail = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._animation = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._pName = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            // Same pattern as the string wrappers, but the type argument is List<string>, so the
            // segment at index 19 is treated as a list value.
            this._sName = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.String>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            this._eName = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            this._pFromPos = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            this._pToPos = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._sSelf = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.Boolean>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._sPos = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.String>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
            // 31 is the last variable-length index. Indexes 32 to 37 are all fixed-size, so no
            // wrapper is created for them.
            this._rmBuffId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 31, __binaryLastIndex, __tracker));
        }
    
        /// <summary>
        /// Variable-length properties like this one delegate to their CacheSegment. The getter
        /// returns the wrapper's Value for index 0. The setter stores the new value in that same
        /// wrapper, which Serialize later passes by ref to SerializeCacheSegment.
        /// </summary>
        public override string id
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
        
        public override string type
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
        
        /// <summary>
        /// Fixed-size properties never cache a value in this class. Each get goes to
        /// GetFixedProperty with the index (2 here, 12 bytes wide) plus the original bytes, last
        /// stored index, extra bytes and tracker, and the helper picks the value's location from
        /// those arguments.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter passes the same index, buffers and tracker as the getter, so a later
                // get, or Serialize's SerializeFixedLength at index 2, works from the same
                // storage.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 3, one byte wide per __elementSizes.
        /// </summary>
        public override bool deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override string dataId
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
        
        /// <summary>
        /// Index 5, a 4-byte integer. Index 4 between deleted and ver is the variable-length
        /// dataId.
        /// </summary>
        public override int ver
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Enum stored at index 6, listed as 4 bytes wide in __elementSizes.
        /// </summary>
        public override global::Model.ActionPos position
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Enum at index 7, also 4 bytes wide.
        /// </summary>
        public override global::Model.GameActionType actionType
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Indexes 8 and 9 (this property and levelCurveId) are consecutive variable-length strings
        /// between the enum at 7 and the double at 10.
        /// </summary>
        public override string nextGameActionId
        {
            get
            {
                return this._nextGameActionId.Value;
            }
            set
            {
                this._nextGameActionId.Value = value;
            }
        }
        
        public override string levelCurveId
        {
            get
            {
                return this._levelCurveId.Value;
            }
            set
            {
                this._levelCurveId.Value = value;
            }
        }
        
        /// <summary>
        /// Index 10, an 8-byte double. nextChance at index 11 has the same width.
        /// </summary>
        public override double successChance
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override double nextChance
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 12, 4 bytes.
        /// </summary>
        public override int frequency
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 13, a single byte.
        /// </summary>
        public override bool percolatePower
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 14 is the only variable-length field between index 9 and index 17.
        /// </summary>
        public override string nextGameActionIdOnFail
        {
            get
            {
                return this._nextGameActionIdOnFail.Value;
            }
            set
            {
                this._nextGameActionIdOnFail.Value = value;
            }
        }
        
        /// <summary>
        /// Enum at index 15, 4 bytes wide in the table.
        /// </summary>
        public override global::Model.StatusEffect requiredStatus
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 16, one byte. It is the last fixed-size field before the run of variable-length
        /// indexes 17 to 20.
        /// </summary>
        public override bool holdGround
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Start of indexes 17 to 20 (animation, pName, sName, eName), all held in CacheSegments.
        /// </summary>
        public override string animation
        {
            get
            {
                return this._animation.Value;
            }
            set
            {
                this._animation.Value = value;
            }
        }
        
        public override string pName
        {
            get
            {
                return this._pName.Value;
            }
            set
            {
                this._pName.Value = value;
            }
        }
        
        /// <summary>
        /// Returns the List instance held by the wrapper for index 19. The setter replaces that
        /// instance in the wrapper.
        /// </summary>
        public override global::System.Collections.Generic.List<string> sName
        {
            get
            {
                return this._sName.Value;
            }
            set
            {
                this._sName.Value = value;
            }
        }
        
        public override string eName
        {
            get
            {
                return this._eName.Value;
            }
            set
            {
                this._eName.Value = value;
            }
        }
        
        /// <summary>
        /// Index 21, an 8-byte double.
        /// </summary>
        public override double pSpeed
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Indexes 22, 23 and 24 (pWait, pFromSelf, pToSelf) are one-byte booleans.
        /// </summary>
        public override bool pWait
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override bool pFromSelf
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override bool pToSelf
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Indexes 25 and 26 are variable-length strings.
        /// </summary>
        public override string pFromPos
        {
            get
            {
                return this._pFromPos.Value;
            }
            set
            {
                this._pFromPos.Value = value;
            }
        }
        
        public override string pToPos
        {
            get
            {
                return this._pToPos.Value;
            }
            set
            {
                this._pToPos.Value = value;
            }
        }
        
        /// <summary>
        /// Index 27 is a list of booleans. The list as a whole still counts as variable length
        /// (width 0), even though each element is fixed-size.
        /// </summary>
        public override global::System.Collections.Generic.List<bool> sSelf
        {
            get
            {
                return this._sSelf.Value;
            }
            set
            {
                this._sSelf.Value = value;
            }
        }
        
        /// <summary>
        /// Index 28, a list of strings, the last of the run of variable-length indexes 25 to 28.
        /// </summary>
        public override global::System.Collections.Generic.List<string> sPos
        {
            get
            {
                return this._sPos.Value;
            }
            set
            {
                this._sPos.Value = value;
            }
        }
        
        /// <summary>
        /// Indexes 29 and 30 (range and aoeRange) are 8-byte doubles.
        /// </summary>
        public override double range
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override double aoeRange
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 31, the last variable-length field.
        /// </summary>
        public override string rmBuffId
        {
            get
            {
                return this._rmBuffId.Value;
            }
            set
            {
                this._rmBuffId.Value = value;
            }
        }
        
        /// <summary>
        /// Indexes 32 and 33 (rmQty and rmMinQty) are 4-byte integers.
        /// </summary>
        public override int rmQty
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override int rmMinQty
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Indexes 34, 35 and 36 are one-byte booleans.
        /// </summary>
        public override bool rmAll
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override bool rmScaled
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public override bool rmOnFail
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 36, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 36, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// Index 37 is the highest index and the final 8 in __elementSizes. It matches the 37 given
        /// to CreateExtraFixedBytes and the lastIndex in Serialize. Adding a field means extending
        /// the table, the constructor and Serialize together.
        /// </summary>
        public override double rmBuffChance
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        /// <summary>
        /// True only while the shared tracker reports no change. It reads the tracker alone,
        /// whereas Serialize's branch also tests __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }
        
        /// <summary>
        /// Returns the segment this object was built on. ArraySegment is a struct over the same
        /// array, so the caller sees the same bytes rather than a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }
        
        /// <summary>
        /// Writes the record into targetBytes starting at offset and returns the result of
        /// WriteSize or DirectCopyAll. targetBytes is passed by ref all the way down, so any helper
        /// can replace the array the caller holds.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilding is needed when a field was changed or when extra fixed storage exists. In
            // either case the original bytes alone are not what this object currently represents.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                // Record start kept for the whole rebuild. Each helper receives it alongside the
                // running offset and its index, and WriteSize uses it to finish the header.
                var startOffset = offset;
                // Fixed at 37 rather than __binaryLastIndex, so a rebuilt record always carries
                // every index this class knows, including ones a shorter stored layout lacked.
                var lastIndex = 37;
                // Skips the header before writing any field data: 8 bytes plus a 4-byte slot for
                // each index 0 to 37, so 8 + 4 × 38 = 160 bytes. The first field is written at
                // startOffset + 160.
                offset += (8 + 4 * (lastIndex + 1));
                // Fields are written strictly in index order 0 to 37, and each call's return value
                // advances offset. Variable-length fields pass their CacheSegment by ref.
                // Fixed-size fields pass the same original bytes, last stored index, extra bytes
                // and tracker as their property accessors.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 4, ref _dataId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ActionPos>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.GameActionType>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 8, ref _nextGameActionId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 9, ref _levelCurveId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 14, ref _nextGameActionIdOnFail);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.StatusEffect>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 17, ref _animation);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 18, ref _pName);
                // List wrapper at index 19, written through the same SerializeCacheSegment path as
                // the strings, with List<string> as the type argument.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.String>>(ref targetBytes, startOffset, offset, 19, ref _sName);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 20, ref _eName);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 25, ref _pFromPos);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 26, ref _pToPos);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.Boolean>>(ref targetBytes, startOffset, offset, 27, ref _sSelf);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<System.String>>(ref targetBytes, startOffset, offset, 28, ref _sPos);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Index 31 is the last CacheSegment written. All later calls are fixed-length.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 31, ref _rmBuffId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 32, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 33, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 34, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 35, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 36, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Final field, index 37, equal to lastIndex. After this call, offset marks the end
                // of the rebuilt record.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, startOffset, offset, 37, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // WriteSize receives the record start, the end offset and lastIndex to complete
                // the header, and its result is what the rebuild branch returns.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, lastIndex);
            }
            else
            {
                // Tracker clean and no extra fixed bytes: the stored record is copied whole into
                // targetBytes at offset, with no per-field work.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
