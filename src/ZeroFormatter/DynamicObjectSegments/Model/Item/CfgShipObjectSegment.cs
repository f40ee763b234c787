/*
 * Wraps a serialized CfgShip record so that its 27 members, indices 0 to 26, are served from the
 * original bytes instead of being decoded up front. The constructor reads the stored last index.
 * It builds CacheSegment wrappers over the slices of the variable-length members and decodes the
 * nested character at once. Each fixed-size member is read and written in place by its property
 * accessor through ObjectSegmentHelper. Every wrapper and accessor shares one child DirtyTracker,
 * which Serialize consults. While that tracker is clean and no extra fixed bytes exist, the
 * original slice is copied whole; otherwise the record is rebuilt member by member in index order.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Item {
  /// <summary>
  /// TTypeResolver chooses the formatters used for every member. Each CfgShip property is
  /// overridden, so callers keep working with the model type while reads and writes go to the
  /// buffer-backed storage below.
  /// </summary>
  public class CfgShipObjectSegment<TTypeResolver> : global::Model.Item.CfgShip, ZeroFormatter.Segments.IZeroFormatterSegment
      where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new() {
    /// <summary>
    /// The slice this object was built from. Fixed-size accessors address it directly, and
    /// DirectCopyAll copies it unchanged on the clean path.
    /// </summary>
    readonly global::System.ArraySegment<byte> __originalBytes;
    /// <summary>
    /// Child of the tracker passed to the constructor. It is handed to every CacheSegment and every
    /// fixed-property call, so a change through any of them is seen by CanDirectCopy and Serialize.
    /// </summary>
    readonly DirtyTracker __tracker;
    /// <summary>
    /// Highest member index present in the stored bytes, read from the header's second int. It is
    /// passed to every helper call alongside the member index, so the helper can compare that index
    /// against what the bytes contain.
    /// </summary>
    readonly int __binaryLastIndex;
    /// <summary>
    /// Built from __binaryLastIndex, this type's last index 26 and __elementSizes. Whenever it is
    /// non-null, Serialize rebuilds the record instead of direct-copying, even when nothing is
    /// dirty.
    /// </summary>
    readonly byte[] __extraFixedBytes;

    /// <summary>
    /// Byte width of each fixed-size member by index, with 0 for variable-length ones. Index 2
    /// (DateTime) takes 12, index 3 (Boolean) takes 1, indices 22 and 25 (Double, Int64) take 8,
    /// and the Int32 and enum members take 4. The array has 27 entries, one per index 0 to 26, and
    /// must change in step with any member that is added or retyped.
    /// </summary>
    static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 0, 0, 0, 0, 0, 0, 4, 4, 4, 0, 4, 0, 4, 0, 4, 8, 0, 0, 8, 4 };

    /// <summary>
    /// Wrappers over the variable-length members' slices. The indices with no field here (2, 3, 5,
    /// 6, 13 to 15, 17, 19, 21, 22, 25, 26) are fixed-size, and index 16 is held already decoded in
    /// _character.
    /// </summary>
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
    /// Unlike the wrapped members, this one is decoded once in the constructor and kept as an
    /// object, so its setter has to mark the tracker itself.
    /// </summary>
    global::Model.Character.Character _character;
    global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _shardId;
    global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]> _model3D;
    global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]> _atkEffects;
    global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]> _atkHits;

    public CfgShipObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes) {
      // ArraySegment.Array is a property and cannot be passed by ref, so ReadInt32 gets this local
      // instead.
      var bytes = originalBytes.Array;
      this.__originalBytes = originalBytes;
      // Must be set before any wrapper is built, because every wrapper and accessor below receives
      // this child tracker.
      this.__tracker = dirtyTracker = dirtyTracker.CreateChild();

      // The header layout is [total size][last index][one int offset per index], so the last index
      // is the int at Offset + 4. With all 27 indices present the header spans 4 + 4 + 27 * 4 =
      // 116 bytes.
      this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
      // Depends on __binaryLastIndex, so it must come after the read above. The value 26 is this
      // type's last index and must equal the length of __elementSizes minus one.
      this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 26, __elementSizes);
      // Each wrapper receives only the slice for its own index. Indices 0, 1, 4 and 7 to 12 are
      // the string and array members.
      this._id = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
      this._type = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));

      this._dataId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));

      this._icon = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
      this._iconText = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
      this._name = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
      this._desc = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
      this._levelMax = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Int32[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
      this._thingLevelIds = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));

      // Index 16 is decoded here with the resolver's formatter for Character rather than wrapped.
      // The object it returns is kept as is and written back later by SerializeSegment.
      this._character = ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Character.Character>(originalBytes, 16, __binaryLastIndex, __tracker);
      this._shardId = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));

      this._model3D = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));

      this._atkEffects = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 23, __binaryLastIndex, __tracker));
      this._atkHits = new global::ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String[]>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 24, __binaryLastIndex, __tracker));

    }

    /// <summary>
    /// Variable-length properties delegate to their CacheSegment. Setting one replaces the
    /// wrapper's value, which Serialize later writes through SerializeCacheSegment.
    /// </summary>
    public override global::System.String id {
      get { return _id.Value; }
      set { this._id.Value = value; }
    }

    public override global::System.String type {
      get { return _type.Value; }
      set { this._type.Value = value; }
    }

    /// <summary>
    /// Fixed-size properties have no backing field. Each get and set goes through
    /// ObjectSegmentHelper with the member index, here 2 with a width of 12 in __elementSizes, so
    /// every read goes back to the buffer or to __extraFixedBytes.
    /// </summary>
    public override global::System.DateTime updatedAt {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    /// <summary>
    /// Index 3, the only one-byte member.
    /// </summary>
    public override global::System.Boolean deleted {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.String dataId {
      get { return _dataId.Value; }
      set { this._dataId.Value = value; }
    }

    public override global::System.Int32 ver {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    /// <summary>
    /// Index 6; the enum is stored at 4 bytes, as __elementSizes gives for that index.
    /// </summary>
    public override global::Model.ThingType thingType {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ThingType>(__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.String icon {
      get { return _icon.Value; }
      set { this._icon.Value = value; }
    }
    public override global::System.String iconText {
      get { return _iconText.Value; }
      set { this._iconText.Value = value; }
    }
    public override global::System.String name {
      get { return _name.Value; }
      set { this._name.Value = value; }
    }
    public override global::System.String desc {
      get { return _desc.Value; }
      set { this._desc.Value = value; }
    }
    public override global::System.Int32[] levelMax {
      get { return _levelMax.Value; }
      set { this._levelMax.Value = value; }
    }
    public override global::System.String[] thingLevelIds {
      get { return _thingLevelIds.Value; }
      set { this._thingLevelIds.Value = value; }
    }
    /// <summary>
    /// Indices 13, 14 and 15 are consecutive 4-byte fixed members, sitting between the array at 12
    /// and the character at 16.
    /// </summary>
    public override global::System.Int32 grade {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.Int32 star {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::Model.CharacterClass classType {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.CharacterClass>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    /// <summary>
    /// A plain field, so the setter calls Dirty itself. Without that call, CanDirectCopy would stay
    /// true and Serialize would copy the old bytes, dropping the new character.
    /// </summary>
    public override global::Model.Character.Character character {
      get { return this._character; }
      set {
        this.__tracker.Dirty();
        this._character = value;
      }
    }
    /// <summary>
    /// Index 17, 4 bytes; like every fixed member it is read and written in place rather than
    /// cached.
    /// </summary>
    public override global::System.Int32 equipCount {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.String shardId {
      get { return _shardId.Value; }
      set { this._shardId.Value = value; }
    }
    public override global::System.Int32 shardCount {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.String[] model3D {
      get { return _model3D.Value; }
      set { this._model3D.Value = value; }
    }
    public override global::System.Int32 troopCount {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    /// <summary>
    /// Index 22; a Double takes 8 bytes in __elementSizes.
    /// </summary>
    public override global::System.Double size {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Double>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Double>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.String[] atkEffects {
      get { return _atkEffects.Value; }
      set { this._atkEffects.Value = value; }
    }
    public override global::System.String[] atkHits {
      get { return _atkHits.Value; }
      set { this._atkHits.Value = value; }
    }
    /// <summary>
    /// Index 25, 8 bytes, followed only by mass at the last index 26.
    /// </summary>
    public override global::System.Int64 cargo {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 25, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int64>(__originalBytes, 25, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }
    public override global::System.Int32 mass {
      get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 26, __binaryLastIndex, __extraFixedBytes, __tracker); }
      set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(__originalBytes, 26, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
    }


    /// <summary>
    /// True only while nothing has marked the tracker dirty. Serialize additionally requires
    /// __extraFixedBytes to be null before it copies the buffer directly.
    /// </summary>
    public bool CanDirectCopy() {
      return !__tracker.IsDirty;
    }

    /// <summary>
    /// Returns the slice exactly as given to the constructor, even after properties have been
    /// changed.
    /// </summary>
    public ArraySegment<byte> GetBufferReference() {
      return __originalBytes;
    }

    /// <summary>
    /// Writes the record into targetBytes at offset and returns the number of bytes written.
    /// </summary>
    public int Serialize(ref byte[] targetBytes, int offset) {
      // Rebuild path, taken when any change has marked the tracker or when the stored bytes needed
      // extra fixed bytes.
      if (__extraFixedBytes != null || __tracker.IsDirty) {
        var startOffset = offset;
        // Reserves the header: 4 size bytes, 4 for the last index and 27 four-byte offsets, 8 +
        // 108 = 116. Each member call receives startOffset so it can address its slot in that
        // header.
        offset += 116;
        // Members must be written in index order 0 to 26, because each call appends at the current
        // offset and returns how many bytes it wrote.
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
        // Fixed members take their bytes from __originalBytes or __extraFixedBytes, using the same
        // index and width as the property accessors.
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ThingType>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 7, ref this._icon);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 8, ref this._iconText);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 9, ref this._name);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 10, ref this._desc);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Int32[]>(ref targetBytes, startOffset, offset, 11, ref this._levelMax);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 12, ref this._thingLevelIds);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.CharacterClass>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        // Index 16 is written from the held object, including any value assigned through the
        // character property.
        offset += ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Character.Character>(ref targetBytes, startOffset, offset, 16, this._character);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 18, ref this._shardId);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 20, ref this._model3D);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Double>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 23, ref this._atkEffects);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String[]>(ref targetBytes, startOffset, offset, 24, ref this._atkHits);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int64>(ref targetBytes, startOffset, offset, 25, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 26, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
        // Fills in the total size and last index 26 at startOffset. For example, if the members
        // took 200 bytes, the returned size is 116 + 200 = 316.
        return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 26);
      }
      // Clean path: the original slice is copied unchanged, with no member re-encoded.
      return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
    }
  }
}
