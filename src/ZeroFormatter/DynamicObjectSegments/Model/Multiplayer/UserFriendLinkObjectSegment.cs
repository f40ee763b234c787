/*
 * Maps three model types onto a binary object layout: a header holding the total size, the last
 * member index and one 4-byte offset per index, followed by the member data. The formatters write
 * a plain model object by reserving that header, serializing each member in index order and
 * letting WriteSize finish the header. On read, they wrap the received bytes in an object segment
 * instead of copying values out. The segment classes override the model's properties: strings go
 * through cache segments, fixed-size values are read and written in the buffer through
 * ObjectSegmentHelper, and every change is recorded on a child dirty tracker. When a segment is
 * serialized again, unchanged data is copied as a block; otherwise it is rebuilt member by member.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer {
	using System;
	using ZeroFormatter;
	using ZeroFormatter.Formatters;
	using ZeroFormatter.Internal;
	using ZeroFormatter.Segments;
	using global::Model;
	using global::Model.Multiplayer;

	/// <summary>
	/// A UserFriendLink backed by a serialized byte range, so callers use it like the model while
	/// reads and writes go to the buffer. It is built by passing the tracker and the object's
	/// bytes, including the header, to the constructor.
	/// </summary>
	public class UserFriendLinkObjectSegment<TTypeResolver>:global::Model.Multiplayer.UserFriendLink
		, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new() {
		/// <summary>
		/// Byte size per member index 0..7, matched to the properties below: 12 at indexes 2 and 4
		/// (DateTime), 1 at index 3 (bool), 4 at index 7 (FriendStatus), and 0 for the string
		/// indexes 0, 1, 5 and 6, whose length varies.
		/// </summary>
		private static int[] __elementSizes = new int[]{0,0,12,1,12,0,0,4,};
		/// <summary>
		/// The whole object's bytes, starting at its total-size field; fixed-size getters and
		/// setters index into this range, and DirectCopyAll copies it unchanged.
		/// </summary>
		private readonly ArraySegment<byte> __originalBytes;
		private readonly DirtyTracker __tracker;
		/// <summary>
		/// Highest member index actually present in the stored bytes, which can be lower than the 7
		/// this class knows about.
		/// </summary>
		private readonly int __binaryLastIndex;
		/// <summary>
		/// Built from the stored last index, the class's last index 7 and the size table; whenever
		/// it is non-null, Serialize rebuilds the object instead of copying the original bytes.
		/// </summary>
		private readonly byte[] __extraFixedBytes;
		private CacheSegment<TTypeResolver, string> _id;
		private CacheSegment<TTypeResolver, string> _type;
		private CacheSegment<TTypeResolver, string> _initiatorId;
		private CacheSegment<TTypeResolver, string> _targetId;
		public UserFriendLinkObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes) {
			var bytes = originalBytes.Array;
			this.__originalBytes = originalBytes;
			// A child of the caller's tracker, so any property set on this object marks it dirty
			// and Serialize can tell that the original bytes no longer match.
			this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
			// The last index sits 4 bytes in, right after the 4-byte total size.
			this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4/*ObjectSegment.TotalSize*/ );
			this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 7, __elementSizes);
					// Only the string members get cache segments, each wrapping the bytes found at
					// its index; the fixed members 2, 3, 4 and 7 are read from the buffer on every
					// access.
					this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
				this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
						this._initiatorId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
				this._targetId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
					}
		public override string id {
			get{return _id.Value; }
			set{ _id.Value =value; }
		}
		public override string type {
			get{return _type.Value; }
			set{ _type.Value =value; }
		}
		public override System.DateTime updatedAt {
			// Reads index 2 through the helper, which is given both the original bytes and
			// __extraFixedBytes along with the stored last index.
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime >(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
			// Setting a fixed member passes the tracker to the helper, which is how changes to
			// these values can reach the dirty check in Serialize.
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime >(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override bool deleted {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool >(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool >(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override System.DateTime createdAt {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime >(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime >(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override string initiatorId {
			get{return _initiatorId.Value; }
			set{ _initiatorId.Value =value; }
		}
		public override string targetId {
			get{return _targetId.Value; }
			set{ _targetId.Value =value; }
		}
		public override global::Model.FriendStatus friendStatus {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.FriendStatus >(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.FriendStatus >(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		/// <summary>
		/// True only while no property has been marked dirty, meaning the original bytes still
		/// describe this object exactly.
		/// </summary>
		public bool CanDirectCopy() {
			return !__tracker.IsDirty;
		}
		/// <summary>
		/// Returns the stored range itself, so the caller sees the same underlying array the
		/// segment reads from.
		/// </summary>
		public ArraySegment<byte> GetBufferReference()
		{
			return __originalBytes;
		}
		public int Serialize(ref byte[] targetBytes, int offset)
		{
			// Rebuilds when extra fixed bytes exist or anything was changed; the else branch
			// copies the untouched original range in one step.
			if (__extraFixedBytes != null || __tracker.IsDirty)
			{
				var startOffset = offset;
				// Reserves the header before any member is written: 4 for total size, 4 for last
				// index, and 4 × (7 + 1) = 32 for offsets, giving 40 bytes.
				offset += (4/*ObjectSegment.TotalSize*/ + 4/*ObjectSegment.BinaryLastIndex*/ + 4 * (7 + 1) /* OffsetBytes*/);
				// Each helper call writes one member at the current offset, records that position
				// in the member's offset slot relative to startOffset, and returns the bytes
				// written so offset moves past it. The calls follow index order, so member data
				// appears in the same order as the slots.
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
				// Fixed members take their value from the original bytes or __extraFixedBytes, via
				// the stored last index, rather than from a cache segment.
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _initiatorId);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _targetId);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.FriendStatus>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				// Completes the header using the start, the end offset and last index 7; its
				// return value is what this method reports as bytes written.
				return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 7);
			}
			else
			{
				// No changes and no extra fixed bytes, so the stored range is copied to the target
				// as is.
				return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}

	}


	/// <summary>
	/// Writes AllianceRank values in the indexed object layout and reads them back as
	/// AllianceRankObjectSegment instances over the input bytes.
	/// </summary>
	public class AllianceRankFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Multiplayer.AllianceRank>
				 where TTypeResolver : ITypeResolver, new()
	{
		public AllianceRankFormatter()
		{
		}

		public override int? GetLength()
		{
			// Null tells callers that the encoded size varies per value and must be taken from the
			// Serialize result.
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.AllianceRank value)
		{
			// An object that is already a segment serializes itself, which lets an unmodified
			// instance be copied straight from its buffer.
			IZeroFormatterSegment zeroFormatterSegment = value as IZeroFormatterSegment;
			if (zeroFormatterSegment != null)
			{
				return zeroFormatterSegment.Serialize(ref bytes, offset);
			}

			// Null is encoded as a lone 4-byte -1 where the total size would go, so the call
			// consumes 4 bytes.
			if (value == null)
			{
				BinaryUtil.WriteInt32(ref bytes, offset, -1);
				return 4;
			}

			var startOffset = offset;

			// Header for last index 15: 4 + 4 + 4 × 16 = 72 bytes reserved before the first
			// member.
			offset += 4/*ObjectSegment.TotalSize*/ + 4/*ObjectSegment.BinaryLastIndex*/ + 4 * (15 + 1) /* OffsetBytes*/;
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
			// No member is written at index 4; the sequence continues from 3 to 5, matching the 0
			// at position 4 in the segment's size table.
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.allianceId);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.logoCrest);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7, value.logoBase);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.name);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.tag);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.member);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 11, value.serverId);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int64>(ref bytes, startOffset, offset, 12, value.might);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 13, value.rank);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DefaultLang>(ref bytes, startOffset, offset, 14, value.language);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 15, value.autoApprove);
			// WriteSize fills in the header for last index 15, and its result is returned as the
			// byte count.
			return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 15);
		}

		public override global::Model.Multiplayer.AllianceRank Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
		{
			// The first 4 bytes are the total size of the object, or -1 for null.
			byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
			if (byteSize == -1)
			{
				// A null entry still occupies its 4-byte marker, so byteSize is corrected from -1
				// to 4 for the caller's offset arithmetic.
				byteSize = 4;
				return null;
			}

			// No values are decoded here: the returned object wraps byteSize bytes from offset,
			// sharing the caller's array, and reads members when they are accessed.
			return new AllianceRankObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
		}
    }

	/// <summary>
	/// AllianceRank counterpart of the segment above, covering member indexes 0..15 with eight
	/// string members kept as cache segments.
	/// </summary>
	public class AllianceRankObjectSegment<TTypeResolver>:global::Model.Multiplayer.AllianceRank
		, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new() {
		/// <summary>
		/// Sizes per index 0..15: 12 for the DateTime at 2, 1 for the bools at 3 and 15, 4 for the
		/// ints at 10 and 13 and the language value at 14, 8 for the Int64 at 12, and 0 for strings
		/// and the unused index 4.
		/// </summary>
		private static int[] __elementSizes = new int[]{0,0,12,1,0,0,0,0,0,0,4,0,8,4,4,1,};
		private readonly ArraySegment<byte> __originalBytes;
		private readonly DirtyTracker __tracker;
		private readonly int __binaryLastIndex;
		private readonly byte[] __extraFixedBytes;
		private CacheSegment<TTypeResolver, string> _id;
		private CacheSegment<TTypeResolver, string> _type;
		private CacheSegment<TTypeResolver, string> _allianceId;
		private CacheSegment<TTypeResolver, string> _logoCrest;
		private CacheSegment<TTypeResolver, string> _logoBase;
		private CacheSegment<TTypeResolver, string> _name;
		private CacheSegment<TTypeResolver, string> _tag;
		private CacheSegment<TTypeResolver, string> _serverId;
		public AllianceRankObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes) {
			var bytes = originalBytes.Array;
			this.__originalBytes = originalBytes;
			this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
			this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4/*ObjectSegment.TotalSize*/ );
			// Compares the stored last index with 15 using the size table; a non-null result
			// forces a rebuild in Serialize.
			this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 15, __elementSizes);
					this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
				this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
						// String members sit at indexes 0, 1, 5–9 and 11; every other index is
						// handled as a fixed-size value.
						this._allianceId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
				this._logoCrest = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
				this._logoBase = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
				this._name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
				this._tag = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
						this._serverId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
						}
		public override string id {
			get{return _id.Value; }
			set{ _id.Value =value; }
		}
		public override string type {
			get{return _type.Value; }
			set{ _type.Value =value; }
		}
		public override System.DateTime updatedAt {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime >(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime >(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override bool deleted {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool >(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool >(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override string allianceId {
			get{return _allianceId.Value; }
			set{ _allianceId.Value =value; }
		}
		public override string logoCrest {
			get{return _logoCrest.Value; }
			set{ _logoCrest.Value =value; }
		}
		public override string logoBase {
			get{return _logoBase.Value; }
			set{ _logoBase.Value =value; }
		}
		public override string name {
			get{return _name.Value; }
			set{ _name.Value =value; }
		}
		public override string tag {
			get{return _tag.Value; }
			set{ _tag.Value =value; }
		}
		public override int member {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int >(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int >(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override string serverId {
			get{return _serverId.Value; }
			set{ _serverId.Value =value; }
		}
		public override Int64 might {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int64 >(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int64 >(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override int rank {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int >(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int >(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override global::Model.DefaultLang language {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.DefaultLang >(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.DefaultLang >(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public override bool autoApprove {
			get{return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool >(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker); }
			set{ ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool >(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker); }
		}
		public bool CanDirectCopy() {
			return !__tracker.IsDirty;
		}
		public ArraySegment<byte> GetBufferReference()
		{
			return __originalBytes;
		}
		public int Serialize(ref byte[] targetBytes, int offset)
		{
			// Same rule as the other segment: a rebuild happens if extra fixed bytes exist or any
			// property was set, and otherwise the original range is copied.
			if (__extraFixedBytes != null || __tracker.IsDirty)
			{
				var startOffset = offset;
				// 72-byte header for last index 15, reserved before members are appended in index
				// order.
				offset += (4/*ObjectSegment.TotalSize*/ + 4/*ObjectSegment.BinaryLastIndex*/ + 4 * (15 + 1) /* OffsetBytes*/);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _allianceId);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _logoCrest);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _logoBase);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _name);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _tag);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 11, ref _serverId);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int64>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.DefaultLang>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes,__extraFixedBytes, __tracker);
				// Finishes the header for last index 15 and returns the total bytes written.
				return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 15);
			}
			else
			{
				// Unchanged object: the original 72-byte header and its data go out in one block
				// copy.
				return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}

	}

	/// <summary>
	/// Writes CfgChatPreset values with six member indexes, using fully qualified names but the
	/// same header-then-members scheme as the AllianceRank formatter.
	/// </summary>
	public class CfgChatPresetFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Multiplayer.CfgChatPreset>
				 where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
		public CfgChatPresetFormatter()
		{
		}

		public override int? GetLength()
		{
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.Multiplayer.CfgChatPreset value)
		{
			global::ZeroFormatter.Segments.IZeroFormatterSegment zeroFormatterSegment = value as global::ZeroFormatter.Segments.IZeroFormatterSegment;
			if (zeroFormatterSegment != null)
			{
				// Segment instances write themselves, keeping any direct-copy shortcut they
				// support.
				return zeroFormatterSegment.Serialize(ref bytes, offset);
			}

			if (value == null)
			{
				// Null is written as the 4-byte marker -1 and nothing else.
				global::ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
				return 4;
			}

			var startOffset = offset;

			// Header for last index 6: 4 + 4 + 4 × 7 = 36 bytes.
			offset += 4/*global::ZeroFormatter.Segments.ObjectSegment.TotalSize*/ + 4/*global::ZeroFormatter.Segments.ObjectSegment.BinaryLastIndex*/ + 4 * (6 + 1) /* OffsetBytes*/;
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.id);
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.type);
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 4, value.dataId);
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
			// The string array at index 6 goes through whatever formatter the resolver provides
			// for String[], just like the scalar members.
			offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String[]>(ref bytes, startOffset, offset, 6, value.presetSentence);
			// Completes the header for last index 6; the result is this call's byte count.
			return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 6);
		}

		public override global::Model.Multiplayer.CfgChatPreset Deserialize(ref byte[] bytes, int offset, global::ZeroFormatter.DirtyTracker tracker, out int byteSize)
		{
			// A size of -1 marks null; any other value is the object's total byte length, starting
			// at offset.
			byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
			if (byteSize == -1)
			{
				byteSize = 4;
				return null;
			}

			// Returns a segment over the caller's bytes rather than a decoded copy, so the array
			// has to stay unchanged while the object is in use.
			return new CfgChatPresetObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
		}
    }
}
