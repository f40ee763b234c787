/*
 * Serializes and deserializes UsrPos objects as an object layout with field indexes 0 to 15.
 * Serialize handles three cases: a value that is already a byte-backed segment serializes itself,
 * null becomes a -1 size word, and anything else gets a 72-byte header followed by its fields in
 * index order. Deserialize reads the size word, then either returns null or wraps the range in a
 * UsrPosObjectSegment built with the caller's tracker.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.SubMap {
	public  class UsrPosFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.SubMap.UsrPos> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new() {
		public UsrPosFormatter() {
		}

		/// <summary>
		/// Null signals that the encoded length differs per value and cannot be known in advance.
		/// </summary>
		public override int? GetLength() {
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.SubMap.UsrPos value) {
			// A value that was itself read from bytes is asked to serialize itself rather than
			// being rebuilt here field by field.
			var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
			if (segment != null) {
				return segment.Serialize(ref bytes, offset);
			}
			else {
				// Null is encoded as a bare size word of -1, taking 4 bytes; Deserialize checks
				// for the same marker.
				if (value == null) {
					ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
					return 4;
				}

				var startOffset = offset;
				// Header reserve: 4 bytes of size, 4 of last index and 16 slots of 4 bytes, 8 + 16
				// × 4 = 72.
				offset += 72;

				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 0, value.@id);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 1, value.@type);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.@updatedAt);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Boolean>(ref bytes, startOffset, offset, 3, value.@deleted);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.@createdAt);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 5, value.@serverId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 6, value.@planetId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, startOffset, offset, 7, value.@from);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.MapPoint2MF>(ref bytes, startOffset, offset, 8, value.@to);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 9, value.@fromPhy);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 10, value.@toPhy);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.PosType>(ref bytes, startOffset, offset, 11, value.@posType);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 12, value.@startedAt);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 13, value.@finishedAt);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.String>(ref bytes, startOffset, offset, 14, value.@cellId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Vector3MF>(ref bytes, startOffset, offset, 15, value.@forward);
				// Writes the size and last index 15 at startOffset and returns the total bytes
				// written.
				return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 15);
			}
		}

		public override global::Model.SubMap.UsrPos Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) {
			byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
			// The null marker occupies only its 4-byte size word, so byteSize is set to 4 before
			// returning null.
			if (byteSize == -1) {
				byteSize = 4;
				return default(global::Model.SubMap.UsrPos);
			}
			// The segment spans byteSize bytes of the caller's array from offset. The ArraySegment
			// refers to that array and does not copy it.
			return new ZeroFormatter.DynamicObjectSegments.Model.SubMap.UsrPosObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
		}
	}
}
