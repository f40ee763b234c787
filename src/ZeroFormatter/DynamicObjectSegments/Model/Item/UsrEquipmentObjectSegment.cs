/*
 * Converts UsrEquipment objects to and from a byte layout made of a header and 23 members at
 * indices 0 to 22. The members are strings, DateTimes, bools, ints, a double, the model types
 * ThingType, BuildingStatus and CharacterClass, a nested Character and two dictionaries.
 * UsrEquipmentFormatter encodes a plain object member by member, writes null as -1, and on reading
 * returns a UsrEquipmentObjectSegment over the source bytes. In the segment, fixed-length members
 * go through ObjectSegmentHelper by index, strings and dictionaries are decoded lazily through
 * CacheSegment fields, and the Character is deserialized once in the constructor. All of them
 * share one child DirtyTracker, which decides whether Serialize reuses the original bytes or
 * rebuilds the layout.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item
{
    /// <summary>
    /// Holds no state. The whole layout depends on the member index order, which is repeated here
    /// and in the segment class below.
    /// </summary>
    public class UsrEquipmentFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Item.UsrEquipment>
        where TTypeResolver : ITypeResolver, new()
    {
        public UsrEquipmentFormatter()
        {
        }

        /// <summary>
        /// Returns null because the strings, the dictionaries and the Character make each object's
        /// size vary.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.UsrEquipment value)
        {
            // Objects produced by Deserialize are segments and serialize themselves, so unchanged
            // ones can reuse their source bytes.
            var segment = value as IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }

            if (value == null)
            {
                // The -1 size marks null and takes 4 bytes. Deserialize maps it back to null with
                // byteSize 4, so the reader still advances past it.
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            // Header space: 100 = 8 bytes for the size and last-index words plus 4 bytes for each
            // of the 23 indices 0 to 22, that is 8 + 23 × 4. Members are written after it.
            offset += 100;

            // Members are written in index order. Each index here must match the one the segment
            // uses in its constructor, its accessors, its Serialize and __elementSizes, since the
            // helpers locate members by that index.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.cfgThingId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, startOffset, offset, 6, value.thingType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 7, value.stack);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 8, value.level);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BuildingStatus>(ref bytes, startOffset, offset, 9, value.status);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 10, value.statusStartAt);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.dataId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.ver);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 13, value.usrGameAccountId);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, startOffset, offset, 14, value.classType);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 15, value.icon);
            // The nested Character and the two dictionaries are written through
            // SerializeFromFormatter with their own type arguments, in the same way as the scalar
            // members.
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.Character>(ref bytes, startOffset, offset, 16, value.character);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, string>>(ref bytes, startOffset, offset, 17, value.equipIdDict);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 18, value.equipped);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 19, value.star);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, double>(ref bytes, startOffset, offset, 20, value.might);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 21, value.vals);
            offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 22, value.inFleet);
            
            // WriteSize receives the last member index, 22. Its result is the byte count this
            // method returns.
            return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 22);
        }

        public override global::Model.Item.UsrEquipment Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The first int of an encoded object is its total byte size, or -1 for null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // Decoding is left to the segment, which wraps bytes[offset .. offset+byteSize) of the
            // caller's array without copying it.
            return new UsrEquipmentObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class UsrEquipmentObjectSegment<TTypeResolver> : global::Model.Item.UsrEquipment, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        public UsrEquipmentObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // One child tracker is created and passed to every CacheSegment, to the Character
            // deserialization and to each helper call, so they all use the same dirty state.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // This is the last member index stored in the data, read from the 4 bytes after the
            // size word. The helpers receive it alongside each member index.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);

            // Derived from the stored last index, the current last index 22 and __elementSizes.
            // When non-null, Serialize takes the rebuild path whatever the tracker says.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 22, __elementSizes);

            // Only members with size 0 in __elementSizes get a field. These are the six strings at
            // indices 0, 1, 5, 11, 13 and 15, the Character at 16, and the dictionaries at 17 and
            // 21.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._cfgThingId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            this._icon = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            // Unlike the other variable-length members, the Character is deserialized immediately
            // into a plain field rather than wrapped in a lazy CacheSegment.
            this._character = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.Character>(originalBytes, 16, __binaryLastIndex, __tracker);
            this._equipIdDict = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            this._vals = new CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 21, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// The source slice, shared tracker, stored last index and extra fixed bytes are set once
        /// here. Every fixed-length accessor and Serialize use them.
        /// </summary>
        private readonly ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        private readonly int __binaryLastIndex;
        private readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Each CacheSegment holds its member's byte range and the shared tracker, decodes on
        /// demand, and keeps any assigned value for Serialize to write.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;

        public override string id
        {
            get => _id.Value;
            set => _id.Value = value;
        }
        CacheSegment<TTypeResolver, string> _type;

        public override string type
        {
            get => _type.Value;
            set => _type.Value = value;
        }

        /// <summary>
        /// Fixed-length members have no backing field. Each get and set goes to ObjectSegmentHelper
        /// with the member index, here 2, whose size in __elementSizes is 12.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The bool at index 3 occupies 1 byte according to __elementSizes.
        /// </summary>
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
        CacheSegment<TTypeResolver, string> _cfgThingId;

        public override string cfgThingId
        {
            get => _cfgThingId.Value;
            set => _cfgThingId.Value = value;
        }

        /// <summary>
        /// ThingType here, BuildingStatus at index 9 and CharacterClass at index 14 use the same
        /// index-based accessors, each sized at 4 bytes in __elementSizes.
        /// </summary>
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

        public override int stack
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::Model.BuildingStatus status
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.BuildingStatus>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.BuildingStatus>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override global::System.DateTime statusStartAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        CacheSegment<TTypeResolver, string> _dataId;

        public override string dataId
        {
            get => _dataId.Value;
            set => _dataId.Value = value;
        }

        /// <summary>
        /// Moving any index, such as 12 here, means updating the formatter, this accessor, both
        /// Serialize methods and __elementSizes together.
        /// </summary>
        public override int ver
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        CacheSegment<TTypeResolver, string> _usrGameAccountId;

        public override string usrGameAccountId
        {
            get => _usrGameAccountId.Value;
            set => _usrGameAccountId.Value = value;
        }

        public override global::Model.CharacterClass classType
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        CacheSegment<TTypeResolver, string> _icon;

        public override string icon
        {
            get => _icon.Value;
            set => _icon.Value = value;
        }
        /// <summary>
        /// Holds either the Character deserialized in the constructor or a replacement assigned
        /// through the setter.
        /// </summary>
        global::Model.Character.Character _character;

        public override global::Model.Character.Character character
        {
            get
            {
                return _character;
            }
            set
            {
                // A plain field cannot report changes, so the setter marks the tracker dirty
                // itself. That sends Serialize down the rebuild path, where SerializeSegment
                // writes this field.
                this.__tracker.Dirty();
                _character = value;
            }
        }
        /// <summary>
        /// Same CacheSegment pattern as the strings, typed for the EquipmentSlot-to-string
        /// dictionary at index 17.
        /// </summary>
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, string>> _equipIdDict;

        public override global::System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, string> equipIdDict
        {
            get => _equipIdDict.Value;
            set => _equipIdDict.Value = value;
        }

        public override bool equipped
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override int star
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The double at index 20 is the only 8-byte entry in __elementSizes.
        /// </summary>
        public override double might
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, double>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, double>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        CacheSegment<TTypeResolver, global::System.Collections.Generic.Dictionary<global::Model.VarType, double>> _vals;

        public override global::System.Collections.Generic.Dictionary<global::Model.VarType, double> vals
        {
            get => _vals.Value;
            set => _vals.Value = value;
        }

        /// <summary>
        /// inFleet at index 22 is the last member, matching the last index passed to
        /// CreateExtraFixedBytes and WriteSize.
        /// </summary>
        public override bool inFleet
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        
        public bool CanDirectCopy()
        {
            // Reports only the tracker's state. Serialize also rebuilds whenever __extraFixedBytes
            // is non-null.
            return !__tracker.IsDirty;
        }

        public ArraySegment<byte> GetBufferReference()
        {
            // Returns the slice given at construction, which still points into the caller's array.
            return __originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuild when extra fixed bytes exist or the tracker is dirty. The layout matches the
            // formatter's: a 100-byte header, then indices 0 to 22 in order.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 100;

                // Cached members are passed by ref, so the helper works on the field itself rather
                // than on a copy of it.
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-length members are written from the stored or extra fixed bytes, located
                // by their index and __binaryLastIndex.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 5, ref _cfgThingId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.BuildingStatus>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 11, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 13, ref _usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.CharacterClass>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 15, ref _icon);
                // The Character is written from the field, so a value assigned through the setter
                // is the one serialized.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.Character>(ref targetBytes, startOffset, offset, 16, _character);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 17, ref _equipIdDict);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, double>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment(ref targetBytes, startOffset, offset, 21, ref _vals);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                
                // Uses the same last index, 22, as the formatter, so both encoding paths produce
                // the same header shape.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 22);
            }
            else
            {
                // A clean object without extra fixed bytes takes its output from __originalBytes
                // alone and skips every member accessor.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Byte size per member index 0 to 22. A 0 marks the variable-length members (strings,
        /// Character, dictionaries); otherwise 12 is a DateTime, 1 a bool, 4 an int or a 4-byte
        /// model type, and 8 the double.
        /// </summary>
        static readonly int[] __elementSizes = new[] { 0, 0, 12, 1, 12, 0, 4, 4, 4, 4, 12, 0, 4, 0, 4, 0, 0, 0, 1, 4, 8, 0, 1 };
    }
}
