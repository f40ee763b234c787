/*
 * Exposes a stored UsrStage record as a UsrStage object whose members are read from, and written
 * to, the byte slice it was built over. The constructor reads the record header and sizes a side
 * buffer for fixed-width slots the stored record lacks. It also wraps every variable-length member
 * in a CacheSegment, and all of these share one child DirtyTracker. Each property then goes either
 * to its CacheSegment or to ObjectSegmentHelper's fixed-slot read and write, keyed by the member's
 * wire index. Serialize checks the shared tracker and the side buffer. An untouched record that
 * already spans indexes 0 to 37 is copied verbatim, and any other record is rebuilt index by index
 * with a new header.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{
    /// <summary>
    /// Lazy view over one serialized UsrStage record. Variable-length members are decoded on demand
    /// through CacheSegment fields. Fixed-length members are resolved against their byte slots on
    /// every access. Member indexes 0 to 37 are the wire layout. The same number must appear in the
    /// constructor, the accessors, __elementSizes and Serialize, and renumbering one breaks every
    /// record already stored.
    /// </summary>
    public class UsrStageObjectSegment<TTypeResolver> : global::Model.Battle.UsrStage, IZeroFormatterSegment
        where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The slice given to the constructor. Its first int is the record's total byte size and
        /// its second is the last member index recorded in the bytes.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Created once in the constructor and passed to every CacheSegment and every fixed-slot
        /// helper call. A write through any one member therefore sets the single IsDirty flag that
        /// CanDirectCopy and Serialize read for the whole record.
        /// </summary>
        readonly global::ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Can be lower than 37 when the record was written with fewer members. Fixed-length
        /// accessors for indexes above it then use __extraFixedBytes instead of the original
        /// buffer.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Null when the stored record already covers every index up to 37. Serialize treats a
        /// non-null value as a reason to rebuild rather than copy.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Only variable-length members get a cache field. Fixed-length members (2 to 5, 10, 11, 18
        /// to 22, 25 to 28, 33, 34 and 37) have none and are read from the bytes on each access.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
        /// <summary>
        /// Wraps index 1. The constructor, the type property and Serialize all refer to it by that
        /// number, and all three must agree.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
        /// <summary>
        /// Index 6, the first variable-length member after the fixed run 2 to 5.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _usrGameAccountId;
        /// <summary>
        /// Index 7. With the next two fields it makes up the string run at indexes 7 to 9.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerName;
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerDesc;
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _planet;
        /// <summary>
        /// Index 12, the first variable-length member after the fixed slots 10 and 11. The whole
        /// string array is decoded on the first read.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]> _cfgShipList;
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]> _usrShipList;
        /// <summary>
        /// Index 14, a list of Vector3MF elements decoded as one value.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>> _usrShipPos;
        /// <summary>
        /// Index 15. The next field, index 16, has the same type, so swapping their numbers would
        /// still compile but would make each property read the other's stored data.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]> _troopCount;
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]> _stack;
        /// <summary>
        /// Index 17, the last variable-length member before the fixed run 18 to 22.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _rewardBundleId;
        /// <summary>
        /// Index 23, the first variable-length member after the four DateTime slots 19 to 22.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.UsrIncident>> _incidents;
        /// <summary>
        /// Index 24, a dictionary from string to int. It is the last variable-length member before
        /// the Int64 run 25 to 28.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32>> _thingStack;
        /// <summary>
        /// Index 29, the first variable-length member after the fixed Int64 slots 25 to 28.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _icon;
        /// <summary>
        /// Index 30. Its keys are VarType enum values, so the enum's numeric values are part of
        /// what the stored bytes mean.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, global::System.Double>> _vals;
        /// <summary>
        /// Index 31, which maps CharacterClass to Tactic. Both types go through TTypeResolver when
        /// the value is decoded.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>> _tactics;
        /// <summary>
        /// Index 32. It is an int array like indexes 15 and 16, so a wrong index here also compiles
        /// without complaint.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]> _desiredStack;
        /// <summary>
        /// Index 35, the first variable-length member after the fixed Int64 slots 33 and 34.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.String>> _commanders;
        /// <summary>
        /// Index 36, the highest variable-length index. Index 37 above it is fixed-width and so has
        /// no field here.
        /// </summary>
        private global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _usrEntityId;


        /// <summary>
        /// Byte width for each member index, 38 entries for indexes 0 to 37, with 0 marking a
        /// variable-length member. DateTime takes 12, Int32 and FleetType 4, Int64 8 and Boolean 1.
        /// Adding a member means appending its width here and raising 37 everywhere it appears.
        /// </summary>
        static readonly int[] __elementSizes = { 0, 0, 12, 1, 12, 4, 0, 0, 0, 0, 4, 4, 0, 0, 0, 0, 0, 0, 1, 12, 12, 12, 12, 0, 0, 8, 8, 8, 8, 0, 0, 0, 0, 8, 8, 0, 0, 1 };

        /// <summary>
        /// Only slices and wraps the buffer here. No member value is decoded until its property is
        /// read.
        /// </summary>
        public UsrStageObjectSegment(global::ZeroFormatter.DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // ReadInt32 takes the array by ref, and a property such as ArraySegment.Array cannot
            // be passed by ref, so the reference is first copied into this local.
            var sourceBytes = originalBytes.Array;
            // The whole segment is kept, offset and count included, because every later read,
            // write and direct copy is placed relative to originalBytes.Offset and not relative to
            // the start of the array.
            __originalBytes = originalBytes;
            // The child tracker gives this object its own dirty flag, which Serialize and
            // CanDirectCopy test. Reassigning the parameter has no effect outside the constructor.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Reads the last-index int at byte 4 of the header; byte 0 holds the total size.
            __binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref sourceBytes, originalBytes.Offset + 4);
            // Example: a record stored with last index 34 lacks indexes 35, 36 and 37. Of those
            // only 37 is fixed-length at 1 byte, so a 1-byte side buffer holds refillFleet.
            __extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 37, __elementSizes);
            // Each segment is sliced from the buffer now, keyed by the member's index. Its value
            // is produced only when Value is first read.
            _id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            // The header read above must come before these calls, because each one receives
            // __binaryLastIndex to decide whether its index exists in the stored record.
            _type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            // Indexes 2 to 5 are skipped because fixed-width members get no segment. Their bytes
            // are reached through the accessors instead.
            _usrGameAccountId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            _playerName = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _playerDesc = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _planet = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            // Skips indexes 10 and 11, the two fixed Int32 slots.
            _cfgShipList = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            _usrShipList = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            _usrShipPos = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            _troopCount = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            _stack = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
            _rewardBundleId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            // Skips the fixed slots 18 to 22: one Boolean and four DateTimes.
            _incidents = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.UsrIncident>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 23, __binaryLastIndex, __tracker));
            _thingStack = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 24, __binaryLastIndex, __tracker));
            // Skips the fixed Int64 slots 25 to 28.
            _icon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 29, __binaryLastIndex, __tracker));
            _vals = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, global::System.Double>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 30, __binaryLastIndex, __tracker));
            _tactics = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 31, __binaryLastIndex, __tracker));
            _desiredStack = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 32, __binaryLastIndex, __tracker));
            // Skips indexes 33 and 34, the last two Int64 slots.
            _commanders = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.String>>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 35, __binaryLastIndex, __tracker));
            // Last segment. Every variable-length index from 0 to 36 now has a CacheSegment, and
            // index 37 is left to the fixed-slot helpers.
            _usrEntityId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 36, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Index 0, the first body member. The getter decodes the string through its CacheSegment
        /// on the first read and returns the cached result after that.
        /// </summary>
        public override global::System.String id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                // Assigning through the CacheSegment replaces the decoded value and marks the
                // shared tracker. From then on Serialize rebuilds the record instead of copying
                // it.
                _id.Value = value;
            }
        }

        /// <summary>
        /// Index 1, decoded lazily in the same way as id.
        /// </summary>
        public override global::System.String type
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
        /// Fixed-length getters decode from the bytes on every call, so nothing is cached and
        /// repeated reads repeat the work. Setters write the slot for this index and mark __tracker
        /// dirty.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                // Reads the 12 bytes at index 2 and converts them to a DateTime. This happens on
                // each call, so a caller that needs the value repeatedly should keep it in a
                // local.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // When the stored record contains the index, the write lands in the array behind
                // __originalBytes. The code that built this segment also holds that array, so the
                // new bytes show there and through GetBufferReference at once.
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 3, a single byte, matching entry 3 of __elementSizes.
        /// </summary>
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

        /// <summary>
        /// Index 4, another 12-byte DateTime slot, decoded on every read like updatedAt.
        /// </summary>
        public override global::System.DateTime createdAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// An enum stored in a 4-byte slot, matching entry 5 of __elementSizes.
        /// </summary>
        public override global::Model.FleetType stageType
        {
            get
            {
                // Converts the 4 bytes at index 5 to FleetType. Changing the numeric values of
                // FleetType members would change how records already stored are read.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 6. Its value is decoded on the first read and cached from then on.
        /// </summary>
        public override global::System.String usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }
            set
            {
                _usrGameAccountId.Value = value;
            }
        }

        public override global::System.String playerName
        {
            get
            {
                return _playerName.Value;
            }
            set
            {
                _playerName.Value = value;
            }
        }

        public override global::System.String playerDesc
        {
            get
            {
                return _playerDesc.Value;
            }
            set
            {
                _playerDesc.Value = value;
            }
        }

        public override global::System.String planet
        {
            get
            {
                return _planet.Value;
            }
            set
            {
                _planet.Value = value;
            }
        }

        /// <summary>
        /// Index 10, a 4-byte Int32 slot read directly from the bytes.
        /// </summary>
        public override global::System.Int32 might
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 11, the second 4-byte slot. might and power sit side by side and have the same
        /// type, so swapping their indexes would compile and silently exchange the two values.
        /// </summary>
        public override global::System.Int32 power
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Returns the cached array itself, not a copy.
        /// </summary>
        public override global::System.String[] cfgShipList
        {
            get
            {
                return _cfgShipList.Value;
            }
            set
            {
                _cfgShipList.Value = value;
            }
        }

        /// <summary>
        /// Index 13. Like cfgShipList, it returns the cached array and not a copy.
        /// </summary>
        public override global::System.String[] usrShipList
        {
            get
            {
                return _usrShipList.Value;
            }
            set
            {
                _usrShipList.Value = value;
            }
        }

        /// <summary>
        /// Index 14. It returns the cached list object and not a copy.
        /// </summary>
        public override global::System.Collections.Generic.List<global::Model.Vector3MF> usrShipPos
        {
            get
            {
                return _usrShipPos.Value;
            }
            set
            {
                _usrShipPos.Value = value;
            }
        }

        /// <summary>
        /// Index 15, an int array returned from the cache as it is.
        /// </summary>
        public override global::System.Int32[] troopCount
        {
            get
            {
                return _troopCount.Value;
            }
            set
            {
                _troopCount.Value = value;
            }
        }

        public override global::System.Int32[] stack
        {
            get
            {
                return _stack.Value;
            }
            set
            {
                _stack.Value = value;
            }
        }

        /// <summary>
        /// Index 17, the last string before the fixed run 18 to 22.
        /// </summary>
        public override global::System.String rewardBundleId
        {
            get
            {
                return _rewardBundleId.Value;
            }
            set
            {
                _rewardBundleId.Value = value;
            }
        }

        /// <summary>
        /// Index 18, one byte. It is the first slot of the fixed run 18 to 22, a Boolean followed
        /// by four 12-byte DateTimes.
        /// </summary>
        public override global::System.Boolean started
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime startTime
        {
            get
            {
                // Index 19. Together with 20 to 22 this makes four 12-byte DateTime slots in a
                // row, 48 bytes in all.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime finishTime
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime nextIncidentTime
        {
            get
            {
                // Example: in a record whose last index is 20, this slot and every fixed slot
                // after it come from __extraFixedBytes. Those are indexes 21, 22, 25 to 28, 33, 34
                // and 37, which take 12 + 12 + 8 × 4 + 8 × 2 + 1 = 73 bytes.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime lastDefenseTime
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 23, a list of UsrIncident decoded through TTypeResolver on the first read.
        /// </summary>
        public override global::System.Collections.Generic.List<global::Model.Atlas.UsrIncident> incidents
        {
            get
            {
                return _incidents.Value;
            }
            set
            {
                _incidents.Value = value;
            }
        }

        /// <summary>
        /// Index 24, a string-to-int dictionary returned from the cache as it is.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32> thingStack
        {
            get
            {
                return _thingStack.Value;
            }
            set
            {
                _thingStack.Value = value;
            }
        }

        /// <summary>
        /// Index 25, the first of four consecutive 8-byte Int64 slots at indexes 25 to 28.
        /// </summary>
        public override global::System.Int64 money
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 25, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 25, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int64 resource1
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 26, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 26, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// resource1, resource2 and resource3 use indexes 26, 27 and 28 in name order. All three
        /// are Int64, so a mixed-up index compiles and reads a neighbour's value.
        /// </summary>
        public override global::System.Int64 resource2
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 27, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 27, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int64 resource3
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 28, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 28, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 29, a string decoded on the first read.
        /// </summary>
        public override global::System.String icon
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

        /// <summary>
        /// Index 30, keyed by VarType with Double values.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<global::Model.VarType, global::System.Double> vals
        {
            get
            {
                return _vals.Value;
            }
            set
            {
                _vals.Value = value;
            }
        }

        /// <summary>
        /// Index 31, mapping CharacterClass to Tactic.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic> tactics
        {
            get
            {
                return _tactics.Value;
            }
            set
            {
                _tactics.Value = value;
            }
        }

        /// <summary>
        /// Index 32, an int array returned from the cache.
        /// </summary>
        public override global::System.Int32[] desiredStack
        {
            get
            {
                return _desiredStack.Value;
            }
            set
            {
                _desiredStack.Value = value;
            }
        }

        /// <summary>
        /// Index 33, 8 bytes. With cargoLeft at index 34 these are the last two Int64 slots.
        /// </summary>
        public override global::System.Int64 cargo
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.Int64 cargoLeft
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 35, a string-to-string dictionary.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<global::System.String, global::System.String> commanders
        {
            get
            {
                return _commanders.Value;
            }
            set
            {
                _commanders.Value = value;
            }
        }

        /// <summary>
        /// Index 36, the last member that goes through a CacheSegment.
        /// </summary>
        public override global::System.String usrEntityId
        {
            get
            {
                return _usrEntityId.Value;
            }
            set
            {
                _usrEntityId.Value = value;
            }
        }

        /// <summary>
        /// Index 37 is the highest. In records whose last index is below 37, this value lives only
        /// in __extraFixedBytes until the record is serialized again.
        /// </summary>
        public override global::System.Boolean refillFleet
        {
            get
            {
                // In the example of a record whose last index is 34, this reads the single byte of
                // __extraFixedBytes and not the stored record.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// True while no setter has marked __tracker dirty.
        /// </summary>
        public bool CanDirectCopy()
        {
            // Serialize also rebuilds whenever __extraFixedBytes is non-null. A true result here
            // therefore does not by itself mean that Serialize will copy, because a record with a
            // last index below 37 is still rebuilt.
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the slice given at construction. Values replaced through the cache-backed
        /// setters do not appear in it.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            // ArraySegment is a struct, so the caller gets a copy of the segment. That copy still
            // refers to the same array, so fixed-slot writes to stored indexes are visible through
            // it.
            return __originalBytes;
        }

        /// <summary>
        /// Writes the record at offset in targetBytes and returns the number of bytes written.
        /// targetBytes is passed by ref because the helpers may replace it with a larger array, so
        /// callers must keep using the returned reference.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // The record is rebuilt when any member was set or when the stored record lacks
            // indexes up to 37. A plain copy would keep the old last index and lose members held
            // only in __extraFixedBytes.
            if ((__extraFixedBytes != null) || __tracker.IsDirty)
            {
                // startOffset stays fixed as the base for every header slot and for the final
                // length. offset moves forward past each member as it is written.
                var startOffset = offset;
                // Reserves the header: 4 bytes for the size, 4 for the last index, then a 4-byte
                // offset slot for each index 0 to 37. That gives 4 + 4 + 38 × 4 = 160, and it must
                // grow if the last index grows.
                offset += 160;
                // Each call writes one member at offset and stores its position, relative to
                // startOffset, in that index's header slot. It returns the member's length. Calls
                // must stay in ascending index order so that offsets advance through the body.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref _id);
                // Every call passes targetBytes by ref, so a call that enlarges the array hands
                // the new one to the next call. Example: if _id wrote 10 bytes at relative
                // position 160, _type starts at startOffset + 170.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-length members are copied from whichever buffer holds their index: the
                // original bytes, or __extraFixedBytes for indexes beyond __binaryLastIndex.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // A fixed-width member advances offset by its __elementSizes width. Index 2 added
                // 12 bytes, and this one at index 3 adds 1.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.FleetType>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Back to variable-length members at index 6. How many bytes each adds depends on
                // the value it holds when Serialize runs.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 6, ref _usrGameAccountId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 7, ref _playerName);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 8, ref _playerDesc);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 9, ref _planet);
                // Indexes 10 and 11 each add 4 bytes.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Indexes 12 and 13 write the string arrays in the order of their indexes.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 12, ref _cfgShipList);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 13, ref _usrShipList);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Vector3MF>>(ref targetBytes, startOffset, offset, 14, ref _usrShipPos);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Int32[]>(ref targetBytes, startOffset, offset, 15, ref _troopCount);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Int32[]>(ref targetBytes, startOffset, offset, 16, ref _stack);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 17, ref _rewardBundleId);
                // Indexes 18 to 22 add 1 + 12 × 4 = 49 bytes.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Indexes 23 and 24 are variable-length, so their sizes depend on how many
                // incidents and dictionary entries they hold.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Atlas.UsrIncident>>(ref targetBytes, startOffset, offset, 23, ref _incidents);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32>>(ref targetBytes, startOffset, offset, 24, ref _thingStack);
                // Indexes 25 to 28 add 8 bytes each, which moves offset forward by 32.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 25, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 26, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 27, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 28, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Indexes 29 to 32 are four variable-length members in a row.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 29, ref _icon);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, global::System.Double>>(ref targetBytes, startOffset, offset, 30, ref _vals);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>>(ref targetBytes, startOffset, offset, 31, ref _tactics);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Int32[]>(ref targetBytes, startOffset, offset, 32, ref _desiredStack);
                // Indexes 33 and 34 add 16 bytes together.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 33, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 34, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Indexes 35 and 36 are the last variable-length writes.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.String>>(ref targetBytes, startOffset, offset, 35, ref _commanders);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 36, ref _usrEntityId);
                // Index 37 is the last write. Over the whole record the fixed-width members add 12
                // + 1 + 12 + 4 + 4 + 4 + 1 + 48 + 32 + 16 + 1 = 135 bytes after the 160-byte
                // header, and only the variable-length members add more.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 37, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Fills the size and last-index header fields, so the rewritten record always
                // records 37. It returns offset minus startOffset as the record's length.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 37);
            }
            else
            {
                // Clean path. The record, header included, is copied byte for byte, so the output
                // matches the input exactly.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
