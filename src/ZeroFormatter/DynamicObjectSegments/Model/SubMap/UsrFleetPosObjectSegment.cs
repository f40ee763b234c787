/*
 * Presents a UsrFleetPos backed by a serialized byte range and writes it back out. The constructor
 * reads the stored last index from the header and creates a child dirty tracker. It wraps each
 * string and list field in a CacheSegment and decodes the map-point and vector fields into plain
 * values at once. Fixed-size fields (dates, flag, enums, numbers) keep no field:
 * ObjectSegmentHelper reads and writes them by index in the original bytes or an extra buffer.
 * Every path shares one tracker, which CanDirectCopy and Serialize consult. Serialize either
 * copies the original range unchanged or rebuilds the 36-index layout field by field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap {
	/// <summary>
	/// Overrides the model's properties so that reads and writes go through this byte-backed
	/// storage instead of plain fields. TTypeResolver is passed to every helper call and selects
	/// the formatter used for each field type.
	/// </summary>
	public  class UsrFleetPosObjectSegment<TTypeResolver> : global::Model.SubMap.UsrFleetPos, ZeroFormatter.Segments.IZeroFormatterSegment where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new() {
		/// <summary>
		/// The range this object was built from, starting at its 4-byte size word. GetFixedProperty
		/// and SetFixedProperty use it as storage for fixed-size fields, and DirectCopyAll copies
		/// it when nothing changed.
		/// </summary>
		readonly System.ArraySegment<byte> __originalBytes;
		/// <summary>
		/// Child of the tracker given to the constructor. It is shared by all cache segments, the
		/// fixed-field helpers and the value-field setters, and its IsDirty state decides between
		/// copy and rebuild.
		/// </summary>
		readonly DirtyTracker __tracker;
		/// <summary>
		/// Highest field index recorded in the stored bytes, read from the header. It is passed to
		/// every per-index lookup, and to CreateExtraFixedBytes alongside this type's own last
		/// index, 35.
		/// </summary>
		readonly int __binaryLastIndex;
		/// <summary>
		/// Buffer built from the stored last index, 35 and __elementSizes to hold fixed-size fields
		/// apart from the original range. Serialize rebuilds whenever it is non-null, even with a
		/// clean tracker, because copying the original range alone would leave it out.
		/// </summary>
		readonly byte[] __extraFixedBytes;
		// dynamic objectSegment
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _id;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _type;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _serverId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _planetId;
		/// <summary>
		/// Map-point and vector fields are held as decoded values rather than CacheSegments. Their
		/// setters must therefore call __tracker.Dirty() themselves before storing the new value.
		/// </summary>
		global::Model.MapPoint2MF _from;
		global::Model.MapPoint2MF _to;
		global::Model.Vector3MF _fromPhy;
		global::Model.Vector3MF _toPhy;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _cellId;
		global::Model.Vector3MF _forward;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _usrGameAccountId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _playerId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _name;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _allianceId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _alliance;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>> _usrStageIds;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _targetUsrFleetPos;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>> _followerUsrFleetPos;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _targetEntityId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _allianceTag;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _icon;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String> _status;

		/// <summary>
		/// Byte width for each field index 0 to 35, non-zero only for fixed-size fields. DateTime
		/// indexes 2, 4, 12, 13, 32 and 35 are 12 wide, and Boolean index 3 is 1. PosType, Int32,
		/// FleetType and Single indexes 11, 21, 23, 27, 30, 31 and 33 are 4. Strings, lists and the
		/// value fields at 7 to 10 and 15 are 0. Each entry must stay in step with the property
		/// type at its index.
		/// </summary>
		static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 0, 0, 0, 4, 12, 12, 0, 0, 0, 0, 0, 0, 0, 4, 0, 4, 0, 0, 0, 4, 0, 0, 4, 4, 12, 4, 0, 12 };

		/// <summary>
		/// Builds the view without decoding the whole object. originalBytes must begin at this
		/// object's size word, with the last index at +4 and the per-index header after it.
		/// </summary>
		public UsrFleetPosObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes) {
			var originalBytesArray = originalBytes.Array;
			this.__originalBytes = originalBytes;
			// Every segment and helper below receives this child tracker, not the one passed in.
			this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
			// Reads the Int32 at +4 of the range. +0 holds the total byte size, the same word the
			// formatter's Deserialize reads before building a segment.
			this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
			// Must run after __binaryLastIndex is assigned, because the buffer is computed from
			// that stored index together with 35 and the width table.
			this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 35, __elementSizes);
			// Each string and list field gets a CacheSegment over the bytes GetSegment finds for
			// its index. Fixed-size indexes such as 2, 3 and 4 are skipped here because their
			// properties go to the bytes directly.
			this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
			this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
			this._serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
			this._planetId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
			// Indexes 7 to 10 and 15 are decoded here once into plain values, so their getters
			// just return the field and edits rely on the setters' Dirty() call.
			this._from = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 7, __binaryLastIndex, __tracker);
			this._to = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.MapPoint2MF>(originalBytes, 8, __binaryLastIndex, __tracker);
			this._fromPhy = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 9, __binaryLastIndex, __tracker);
			this._toPhy = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 10, __binaryLastIndex, __tracker);
			this._cellId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
			this._forward = ZeroFormatter.Segments.ObjectSegmentHelper.DeserializeSegment<TTypeResolver, global::Model.Vector3MF>(originalBytes, 15, __binaryLastIndex, __tracker);
			this._usrGameAccountId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
			this._playerId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
			this._name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
			this._allianceId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
			this._alliance = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 20, __binaryLastIndex, __tracker));
			this._usrStageIds = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 22, __binaryLastIndex, __tracker));
			this._targetUsrFleetPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 24, __binaryLastIndex, __tracker));
			this._followerUsrFleetPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
			this._targetEntityId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
			this._allianceTag = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 28, __binaryLastIndex, __tracker));
			this._icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 29, __binaryLastIndex, __tracker));
			this._status = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, global::System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 34, __binaryLastIndex, __tracker));
		}

		/// <summary>
		/// String and list properties delegate both get and set to their CacheSegment, which was
		/// built with the shared tracker.
		/// </summary>
		public override System.String id {
			get {
				return this._id.Value;
			}
			set {
				this._id.Value = value;
			}
		}

		public override System.String type {
			get {
				return this._type.Value;
			}
			set {
				this._type.Value = value;
			}
		}

		/// <summary>
		/// Each get and set passes the field index (2 here), the stored last index, the extra
		/// buffer and the tracker to ObjectSegmentHelper. The width listed for that index in
		/// __elementSizes, 12 for index 2, is the size of the stored value.
		/// </summary>
		public override System.DateTime updatedAt {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		/// <summary>
		/// Index 3 is the only 1-byte entry in __elementSizes.
		/// </summary>
		public override System.Boolean deleted {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Boolean>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Boolean>(this.__originalBytes, 3, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.DateTime createdAt {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 4, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 4, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.String serverId {
			get {
				return this._serverId.Value;
			}
			set {
				this._serverId.Value = value;
			}
		}

		public override System.String planetId {
			get {
				return this._planetId.Value;
			}
			set {
				this._planetId.Value = value;
			}
		}

		/// <summary>
		/// Marks the tracker dirty before assigning. After that CanDirectCopy returns false and the
		/// next Serialize rebuilds instead of copying the original bytes, which no longer hold this
		/// value.
		/// </summary>
		public override global::Model.MapPoint2MF from {
			get {
				return this._from;
			}
			set {
				this.__tracker.Dirty();
				this._from = value;
			}
		}

		public override global::Model.MapPoint2MF to {
			get {
				return this._to;
			}
			set {
				this.__tracker.Dirty();
				this._to = value;
			}
		}

		public override global::Model.Vector3MF fromPhy {
			get {
				return this._fromPhy;
			}
			set {
				this.__tracker.Dirty();
				this._fromPhy = value;
			}
		}

		public override global::Model.Vector3MF toPhy {
			get {
				return this._toPhy;
			}
			set {
				this.__tracker.Dirty();
				this._toPhy = value;
			}
		}

		/// <summary>
		/// Enum stored at fixed index 11 with a table width of 4.
		/// </summary>
		public override global::Model.PosType posType {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.PosType>(this.__originalBytes, 11, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.PosType>(this.__originalBytes, 11, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.DateTime startedAt {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 12, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 12, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.DateTime finishedAt {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 13, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 13, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.String cellId {
			get {
				return this._cellId.Value;
			}
			set {
				this._cellId.Value = value;
			}
		}

		/// <summary>
		/// Index 15 is a decoded value field, so its width entry is 0 and it follows the same
		/// Dirty-then-assign pattern as from and to.
		/// </summary>
		public override global::Model.Vector3MF forward {
			get {
				return this._forward;
			}
			set {
				this.__tracker.Dirty();
				this._forward = value;
			}
		}

		public override System.String usrGameAccountId {
			get {
				return this._usrGameAccountId.Value;
			}
			set {
				this._usrGameAccountId.Value = value;
			}
		}

		public override System.String playerId {
			get {
				return this._playerId.Value;
			}
			set {
				this._playerId.Value = value;
			}
		}

		public override System.String name {
			get {
				return this._name.Value;
			}
			set {
				this._name.Value = value;
			}
		}

		public override System.String allianceId {
			get {
				return this._allianceId.Value;
			}
			set {
				this._allianceId.Value = value;
			}
		}

		public override System.String alliance {
			get {
				return this._alliance.Value;
			}
			set {
				this._alliance.Value = value;
			}
		}

		/// <summary>
		/// Int32 at index 21, width 4; might and power at 30 and 31 use the same width.
		/// </summary>
		public override System.Int32 level {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(this.__originalBytes, 21, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(this.__originalBytes, 21, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		/// <summary>
		/// Returns the list held by the CacheSegment. Only assigning a new list passes through the
		/// setter.
		/// </summary>
		public override global::System.Collections.Generic.List<global::System.String> usrStageIds {
			get {
				return this._usrStageIds.Value;
			}
			set {
				this._usrStageIds.Value = value;
			}
		}

		public override global::Model.FleetType fleetType {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.FleetType>(this.__originalBytes, 23, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.FleetType>(this.__originalBytes, 23, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.String targetUsrFleetPos {
			get {
				return this._targetUsrFleetPos.Value;
			}
			set {
				this._targetUsrFleetPos.Value = value;
			}
		}

		public override global::System.Collections.Generic.List<global::System.String> followerUsrFleetPos {
			get {
				return this._followerUsrFleetPos.Value;
			}
			set {
				this._followerUsrFleetPos.Value = value;
			}
		}

		public override System.String targetEntityId {
			get {
				return this._targetEntityId.Value;
			}
			set {
				this._targetEntityId.Value = value;
			}
		}

		/// <summary>
		/// Single at index 27, width 4; massSpeedMult at 33 is stored the same way.
		/// </summary>
		public override System.Single speedMult {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Single>(this.__originalBytes, 27, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Single>(this.__originalBytes, 27, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.String allianceTag {
			get {
				return this._allianceTag.Value;
			}
			set {
				this._allianceTag.Value = value;
			}
		}

		public override System.String icon {
			get {
				return this._icon.Value;
			}
			set {
				this._icon.Value = value;
			}
		}

		public override System.Int32 might {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(this.__originalBytes, 30, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(this.__originalBytes, 30, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.Int32 power {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Int32>(this.__originalBytes, 31, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Int32>(this.__originalBytes, 31, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.DateTime shieldEndAt {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 32, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 32, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.Single massSpeedMult {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.Single>(this.__originalBytes, 33, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.Single>(this.__originalBytes, 33, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		public override System.String status {
			get {
				return this._status.Value;
			}
			set {
				this._status.Value = value;
			}
		}

		/// <summary>
		/// Index 35 is the highest one. It matches the 35 given to CreateExtraFixedBytes and
		/// WriteSize and the final 12 in __elementSizes.
		/// </summary>
		public override System.DateTime statusEndAt {
			get {
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 35, this.__binaryLastIndex, this.__extraFixedBytes, this.__tracker);
			}
			set {
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 35, this.__binaryLastIndex, this.__extraFixedBytes, value, this.__tracker);
			}
		}

		/// <summary>
		/// Reports only the tracker state and does not look at __extraFixedBytes, which Serialize
		/// checks on its own before choosing to copy.
		/// </summary>
		public bool CanDirectCopy() {
			return !this.__tracker.IsDirty;
		}

		/// <summary>
		/// Returns the range this object was built over, beginning at its size word.
		/// </summary>
		public System.ArraySegment<byte> GetBufferReference() {
			return this.__originalBytes;
		}

		/// <summary>
		/// Writes this object into targetBytes at offset and returns the number of bytes written.
		/// targetBytes is passed by ref so the helpers may replace the array.
		/// </summary>
		public int Serialize(ref byte[] targetBytes, int offset) {
			// Rebuild when any field was changed or the extra fixed-field buffer exists. For
			// example, with a clean tracker and a null buffer the else branch copies the range; a
			// single set of name makes IsDirty true and all fields 0 to 35 are rewritten.
			if (this.__extraFixedBytes != null || this.__tracker.IsDirty) {
				var startOffset = offset;
				// Reserves the header before any field data: 4 bytes of total size, 4 of last
				// index and 36 slots of 4 bytes, 4 + 4 + 36 × 4 = 152. Adding an index would need
				// this reserve, both 35s and __elementSizes to grow together.
				offset += 152;

				// Each call writes one field at the running offset, given startOffset and its
				// index for the header, and returns the bytes it wrote to advance offset. Fields
				// go in index order 0 to 35.
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
				// Fixed-size fields are written from the same storage the property accessors use:
				// the original bytes, the extra buffer and the stored last index.
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Boolean>(ref targetBytes, startOffset, offset, 3, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 5, ref this._serverId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 6, ref this._planetId);
				// Decoded value fields are serialized from their current in-memory value.
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 7, this._from);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.MapPoint2MF>(ref targetBytes, startOffset, offset, 8, this._to);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 9, this._fromPhy);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 10, this._toPhy);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.PosType>(ref targetBytes, startOffset, offset, 11, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 12, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 13, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 14, ref this._cellId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeSegment<TTypeResolver, global::Model.Vector3MF>(ref targetBytes, startOffset, offset, 15, this._forward);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 16, ref this._usrGameAccountId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 17, ref this._playerId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 18, ref this._name);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 19, ref this._allianceId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 20, ref this._alliance);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 21, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(ref targetBytes, startOffset, offset, 22, ref this._usrStageIds);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.FleetType>(ref targetBytes, startOffset, offset, 23, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 24, ref this._targetUsrFleetPos);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.Collections.Generic.List<global::System.String>>(ref targetBytes, startOffset, offset, 25, ref this._followerUsrFleetPos);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 26, ref this._targetEntityId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Single>(ref targetBytes, startOffset, offset, 27, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 28, ref this._allianceTag);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 29, ref this._icon);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 30, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Int32>(ref targetBytes, startOffset, offset, 31, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 32, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.Single>(ref targetBytes, startOffset, offset, 33, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, global::System.String>(ref targetBytes, startOffset, offset, 34, ref this._status);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 35, this.__binaryLastIndex, this.__originalBytes, this.__extraFixedBytes, this.__tracker);
				// Completes the header at startOffset with the size and last index 35, and returns
				// the total length written.
				return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 35);
			}
			else {
				// Unchanged objects are emitted by copying the original range into targetBytes at
				// offset, with no per-field work.
				return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}
	}
}
