/*
 * Maps the UsrShip model to a binary object layout and back. The layout has 31 members indexed 0
 * to 30, placed after a header that holds the total size, the last index and one four-byte slot
 * per index. The formatter writes a plain UsrShip member by member. On reading, it returns a
 * UsrShipObjectSegment that wraps the byte range instead of decoding every member at once. That
 * segment reads fixed-size members straight from the bytes by index, keeps strings and
 * dictionaries in CacheSegment fields and decodes the character member in its constructor.
 * Re-serializing copies the original bytes unchanged while the child DirtyTracker is clean and no
 * extra fixed buffer exists; otherwise it rebuilds the object in the same index order.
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
    /// Formatter for UsrShip under TTypeResolver. Its Serialize and Deserialize share one header
    /// layout with UsrShipObjectSegment below, so the member indexes passed here must match the
    /// indexes used by the segment's properties, by its Serialize and by __elementSizes.
    /// </summary>
    public class UsrShipFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Item.UsrShip> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Holds no state; every call works only on the arguments it is given.
        /// </summary>
        public UsrShipFormatter()
        {
        }

        /// <summary>
        /// Returning null declares that this type has no fixed encoded length, because its strings,
        /// dictionaries and nested character vary in size from value to value.
        /// </summary>
        public override int? GetLength()
        {
            return null;
        }
        
        /// <summary>
        /// Writes value at offset in bytes and returns the number of bytes written. The array is
        /// passed by ref so the helpers can replace it. A value that is already a segment writes
        /// itself, null takes four bytes, and any other value gets the full header plus all 31
        /// members.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Item.UsrShip value)
        {
            // A UsrShip that came from Deserialize is an IZeroFormatterSegment, so it serializes
            // itself and can copy its untouched original bytes instead of being rebuilt member by
            // member here.
            var seg = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (seg != null)
            {
                return seg.Serialize(ref bytes, offset);
            }
            // A null reference also reaches this check, because the as cast above yields null for
            // it. The marker -1 goes where the size field would be, and Deserialize reads it back
            // as null with a consumed size of 4.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            // Remembers where the object begins, so each member helper can place its data relative
            // to the object's start and WriteSize can work out the total at the end.
            var __structStartOffset = offset;
            // Skips the header: four bytes of size, four of last index, and four per slot for
            // indexes 0 to 30. With offset 10 this gives 10 + 8 + 4 * 31 = 142, where the id
            // member begins.
            offset += (8 + 4 * (30 + 1));
            // Each call receives the object's start, the current write position and the member
            // index, writes that member, and returns its byte count, which advances offset. The
            // indexes 0 to 30 must stay in this order and agree with the segment's properties and
            // with __elementSizes.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __structStartOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __structStartOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __structStartOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, __structStartOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __structStartOffset, offset, 4, value.createdAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __structStartOffset, offset, 5, value.cfgThingId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ThingType>(ref bytes, __structStartOffset, offset, 6, value.thingType);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 7, value.stack);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 8, value.level);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.BuildingStatus>(ref bytes, __structStartOffset, offset, 9, value.status);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, __structStartOffset, offset, 10, value.statusStartAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __structStartOffset, offset, 11, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 12, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __structStartOffset, offset, 13, value.usrGameAccountId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.CharacterClass>(ref bytes, __structStartOffset, offset, 14, value.classType);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, __structStartOffset, offset, 15, value.icon);
            // The nested character object goes through the same call, and its encoded size counts
            // toward offset like that of any other member.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Character.Character>(ref bytes, __structStartOffset, offset, 16, value.character);
            // For dictionary members, the generic arguments TTypeResolver and the dictionary type
            // select the encoding, so the key and value types must be serializable under that
            // resolver.
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, System.String>>(ref bytes, __structStartOffset, offset, 17, value.equipIdDict);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, __structStartOffset, offset, 18, value.equipped);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 19, value.star);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, __structStartOffset, offset, 20, value.might);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(ref bytes, __structStartOffset, offset, 21, value.vals);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, __structStartOffset, offset, 22, value.inFleet);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Formation>(ref bytes, __structStartOffset, offset, 23, value.formation);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 24, value.count);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 25, value.damaged);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 26, value.repairing);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Double>(ref bytes, __structStartOffset, offset, 27, value.size);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int64>(ref bytes, __structStartOffset, offset, 28, value.cargo);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<System.String, global::Model.Item.UsrModifier>>(ref bytes, __structStartOffset, offset, 29, value.modifierDict);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, __structStartOffset, offset, 30, value.mass);
            // The final argument 30 is the highest member index. The result is this method's byte
            // count, and the first four bytes of the header hold the size that Deserialize later
            // reads back.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, __structStartOffset, offset, 30);
        }
        
        /// <summary>
        /// Reads the object starting at offset and reports its encoded length through byteSize. The
        /// returned UsrShip is a segment that wraps the caller's array without copying it.
        /// </summary>
        public override global::Model.Item.UsrShip Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // The first Int32 of the object is either its total size, header included, or -1 for
            // null.
            byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
            // Null was written as a lone -1, so the consumed length is those four bytes and not
            // -1.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment covers exactly byteSize bytes from offset, header first. It receives
            // tracker, from which it creates its own child tracker.
            var seg = new UsrShipObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
            return seg;
        }
    }

    /// <summary>
    /// Subclass of UsrShip that Deserialize returns. It overrides every member property, so reads
    /// and writes go through the wrapped bytes, the CacheSegment fields or the decoded character.
    /// It implements IZeroFormatterSegment so the formatter's Serialize can hand writing back to
    /// it.
    /// </summary>
    public class UsrShipObjectSegment<TTypeResolver> : global::Model.Item.UsrShip, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The whole encoded object, header first, exactly as the formatter passed it in. Every
        /// index lookup is relative to its Offset.
        /// </summary>
        private readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child of the tracker given to the constructor. The setters hand it to their helpers, and
        /// the character setter marks it directly. IsDirty decides whether Serialize copies
        /// __originalBytes or rebuilds.
        /// </summary>
        private readonly ZeroFormatter.DirtyTracker __tracker;
        /// <summary>
        /// Highest member index recorded in the data being read, taken from the header. It is
        /// passed to every member lookup together with that member's own index.
        /// </summary>
        private readonly int __binaryLastIndex;

        /// <summary>
        /// Buffer that CreateExtraFixedBytes builds from the stored last index, the current last
        /// index 30 and __elementSizes. Whenever it is non-null, Serialize rebuilds the object
        /// instead of copying it.
        /// </summary>
        private readonly Byte[] __extraFixedBytes = null;
        /// <summary>
        /// String and dictionary members are wrapped in CacheSegment. Each wrapper is built over
        /// its member's byte range in the constructor and given the tracker, and property reads and
        /// writes go through its Value.
        /// </summary>
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _id;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _type;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _cfgThingId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _dataId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _usrGameAccountId;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String> _icon;
        /// <summary>
        /// The character member is held as a plain object rather than a CacheSegment. It is decoded
        /// once in the constructor, so its setter must mark the tracker itself.
        /// </summary>
        private global::Model.Character.Character _character;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, System.String>> _equipIdDict;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>> _vals;
        private ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, global::Model.Item.UsrModifier>> _modifierDict;
        
        /// <summary>
        /// Sets up every member from the header at originalBytes. The last index must be read
        /// before the extra buffer and the per-member wrappers are built, because each of them
        /// takes __binaryLastIndex.
        /// </summary>
        public UsrShipObjectSegment(ZeroFormatter.DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Every helper below gets this child tracker, not the caller's tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The Int32 four bytes into the object is the stored last index. The first four bytes
            // hold the total size that Deserialize has already read.
            __binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Runs only after __binaryLastIndex is set. __elementSizes is static, so it is
            // initialized before any instance exists, even though it is declared at the end of the
            // class.
            __extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 30, __elementSizes);
            // These indexes must match the ones the formatter writes: 0 id, 1 type, 5 cfgThingId,
            // 11 dataId, 13 usrGameAccountId, 15 icon, 17 equipIdDict, 21 vals and 29
            // modifierDict.
            _id = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _cfgThingId = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            _dataId = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            _usrGameAccountId = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            _icon = new CacheSegment<TTypeResolver, System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 15, __binaryLastIndex, __tracker));
            // Unlike the other variable-size members, the character at index 16 is decoded right
            // away instead of being wrapped for later reading.
            _character = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.Character>(originalBytes, 16, __binaryLastIndex, __tracker);
            _equipIdDict = new CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, System.String>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            _vals = new CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 21, __binaryLastIndex, __tracker));
            _modifierDict = new CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, global::Model.Item.UsrModifier>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 29, __binaryLastIndex, __tracker));
        }

        /// <summary>
        /// Variable-size properties delegate both get and set to their CacheSegment's Value.
        /// </summary>
        public override System.String id
        {
            get { return _id.Value; }
            set { _id.Value = value; }
        }
        public override System.String type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }
        /// <summary>
        /// Fixed-size properties keep no field. Each get or set goes to ObjectSegmentHelper with
        /// the member index, the original bytes, the stored last index, the extra buffer and the
        /// tracker. The index, here 2, must match the formatter, the segment's Serialize and
        /// __elementSizes.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Boolean deleted
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.DateTime createdAt
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.String cfgThingId
        {
            get { return _cfgThingId.Value; }
            set { _cfgThingId.Value = value; }
        }
        public override global::Model.ThingType thingType
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int32 stack
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int32 level
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override global::Model.BuildingStatus status
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.BuildingStatus>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.BuildingStatus>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.DateTime statusStartAt
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.String dataId
        {
            get { return _dataId.Value; }
            set { _dataId.Value = value; }
        }
        public override System.Int32 ver
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.String usrGameAccountId
        {
            get { return _usrGameAccountId.Value; }
            set { _usrGameAccountId.Value = value; }
        }
        public override global::Model.CharacterClass classType
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.String icon
        {
            get { return _icon.Value; }
            set { _icon.Value = value; }
        }
        /// <summary>
        /// Returns the instance decoded in the constructor. The setter marks the tracker and then
        /// stores the new reference.
        /// </summary>
        public override global::Model.Character.Character character
        {
            get { return _character; }
            set
            {
                // No CacheSegment records a change to the character. Without this call, a clean
                // tracker would let Serialize copy the old bytes, and the newly assigned character
                // would be lost.
                __tracker.Dirty();
                _character = value;
            }
        }
        public override System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, System.String> equipIdDict
        {
            get { return _equipIdDict.Value; }
            set { _equipIdDict.Value = value; }
        }
        public override System.Boolean equipped
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int32 star
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Double might
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Collections.Generic.Dictionary<global::Model.VarType, System.Double> vals
        {
            get { return _vals.Value; }
            set { _vals.Value = value; }
        }
        public override System.Boolean inFleet
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override global::Model.Formation formation
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.Formation>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.Formation>(__originalBytes, 23, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int32 count
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int32 damaged
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 25, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 25, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int32 repairing
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 26, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 26, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Double size
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 27, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Double>(__originalBytes, 27, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Int64 cargo
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 28, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int64>(__originalBytes, 28, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }
        public override System.Collections.Generic.Dictionary<System.String, global::Model.Item.UsrModifier> modifierDict
        {
            get { return _modifierDict.Value; }
            set { _modifierDict.Value = value; }
        }
        public override System.Int32 mass
        {
            get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, __tracker); }
            set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 30, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
        }

        /// <summary>
        /// True while nothing in this object has been marked dirty. Serialize also checks
        /// __extraFixedBytes, so a direct copy there needs both conditions.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the wrapped byte range itself, header included, not a copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this object at offset in targetBytes and returns the number of bytes written. The
        /// cached members are passed by ref, so the helpers may replace those fields.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Either condition forces a rebuild. Pending changes must be written out, and a
            // non-null extra buffer also rules out a plain copy of the original bytes.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var __structStartOffset = offset;
                // Same 132-byte header as in the formatter's Serialize: 8 + 4 * (30 + 1).
                offset += (8 + 4 * (30 + 1));
                // Cached string and dictionary members are written from their CacheSegment fields,
                // passed by ref.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __structStartOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __structStartOffset, offset, 1, ref _type);
                // Fixed-size members are written by index from the same original bytes, extra
                // buffer and tracker that their getters and setters use.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, __structStartOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, __structStartOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, __structStartOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __structStartOffset, offset, 5, ref _cfgThingId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, __structStartOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.BuildingStatus>(ref targetBytes, __structStartOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, __structStartOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __structStartOffset, offset, 11, ref _dataId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __structStartOffset, offset, 13, ref _usrGameAccountId);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.CharacterClass>(ref targetBytes, __structStartOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, __structStartOffset, offset, 15, ref _icon);
                // The character is serialized from the object held in _character, so a replacement
                // assigned through the property is the one written.
                offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.Character>(ref targetBytes, __structStartOffset, offset, 16, _character);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.EquipmentSlot, System.String>>(ref targetBytes, __structStartOffset, offset, 17, ref _equipIdDict);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, __structStartOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, __structStartOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(ref targetBytes, __structStartOffset, offset, 21, ref _vals);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, __structStartOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.Formation>(ref targetBytes, __structStartOffset, offset, 23, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 25, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 26, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Double>(ref targetBytes, __structStartOffset, offset, 27, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int64>(ref targetBytes, __structStartOffset, offset, 28, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<System.String, global::Model.Item.UsrModifier>>(ref targetBytes, __structStartOffset, offset, 29, ref _modifierDict);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, __structStartOffset, offset, 30, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Ends the rebuild the same way the formatter does, with 30 as the last index, so
                // both write paths produce the same layout.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, __structStartOffset, offset, 30);
            }
            else
            {
                // With no changes and no extra buffer, the original bytes, header included, are
                // copied to offset unchanged, and the helper's result becomes the byte count.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Fixed byte size for each member, in index order, with 31 entries for indexes 0 to 30.
        /// The entries of 0 fall exactly on the string, dictionary and character members, which are
        /// wrapped in CacheSegment or decoded whole. The nonzero entries fall on the members read
        /// through GetFixedProperty. A new member needs an entry here at its index, with a size
        /// that matches its type.
        /// </summary>
        private static readonly int[] __elementSizes = new int[]{
            0,
            0,
            4 + 8,
            1,
            4 + 8,
            0,
            0 + 4,
            0 + 4,
            0 + 4,
            0 + 4,
            4 + 8,
            0,
            0 + 4,
            0,
            4,
            0,
            0,
            0,
            1,
            4 + 0,
            0 + 8,
            0,
            1,
            0 + 4,
            0 + 4,
            0 + 4,
            0 + 4,
            0 + 8,
            0 + 8,
            0,
            0 + 4,
        };
    }
}
