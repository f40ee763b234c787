/*
 * Gives a CfgReputation a lazy view over its serialized bytes. The constructor reads the stored
 * last field index from the header. It then binds the string and list fields (indices 0, 1, 4, 10)
 * to cache segments, while the DateTime, bool and int fields are read and written on each access
 * through ObjectSegmentHelper by index. All of them share one child dirty tracker. Serialize
 * either copies the original bytes as they are, when nothing was set and no extra fixed bytes
 * exist, or rebuilds the object field by field in index order 0 to 13 behind a 64-byte header.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Game {
  using global::Model.Game;
  using System;
  using System.Collections.Generic;
  using ZeroFormatter.Internal;
  using ZeroFormatter.Segments;
  public class CfgReputationObjectSegment<TTypeResolver> : CfgReputation, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new() {
    /// <summary>
    /// The byte range this object was read from, starting at its 4-byte size prefix; kept so
    /// unchanged data can be copied back out and fixed fields can be read from it.
    /// </summary>
    readonly ArraySegment<byte> __originalBytes;
    readonly DirtyTracker __tracker;
    /// <summary>
    /// Highest field index present in the stored bytes; every helper call receives it so indices
    /// beyond it are not looked up in the source data.
    /// </summary>
    readonly int __binaryLastIndex;
    /// <summary>
    /// Room for fixed-size fields the stored bytes lack; when it is non-null, Serialize rebuilds
    /// instead of copying.
    /// </summary>
    readonly byte[] __extraFixedBytes;
    CacheSegment<TTypeResolver, string> _id;
    CacheSegment<TTypeResolver, string> _type;
    CacheSegment<TTypeResolver, string> _dataId;
    CacheSegment<TTypeResolver, List<int>> _levels;
    public CfgReputationObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes) {
      var bytes = originalBytes.Array;
      __originalBytes = originalBytes;
      // The child tracker is shared by all four cache segments and every fixed-field accessor, so
      // a write through any of them makes IsDirty true for this object.
      __tracker = dirtyTracker = dirtyTracker.CreateChild();
      // The first int32 of the range is the total size, so the last index is the next int32 at
      // Offset + 4.
      this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
      // Built from the stored last index, this type's last index 13 and the size table, so data
      // written with fewer fields still has space for the later fixed fields.
      this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 13, __elementSizes);
      // Only the variable-length fields, those with size 0 in the table, get cache segments, each
      // taking its slice of the original bytes by field index.
      this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, this.__binaryLastIndex, __tracker));
      this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, this.__binaryLastIndex, __tracker));
      this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, this.__binaryLastIndex, __tracker));
      this._levels = new CacheSegment<TTypeResolver, List<int>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, this.__binaryLastIndex, __tracker));
    }
    public override string id { get { return _id.Value; } set { _id.Value = value; } }
    public override string type { get { return _type.Value; } set { _type.Value = value; } }
    /// <summary>
    /// Fixed-size fields have no cache: each get and set goes through the helper with the field
    /// index (2 here, 12 bytes per the size table) against the original or extra fixed bytes.
    /// </summary>
    public override DateTime updatedAt { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override bool deleted { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override string dataId { get { return _dataId.Value; } set { _dataId.Value = value; } }
    public override int ver { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override int ptPerTradingMin { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 6, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 6, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override int ptPerPve { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 7, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 7, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override int ptPerCapital { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 8, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 8, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override int ptPvpMult { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 9, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 9, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override List<int> levels { get { return _levels.Value; } set { _levels.Value = value; } }
    public override int ptMax { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override int pvpLvlAllowance { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    public override int initialPt { get { return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 13, this.__binaryLastIndex, this.__extraFixedBytes, __tracker); } set { ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 13, this.__binaryLastIndex, this.__extraFixedBytes, value, __tracker); } }
    /// <summary>
    /// Byte size per field index, 0 for variable-length fields: DateTime 12, bool 1, int 4.
    /// Positions must match the indices used by the accessors and Serialize.
    /// </summary>
    static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 4, 4, 4, 0, 4, 4, 4 };
    public bool CanDirectCopy() {
      return 	!__tracker.IsDirty;
    }
    public ArraySegment<byte> GetBufferReference() {
      return __originalBytes;
    }
    public int Serialize(ref byte[] targetBytes, int offset) {
      // Either a schema gap or any change means the original bytes no longer match the object, so
      // it is rewritten; otherwise the stored bytes are reused.
      if (__extraFixedBytes != null || __tracker.IsDirty) {
        var startOffset = offset;
        // Reserve the header: 4-byte size, 4-byte last index and one 4-byte offset for each index
        // 0..13, so 8 + 14 × 4 = 64.
        offset += 64;
        // Each call writes one field after the header, records its position under its index and
        // returns the bytes written; the calls must stay in index order.
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref _dataId);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 6, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 7, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 8, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 9, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<int>>(ref targetBytes, startOffset, offset, 10, ref _levels);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 13, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, __tracker);
        // Fills in the total size and last index 13 at startOffset and returns the number of bytes
        // written.
        return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 13);
      } else {
        // Unchanged object: copies the original range verbatim and returns its length.
        return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
      }
    }
  }
}
