/*
 * Gives a lazily decoded view of a serialized battle damage action. It overrides each property of
 * the model class and reads or writes it directly against the original byte segment, keyed by a
 * field index from 0 to 42. The constructor reads the stored last index from the buffer header and
 * wraps each variable-length field (the strings and lists) in a CacheSegment that decodes on
 * demand. Fixed-size fields are left to ObjectSegmentHelper, which finds them in the buffer or in
 * an overflow array. All setters report to one child DirtyTracker, and Serialize uses it to choose
 * between copying the original bytes and rebuilding every field in index order.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// TTypeResolver is passed to every ObjectSegmentHelper call and every CacheSegment as the
    /// resolver for field formatters. Deriving from CfgDmgAction lets this segment stand in
    /// wherever the model type is expected. IZeroFormatterSegment supplies the direct-copy and
    /// Serialize entry points at the end of the class.
    /// </summary>
    public class CfgDmgActionObjectSegment<TTypeResolver> : global::Model.Battle.CfgDmgAction, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Byte width of each field index 0..42 as stored inline. Zero marks the variable-length
        /// indexes held in CacheSegments (0, 1, 4, 8, 9, 14, 17–20, 25–28), and the rest match the
        /// fixed types of their properties: index 5 (ver, int) is 4 and index 10 (successChance,
        /// double) is 8. Changing a field type or adding an index means editing this table, the 42
        /// passed to the helpers and the Serialize sequence together.
        /// </summary>
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 4, 0, 0, 8, 8, 4, 1, 0, 4, 1, 0, 0, 0, 0, 8, 1, 1, 1, 0, 0, 0, 0, 8, 8, 8, 8, 4, 8, 8, 8, 8, 8, 8, 8, 4, 4 };
        
        /// <summary>
        /// The slice this object was built from. Fixed-size getters and setters work on it in
        /// place, and an unchanged object is written back by copying it whole.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// A single tracker shared by every CacheSegment and every fixed-property setter here, so
        /// one flag tells Serialize whether anything changed.
        /// </summary>
        readonly ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest field index present in the stored bytes, which can be below 42, the highest
        /// index this class knows. Every helper call receives it to decide whether an index lives
        /// in __originalBytes.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Holds the fixed-size fields whose indexes lie beyond __binaryLastIndex. It is null when
        /// the buffer already covers every index, and a non-null value makes Serialize rebuild
        /// instead of copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// One cache per variable-length field. Each keeps its raw slice and decodes it only when
        /// first read, and Serialize takes each cache by ref.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _nextGameActionId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _levelCurveId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _nextGameActionIdOnFail;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _animation;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _pName;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>> _sName;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _eName;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _pFromPos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _pToPos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<bool>> _sSelf;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>> _sPos;

        /// <summary>
        /// Expects originalBytes to start with a ZeroFormatter object header. Nothing is copied:
        /// the segment and every cache keep referencing the caller's array.
        /// </summary>
        public CfgDmgActionObjectSegment(ZeroFormatter.DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            // The array is pulled out so ReadInt32 can take it by ref. Offsets below still add
            // originalBytes.Offset because the segment may start inside a larger array.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Each object gets its own child tracker, and CanDirectCopy and Serialize consult only
            // this child's flag. The parameter is reassigned but not read again.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Offset + 4 skips the header's first int32. For a segment starting at array index
            // 100, the last index is read from bytes 104–107.
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Computed once from the stored last index, this class's last index 42 and the size
            // table. When the stored data covers fewer indexes, the missing fixed fields get room
            // here so their getters and setters have somewhere to work.
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 42, __elementSizes);
            // Each GetSegment call takes the slice for one field index against the stored range.
            // These index numbers must match the ones used in Serialize, and each has size 0 in
            // __elementSizes.
            this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            this._nextGameActionId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._levelCurveId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._nextGameActionIdOnFail = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._animation = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._pName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            // List-typed fields use the same lazy cache as strings, and each list is decoded as a
            // whole when first read.
            this._sName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
            this._eName = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
            this._pFromPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            this._pToPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._sSelf = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<bool>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._sPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
        }
        
        /// <summary>
        /// Every variable-length property has this shape. The getter returns the CacheSegment's
        /// decoded value, and the setter stores a replacement there, which marks the shared tracker
        /// dirty.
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
        /// Fixed-size properties pass their index to ObjectSegmentHelper. It reads from
        /// __originalBytes when the index is within __binaryLastIndex and from __extraFixedBytes
        /// otherwise. The setter writes into the same place, so it changes the caller's array in
        /// place, and it marks __tracker dirty. Index 2 is sized 12 in the table.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// The bool at index 3 occupies a single byte, per __elementSizes[3].
        /// </summary>
        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
        public override int ver
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Enum fields such as ActionPos are stored inline like numbers. The table gives index 6
        /// four bytes, which must stay equal to what the formatter writes for this enum.
        /// </summary>
        public override global::Model.ActionPos position
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ActionPos>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::Model.GameActionType actionType
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.GameActionType>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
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
        /// Indexes 10 and 11 are 8-byte doubles placed right after the string indexes 8 and 9.
        /// Fixed and variable fields interleave by index, so each property's index must match the
        /// one Serialize uses for it.
        /// </summary>
        public override double successChance
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double nextChance
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override int frequency
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool percolatePower
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Index 14 is a string between the fixed indexes 13 and 15, so only the index order sets
        /// where it falls in a rebuilt object.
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
        /// StatusEffect at index 15 is read as a fixed 4-byte value like the other enums.
        /// </summary>
        public override global::Model.StatusEffect requiredStatus
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.StatusEffect>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool holdGround
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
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
        /// Returns the cached list instance. Assigning a new list goes through the setter and marks
        /// the object dirty.
        /// </summary>
        public override System.Collections.Generic.List<string> sName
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
        /// Index 21 starts a run of fixed fields (21–24) that sits between the variable-length
        /// indexes 17–20 and 25–28.
        /// </summary>
        public override double pSpeed
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool pWait
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool pFromSelf
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool pToSelf
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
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
        /// Index 27 holds a list of bools and is sized 0 in the table because its length varies.
        /// </summary>
        public override System.Collections.Generic.List<bool> sSelf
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
        public override System.Collections.Generic.List<string> sPos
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
        /// From index 29 on, every field is fixed-size. An object whose stored last index is 28 or
        /// lower therefore keeps all of indexes 29–42 in __extraFixedBytes.
        /// </summary>
        public override double range
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double aoeRange
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double dmgC
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double elemDmgC
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Index 33 is a 4-byte enum among the 8-byte doubles at 29–40. In a rebuilt object its
        /// position depends only on the sizes of the fields before it.
        /// </summary>
        public override global::Model.ElemType elemAtkType
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ElemType>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ElemType>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double dmgPercMax
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double dmgPercCurrent
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double dmgPercMissing
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 36, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 36, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double randC
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double randElemC
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 38, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 38, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double critC
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 39, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 39, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override double critDmgC
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 40, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 40, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override int constant
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 41, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 41, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// Index 42 is the highest index this class knows, and it is the value passed as the last
        /// index to CreateExtraFixedBytes and WriteSize.
        /// </summary>
        public override int elemConstant
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 42, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 42, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Reports only the tracker's flag. Unlike Serialize, it does not look at
        /// __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        /// <summary>
        /// Hands out the original slice itself, so writes made by fixed-property setters are
        /// visible through it.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Writes this object at offset in targetBytes and returns the number of bytes written.
        /// targetBytes is passed by ref so the helpers can replace it with a larger array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild is needed when a setter has run, or when __extraFixedBytes supplies fields
            // the stored bytes lack, since copying the original bytes would drop those.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                // startOffset marks where the header begins, and each helper records its field's
                // position relative to it.
                var startOffset = offset;
                // Reserves the header: 8 bytes for the two leading int32 values plus 4 bytes per
                // index for 43 indexes (0–42), so 8 + 172 = 180. Field data starts right after.
                offset += 180;
                // Each call writes one field at the current offset, records it in the header slot
                // for its index and returns the bytes it wrote. The calls must therefore run in
                // index order 0 to 42 with none skipped.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 1, ref this._type);
                // Fixed-length fields are taken from whichever of __originalBytes or
                // __extraFixedBytes holds the index, using the same lookup as the getters.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ActionPos>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.GameActionType>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 8, ref this._nextGameActionId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 9, ref this._levelCurveId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 14, ref this._nextGameActionIdOnFail);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.StatusEffect>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 17, ref this._animation);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 18, ref this._pName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 19, ref this._sName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 20, ref this._eName);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 25, ref this._pFromPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 26, ref this._pToPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 27, ref this._sSelf);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 28, ref this._sPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 31, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 32, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ElemType>(ref targetBytes, startOffset, offset, 33, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 34, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 35, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 36, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 37, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 38, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 39, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 40, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 41, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 42, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Completes the header from the span between startOffset and the final offset with
                // last index 42, and returns that span as the byte count.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 42);
            }
            else
            {
                // With nothing changed and every index already in the buffer, the stored bytes are
                // copied verbatim instead of being re-encoded.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
