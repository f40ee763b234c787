/*
 * Presents a stored ZeroFormatter byte buffer as a UsrAttackEvent without decoding it all up
 * front. The constructor reads the header, wraps each variable-length member (strings,
 * dictionaries, lists) in a CacheSegment bound to that member's byte slice, and leaves the
 * fixed-size members (DateTime, Boolean, Int32, Int64) inside the buffer. Property getters and
 * setters go through those caches or through ObjectSegmentHelper's fixed-property calls, and all
 * of them share one child DirtyTracker. Serialize either copies the original bytes unchanged or
 * rebuilds the object member by member in index order 0 to 42. The constructor, the properties,
 * __elementSizes and Serialize share one member numbering, so a change to any of them must be made
 * in all of them.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;


namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Overrides the shown properties of the model type so that reads and writes reach the byte
    /// buffer instead of plain fields. TTypeResolver is passed to every helper call and every
    /// CacheSegment, so all of them pick formatters through the same resolver. The new() constraint
    /// is required by those generic helpers.
    /// </summary>
    public class UsrAttackEventObjectSegment<TTypeResolver> : global::Model.Game.UsrAttackEvent, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The object's serialized bytes as received. Fixed members are read from here,
        /// GetBufferReference hands this segment out, and DirectCopyAll copies the whole range when
        /// Serialize takes the copy branch.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child tracker created in the constructor and given to every CacheSegment and every fixed
        /// setter. Its IsDirty flag decides between copying and rebuilding in Serialize and
        /// CanDirectCopy.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest member index that the stored bytes contain, read from the header. It is compared
        /// with this type's last index, 42, to find the members the buffer does not hold.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Extra storage built by CreateExtraFixedBytes for fixed-size members. When it is
        /// non-null, Serialize always rebuilds, because those members cannot come from a plain copy
        /// of the original bytes.
        /// </summary>
        readonly byte[] __extraFixedBytes;
        /// <summary>
        /// These CacheSegment fields are not readonly because Serialize passes each one by ref to
        /// SerializeCacheSegment, and C# rejects a ref to a readonly field outside the constructor.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.String> _id;
        CacheSegment<TTypeResolver, global::System.String> _type;
        CacheSegment<TTypeResolver, global::System.String> _attackerId;
        CacheSegment<TTypeResolver, global::System.String> _attackerName;
        CacheSegment<TTypeResolver, global::System.String> _attackerIcon;
        CacheSegment<TTypeResolver, global::System.String> _attackerAllianceId;
        CacheSegment<TTypeResolver, global::System.String> _attackerAllianceName;
        CacheSegment<TTypeResolver, global::System.String> _attackerAllianceTag;
        CacheSegment<TTypeResolver, global::System.String> _defenderId;
        CacheSegment<TTypeResolver, global::System.String> _defenderName;
        CacheSegment<TTypeResolver, global::System.String> _defenderIcon;
        CacheSegment<TTypeResolver, global::System.String> _defenderAllianceId;
        CacheSegment<TTypeResolver, global::System.String> _defenderAllianceName;
        CacheSegment<TTypeResolver, global::System.String> _defenderAllianceTag;
        CacheSegment<TTypeResolver, global::System.String> _defenderFleetType;
        /// <summary>
        /// The collection members at indices 26 to 30 and 39 to 40 use the same CacheSegment
        /// approach as the strings. Their generic type arguments must match the property types and
        /// the types used in Serialize exactly.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip>> _attackerShipLost;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment>> _attackerCrews;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip>> _defenderShipLost;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment>> _defenderCrews;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32>> _thingStack;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ShipInfo>> _attackerLost;
        CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ShipInfo>> _defenderLost;
        /// <summary>
        /// Builds the view over originalBytes without decoding any member. Each CacheSegment
        /// decodes its variable-length member, and the property getters read the fixed members from
        /// the buffer when asked.
        /// </summary>
        public UsrAttackEventObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            // BinaryUtil.ReadInt32 takes its array by ref, so a local copy of the array reference
            // is passed instead of the segment's own property.
            var __bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The child tracker is stored before any CacheSegment is built, because each one
            // receives __tracker.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last member index is the second Int32 of the header, so it is read at Offset + 4
            // and not at Offset.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref __bytes, originalBytes.Offset + 4);
            // Gets the stored last index, this type's last index 42 and the per-index size table.
            // For example, if the stored last index were 40, the fixed members 41 and 42 (size 1
            // each in the table) would have no bytes in originalBytes.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 42, __elementSizes);
            // Each variable-length member gets a CacheSegment over the slice that GetSegment finds
            // for its index. The indices skip 2 to 4, 11, 12, 19 to 24, 31 to 38, 41 and 42,
            // because those are the fixed-size members, which are read straight from the buffer.
            this._id = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._attackerId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._attackerName = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._attackerIcon = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._attackerAllianceId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._attackerAllianceName = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._attackerAllianceTag = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            // The defender strings 13 to 18 mirror the attacker strings 5 to 10, with the Int32
            // pair 11 and 12 between the two groups.
            this._defenderId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            this._defenderName = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            this._defenderIcon = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            this._defenderAllianceId = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
            this._defenderAllianceName = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._defenderAllianceTag = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
            // Index 25 comes after the fixed block 19 to 24, so this string's slot follows the
            // level, score, attack time, win flag and the two power values.
            this._defenderFleetType = new CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            // Indices 26 to 30 hold the dictionaries. Each cache type here must equal the type
            // used at the same index in Serialize, or the bytes would be read and written with
            // different formatters.
            this._attackerShipLost = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._attackerCrews = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._defenderShipLost = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
            this._defenderCrews = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 29, __binaryLastIndex, __tracker));
            this._thingStack = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 30, __binaryLastIndex, __tracker));
            // The two lists take indices 39 and 40, between the Int64 block 31 to 38 and the
            // trailing Boolean members 41 and 42.
            this._attackerLost = new CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ShipInfo>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 39, __binaryLastIndex, __tracker));
            this._defenderLost = new CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ShipInfo>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 40, __binaryLastIndex, __tracker));
        }
        
        /// <summary>
        /// Byte size of each member, by index, with zero for variable-length members: 12 for
        /// DateTime, 1 for Boolean, 4 for Int32 and 8 for Int64. It has 43 entries, one for each
        /// index from 0 to 42, and an entry must change along with the type of the property at that
        /// index. As a static initializer it is already set when the constructor passes it to
        /// CreateExtraFixedBytes.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 0, 0, 0, 4, 4, 0, 0, 0, 0, 0, 0, 4, 4, 12, 1, 4, 4, 0, 0, 0, 0, 0, 0, 8, 8, 8, 8, 8, 8, 8, 8, 0, 0, 1, 1 };
        /// <summary>
        /// String properties read and write through their CacheSegment instead of the raw bytes.
        /// The value a setter stores is the one SerializeCacheSegment later writes for that index.
        /// </summary>
        public override global::System.String id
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
        /// Fixed-size members are not cached. The helper receives the original buffer,
        /// __extraFixedBytes and the stored last index, so it can locate index 2 whether or not the
        /// stored bytes cover it.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // Writes through the same helper with the tracker passed along. Index 2 has 12
                // bytes reserved in __elementSizes, matching a DateTime.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// Boolean at index 3, one byte in the size table. Its index lies between the two DateTime
        /// members 2 and 4.
        /// </summary>
        public override global::System.Boolean deleted
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// DateTime at index 4, the last of the fixed block 2 to 4 that sits between the strings
        /// type (1) and attackerId (5).
        /// </summary>
        public override global::System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// attackerId is index 5, the first of six consecutive string members 5 to 10 that all live
        /// in CacheSegments.
        /// </summary>
        public override global::System.String attackerId
        {
            get
            {
                return _attackerId.Value;
            }
            set
            {
                _attackerId.Value = value;
            }
        }
        public override global::System.String attackerName
        {
            get
            {
                return _attackerName.Value;
            }
            set
            {
                _attackerName.Value = value;
            }
        }
        public override global::System.String attackerIcon
        {
            get
            {
                return _attackerIcon.Value;
            }
            set
            {
                _attackerIcon.Value = value;
            }
        }
        public override global::System.String attackerAllianceId
        {
            get
            {
                return _attackerAllianceId.Value;
            }
            set
            {
                _attackerAllianceId.Value = value;
            }
        }
        public override global::System.String attackerAllianceName
        {
            get
            {
                return _attackerAllianceName.Value;
            }
            set
            {
                _attackerAllianceName.Value = value;
            }
        }
        public override global::System.String attackerAllianceTag
        {
            get
            {
                return _attackerAllianceTag.Value;
            }
            set
            {
                _attackerAllianceTag.Value = value;
            }
        }
        /// <summary>
        /// Int32 at index 11, four bytes in the buffer. attackerScore follows at index 12, and both
        /// sit between the attacker strings and the defender strings.
        /// </summary>
        public override global::System.Int32 attackerLevel
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int32 attackerScore
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// defenderId opens the defender string group 13 to 18, handled like the attacker strings.
        /// </summary>
        public override global::System.String defenderId
        {
            get
            {
                return _defenderId.Value;
            }
            set
            {
                _defenderId.Value = value;
            }
        }
        public override global::System.String defenderName
        {
            get
            {
                return _defenderName.Value;
            }
            set
            {
                _defenderName.Value = value;
            }
        }
        public override global::System.String defenderIcon
        {
            get
            {
                return _defenderIcon.Value;
            }
            set
            {
                _defenderIcon.Value = value;
            }
        }
        public override global::System.String defenderAllianceId
        {
            get
            {
                return _defenderAllianceId.Value;
            }
            set
            {
                _defenderAllianceId.Value = value;
            }
        }
        public override global::System.String defenderAllianceName
        {
            get
            {
                return _defenderAllianceName.Value;
            }
            set
            {
                _defenderAllianceName.Value = value;
            }
        }
        public override global::System.String defenderAllianceTag
        {
            get
            {
                return _defenderAllianceTag.Value;
            }
            set
            {
                _defenderAllianceTag.Value = value;
            }
        }
        /// <summary>
        /// Int32 at index 19. The fixed block 19 to 24 holds two Int32 values, a DateTime, a
        /// Boolean and two more Int32 values, which sum to 4+4+12+1+4+4 = 29 bytes.
        /// </summary>
        public override global::System.Int32 defenderLevel
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int32 defenderScore
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// DateTime at index 21, 12 bytes in the size table, read and written through the same
        /// helper as the other fixed members.
        /// </summary>
        public override global::System.DateTime attackTime
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// Boolean at index 22, one byte in the size table.
        /// </summary>
        public override global::System.Boolean attackerWin
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// attackerPower and defenderPower are the Int32 members at indices 23 and 24, which close
        /// the fixed block before the string at 25.
        /// </summary>
        public override global::System.Int32 attackerPower
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int32 defenderPower
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// String at index 25, the only variable-length member between the fixed blocks 19 to 24
        /// and the dictionaries 26 to 30.
        /// </summary>
        public override global::System.String defenderFleetType
        {
            get
            {
                return _defenderFleetType.Value;
            }
            set
            {
                _defenderFleetType.Value = value;
            }
        }
        /// <summary>
        /// Dictionary at index 26. The getter returns whatever the CacheSegment holds for that
        /// index, and the setter replaces it.
        /// </summary>
        public override global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip> attackerShipLost
        {
            get
            {
                return _attackerShipLost.Value;
            }
            set
            {
                _attackerShipLost.Value = value;
            }
        }
        public override global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment> attackerCrews
        {
            get
            {
                return _attackerCrews.Value;
            }
            set
            {
                _attackerCrews.Value = value;
            }
        }
        public override global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip> defenderShipLost
        {
            get
            {
                return _defenderShipLost.Value;
            }
            set
            {
                _defenderShipLost.Value = value;
            }
        }
        public override global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment> defenderCrews
        {
            get
            {
                return _defenderCrews.Value;
            }
            set
            {
                _defenderCrews.Value = value;
            }
        }
        /// <summary>
        /// Dictionary of String to Int32 at index 30, the last of the dictionary group.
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
        /// Int64 at index 31. The block 31 to 38 holds eight Int64 members of 8 bytes each, 64
        /// bytes in all.
        /// </summary>
        public override global::System.Int64 money
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 31, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int64 resource1
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 32, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int64 resource2
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 33, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int64 resource3
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 34, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// Indices 35 to 38 hold the four remaining Int64 members, in the same order as indices 31
        /// to 34.
        /// </summary>
        public override global::System.Int64 moneyProtected
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 35, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int64 resource1Protected
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 36, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 36, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int64 resource2Protected
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 37, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        public override global::System.Int64 resource3Protected
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 38, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 38, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// List at index 39. It is cached like the dictionaries and written by
        /// SerializeCacheSegment.
        /// </summary>
        public override global::System.Collections.Generic.List<global::Model.Item.ShipInfo> attackerLost
        {
            get
            {
                return _attackerLost.Value;
            }
            set
            {
                _attackerLost.Value = value;
            }
        }
        public override global::System.Collections.Generic.List<global::Model.Item.ShipInfo> defenderLost
        {
            get
            {
                return _defenderLost.Value;
            }
            set
            {
                _defenderLost.Value = value;
            }
        }
        /// <summary>
        /// Boolean at index 41. If the stored last index were below 41, this value would not be in
        /// the original bytes, and __extraFixedBytes would be non-null.
        /// </summary>
        public override global::System.Boolean draw
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 41, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 41, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }
        /// <summary>
        /// Index 42 is the highest index, the same 42 passed to CreateExtraFixedBytes and
        /// WriteSize.
        /// </summary>
        public override global::System.Boolean underProtection
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 42, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 42, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }

        }

        /// <summary>
        /// Checks only the tracker. Serialize additionally requires __extraFixedBytes to be null
        /// before it takes the copy branch.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }
        
        /// <summary>
        /// Returns the same ArraySegment the constructor received.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes the object at offset in targetBytes and returns the number of bytes written.
        /// targetBytes is passed by ref so the helpers can replace it with a larger array.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when any member changed or when the stored bytes lack members of this type.
            // For example, a buffer with stored last index 40 and no edits still rebuilds, because
            // copying it would omit indices 41 and 42.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                // Keeps the start of the object so that each member's position and the final size
                // can be computed relative to it.
                var startOffset = offset;
                // Skips the header: 180 = 4 + 4 + 43 × 4, that is, two Int32 values plus one
                // 4-byte slot for each index from 0 to 42. This number must change with the member
                // count.
                offset += 180;
                // Each call writes one member at offset, receives startOffset and the member's
                // index so that its position can be recorded, and returns its length, which
                // advances offset. The calls must stay in ascending index order.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed members are rewritten on every rebuild, changed or not. The helper gets
                // both byte sources and __binaryLastIndex to find each value.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 5, ref _attackerId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 6, ref _attackerName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 7, ref _attackerIcon);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 8, ref _attackerAllianceId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 9, ref _attackerAllianceName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 10, ref _attackerAllianceTag);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 13, ref _defenderId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 14, ref _defenderName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 15, ref _defenderIcon);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 16, ref _defenderAllianceId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 17, ref _defenderAllianceName);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 18, ref _defenderAllianceTag);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 25, ref _defenderFleetType);
                // Dictionaries are written from their CacheSegments, which are passed by ref like
                // the string caches.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip>>(ref targetBytes, startOffset, offset, 26, ref _attackerShipLost);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment>>(ref targetBytes, startOffset, offset, 27, ref _attackerCrews);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrShip>>(ref targetBytes, startOffset, offset, 28, ref _defenderShipLost);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::Model.Item.UsrEquipment>>(ref targetBytes, startOffset, offset, 29, ref _defenderCrews);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::System.String, global::System.Int32>>(ref targetBytes, startOffset, offset, 30, ref _thingStack);
                // Each Int64 call in the block 31 to 38 adds 8 bytes to offset.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 31, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 32, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 33, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 34, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 35, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 36, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 37, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 38, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                // The two lists at indices 39 and 40 are written from their CacheSegments.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ShipInfo>>(ref targetBytes, startOffset, offset, 39, ref _attackerLost);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::Model.Item.ShipInfo>>(ref targetBytes, startOffset, offset, 40, ref _defenderLost);
                // The last two calls write one-byte Boolean members, so with nothing else changed
                // the body ends 2 bytes after the list data.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 41, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 42, __binaryLastIndex, __originalBytes, __extraFixedBytes, this.__tracker);

                // WriteSize receives startOffset, the final offset and the last index 42 so it can
                // fill the header. Its result is returned as the number of bytes this object
                // occupies.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 42);
            }
            else
            {
                // Nothing changed and the buffer holds every member, so the original bytes are
                // copied unchanged into targetBytes at offset.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
