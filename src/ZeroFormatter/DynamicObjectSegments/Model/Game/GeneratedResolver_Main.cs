/*
 * Serializes three record types to ZeroFormatter's indexed object layout and reads them back
 * lazily. A formatter writes a plain object in three steps: it reserves a header, writes each
 * member at its fixed index, then fills in the sizes. To deserialize, the formatter does not
 * decode the bytes; it wraps them in an object segment. The segment holds string members in cache
 * segments, reaches fixed-size members through helper calls on the stored bytes, and records edits
 * in a child dirty tracker. An unedited segment copies its original bytes wholesale on Serialize;
 * otherwise it rebuilds the layout in the same index order the formatter uses.
 */
using ZeroFormatter;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;
using ZeroFormatter.Formatters;
using System;
using System.Collections.Generic;

#pragma warning disable 219

namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
    /// <summary>
    /// Lazy view over one serialized record whose schema last index is 8. Four string members
    /// (indexes 0, 1, 4, 6) live in cache segments built once in the constructor. Five fixed-size
    /// members (indexes 2, 3, 5, 7, 8) are read and written on each access through
    /// ObjectSegmentHelper.
    /// </summary>
    public class CfgServerObjectSegment<TTypeResolver> : global::Model.Game.CfgServer, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new()
	{
		/// <summary>
		/// Byte width per member index, with 0 for variable-length strings: index 2 takes 12 bytes,
		/// index 3 one byte, and indexes 5, 7 and 8 four bytes each. The helpers receive this
		/// table, so it must stay aligned with the indexes used in the getters and in Serialize.
		/// </summary>
		static readonly int[] __elementSizes = new[] {0, 0, 12, 1, 0, 4, 0, 4, 4};
		/// <summary>
		/// An ArraySegment refers to the caller's array rather than copying it, so reads and the
		/// direct-copy path see that array's current contents.
		/// </summary>
		readonly System.ArraySegment<byte> __originalBytes;
		readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest member index recorded in the stored data, which can differ from this schema's
        /// last index of 8; every helper call gets it alongside the member index.
        /// </summary>
        readonly int __binaryLastIndex;
		/// <summary>
		/// Either null or the buffer built by CreateExtraFixedBytes; Serialize treats any non-null
		/// value as a reason to rebuild instead of copying.
		/// </summary>
		readonly byte[] __extraFixedBytes;

		/// <summary>
		/// One cache segment per string member, each sharing the child tracker, so string edits
		/// register as dirty.
		/// </summary>
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
		public CfgServerObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
		{
			var __array = originalBytes.Array;
			this.__originalBytes = originalBytes;
			// Both the field and the parameter now refer to a child of the caller's tracker. Every
			// cache segment and fixed-property setter below receives this child, so its IsDirty
			// reflects edits made through this object.
			this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
			// The record header starts with two Int32 values: the byte size at Offset and the last
			// index at Offset + 4, read here.
			this.__binaryLastIndex = BinaryUtil.ReadInt32(ref __array, originalBytes.Offset + 4);
			// Receives the stored last index, the schema's last index 8 and the size table; the
			// result is used on every fixed-property access and is checked in Serialize.
			this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 8, __elementSizes);

			// Each string member wraps the slice that GetSegment locates for its index in the
			// stored bytes; string indexes are interleaved with the fixed ones.
			this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
			this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
			this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
			this._name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
		}

		public override string id
		{
			get
			{
				// String reads and writes go through the cache segment, which holds the value that
				// SerializeCacheSegment later writes out.
				return _id.Value;
			}
			set
			{
				_id.Value = value;
			}
		}

		public override string type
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

		public override System.DateTime updatedAt
		{
			get
			{
				// Fixed-size members have no cached field. Each get and set passes the member
				// index, the stored last index and the extra buffer to the helper, so index 2 must
				// agree with the size table and with Serialize.
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override bool deleted
		{
			get
			{
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override string dataId
		{
			get
			{
				return _dataId.Value;
			}
			set
			{
				_dataId.Value = value;
			}
		}

		public override int ver
		{
			get
			{
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override string name
		{
			get
			{
				return _name.Value;
			}
			set
			{
				_name.Value = value;
			}
		}

		public override int cfgVer
		{
			get
			{
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override global::Model.ServerStatus status
		{
			get
			{
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.ServerStatus>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.ServerStatus>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		/// <summary>
		/// True only while the tracker reports no edits; unlike Serialize, this does not look at
		/// the extra buffer.
		/// </summary>
		public bool CanDirectCopy()
		{
			return !this.__tracker.IsDirty;
		}

		/// <summary>
		/// Returns the stored view itself, so the result refers to the same underlying array.
		/// </summary>
		public ArraySegment<byte> GetBufferReference()
		{
			return __originalBytes;
		}

		public int Serialize(ref byte[] targetBytes, int offset)
		{
			// Rebuilds when an extra fixed buffer was created or anything was edited; otherwise
			// the original bytes are reused unchanged.
			if (__extraFixedBytes != null || __tracker.IsDirty)
			{
				var startOffset = offset;
				// Skips the header so it can be filled in later: 8 bytes for size and last index
				// plus one 4-byte slot per index 0 to 8, giving 8 + 4 * 9 = 44 bytes.
				offset += (8 + 4 * (8 + 1));
				// Members are written in ascending index order. Each call returns the bytes it
				// wrote so offset moves past it, and startOffset with the index lets the helper
				// place that member's entry relative to the record start.
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
				// Fixed-length members come from the helper using the original bytes, the extra
				// buffer and the tracker, not from a cached field.
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 6, ref this._name);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.ServerStatus>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				// Completes the header for last index 8 and returns the total written, which
				// callers use to advance their own offset.
				return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 8);
			}
			else
			{
				// Unedited record: the stored bytes are copied as one block and their length is
				// returned.
				return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}
	}
}
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
	/// <summary>
	/// Writes a story record from either a plain object or a segment, and reads it back as a
	/// CfgStoryObjectSegment over the input array.
	/// </summary>
	public class CfgStoryFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Game.CfgStory> where TTypeResolver : ITypeResolver, new()
	{
		public CfgStoryFormatter()
		{
		}

		/// <summary>
		/// No fixed length, because the size depends on the strings; callers rely on the count
		/// returned by Serialize and the byteSize from Deserialize.
		/// </summary>
		public override Nullable<int> GetLength()
		{
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgStory value)
		{
			// A value that is already a segment serializes itself, which keeps the direct-copy
			// path available for unedited records.
			var segment = value as IZeroFormatterSegment;
			if (segment != null)
			{
				return segment.Serialize(ref bytes, offset);
			}
			// Null is stored as -1 in the size slot and takes 4 bytes; Deserialize maps that
			// marker back to null.
			if (value == null)
			{
				BinaryUtil.WriteInt32(ref bytes, offset, -1);
				return 4;
			}
			var startOffset = offset;
			// Header for last index 9: 8 + 4 * (9 + 1) = 48 bytes are reserved before the first
			// member.
			offset += (8 + 4 * (9 + 1));
			// Index numbers and order must match CfgStoryObjectSegment, which reads members by the
			// same indexes; renumbering or reusing an index changes how stored bytes are read.
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 6, value.name);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 7, value.icon);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 8, value.message);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 9, value.command);
			// Fills in the header for last index 9 and returns the record's total byte count.
			return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 9);
		}

		public override global::Model.Game.CfgStory Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
		{
			// The first Int32 is the whole record's byte size, header included, and is reported to
			// the caller as consumed.
			byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
			if (byteSize == -1)
			{
				// A null record occupies only its marker, so 4 bytes are reported consumed instead
				// of -1.
				byteSize = 4;
				return null;
			}
			// Nothing is decoded here. The segment wraps byteSize bytes of the same array and
			// reads members when they are accessed.
			return new CfgStoryObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
		}
	}

	/// <summary>
	/// Same scheme as CfgServerObjectSegment but with last index 9. Seven string members (0, 1, 4,
	/// 6, 7, 8, 9) are held in cache segments, and fixed members sit at 2, 3 and 5.
	/// </summary>
	public class CfgStoryObjectSegment<TTypeResolver> : global::Model.Game.CfgStory, IZeroFormatterSegment where TTypeResolver : ITypeResolver, new()
	{
		/// <summary>
		/// One entry per index 0 to 9; indexes 6 to 9 are strings and so get 0.
		/// </summary>
		static readonly int[] __elementSizes = new[] {0, 0, 12, 1, 0, 4, 0, 0, 0, 0};
		readonly System.ArraySegment<byte> __originalBytes;
		readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
		readonly byte[] __extraFixedBytes;

		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _icon;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _message;
		ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _command;
		public CfgStoryObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
		{
			var __array = originalBytes.Array;
			this.__originalBytes = originalBytes;
			// The segment gets its own child tracker, which all its cache segments and setters
			// share.
			this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
			this.__binaryLastIndex = BinaryUtil.ReadInt32(ref __array, originalBytes.Offset + 4);
			// 9 is this record's schema last index; it must match the WriteSize argument in
			// Serialize and the formatter's header count.
			this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 9, __elementSizes);

			// String indexes here must match the indexes CfgStoryFormatter writes them at.
			this._id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
			this._type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
			this._dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
			this._name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
			this._icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
			this._message = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
			this._command = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.String>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
		}

		public override string id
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

		public override string type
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

		public override System.DateTime updatedAt
		{
			get
			{
				// Read through the helper on each access using index 2, which has 12 bytes in the
				// size table.
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override bool deleted
		{
			get
			{
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Boolean>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override string dataId
		{
			get
			{
				return _dataId.Value;
			}
			set
			{
				_dataId.Value = value;
			}
		}

		public override int ver
		{
			get
			{
				return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.Int32>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}

		public override string name
		{
			get
			{
				return _name.Value;
			}
			set
			{
				_name.Value = value;
			}
		}

		public override string icon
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

		public override string message
		{
			get
			{
				return _message.Value;
			}
			set
			{
				_message.Value = value;
			}
		}

		public override string command
		{
			get
			{
				return _command.Value;
			}
			set
			{
				_command.Value = value;
			}
		}

		/// <summary>
		/// Reports only the tracker state; a record that needed an extra buffer still returns true
		/// here when unedited.
		/// </summary>
		public bool CanDirectCopy()
		{
			return !this.__tracker.IsDirty;
		}

		public ArraySegment<byte> GetBufferReference()
		{
			return __originalBytes;
		}

		public int Serialize(ref byte[] targetBytes, int offset)
		{
			// Rebuild when an extra buffer exists or any edit was tracked; otherwise copy the
			// stored bytes.
			if (__extraFixedBytes != null || __tracker.IsDirty)
			{
				var startOffset = offset;
				// Same 48-byte header as CfgStoryFormatter, so a rebuilt segment and a freshly
				// formatted object share one layout.
				offset += (8 + 4 * (9 + 1));
				// Ascending index order, each call advancing offset by the bytes it wrote.
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 0, ref this._id);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 1, ref this._type);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Boolean>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.Int32>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 6, ref this._name);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 7, ref this._icon);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 8, ref this._message);
				offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.String>(ref targetBytes, startOffset, offset, 9, ref this._command);
				// Finishes the header for last index 9 and returns the total length.
				return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 9);
			}
			else
			{
				// Unedited record: the original bytes are copied as they are.
				return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}
	}
}
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
	/// <summary>
	/// Formatter for a record with last index 12. Besides strings and Int32 members it writes two
	/// dictionaries, and Deserialize returns a CfgVipObjectSegment view.
	/// </summary>
	public class CfgVipFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Game.CfgVip> where TTypeResolver : ITypeResolver, new()
	{
		public CfgVipFormatter()
		{
		}

		public override Nullable<int> GetLength()
		{
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgVip value)
		{
			// An existing segment handles its own output, including the direct-copy case.
			var segment = value as IZeroFormatterSegment;
			if (segment != null)
			{
				return segment.Serialize(ref bytes, offset);
			}
			// Null becomes the 4-byte -1 marker.
			if (value == null)
			{
				BinaryUtil.WriteInt32(ref bytes, offset, -1);
				return 4;
			}
			var startOffset = offset;
			// 8 + 4 * 13 = 60 header bytes cover indexes 0 to 12.
			offset += (8 + 4 * (12 + 1));
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 0, value.id);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 1, value.type);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Boolean>(ref bytes, startOffset, offset, 3, value.deleted);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 4, value.dataId);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 5, value.ver);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 6, value.vipTier);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 7, value.vipPts);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 8, value.freeAcceleration);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.String>(ref bytes, startOffset, offset, 9, value.vipChest);
			// Dictionary members pass through the same helper with their full type arguments, so
			// their encoding depends on TTypeResolver like every other member.
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<System.String, System.Int32>>(ref bytes, startOffset, offset, 10, value.iconToVipTier);
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, System.Double>>(ref bytes, startOffset, offset, 11, value.vals);
			// Member 12 is the highest index, matching the last index that WriteSize below
			// receives.
			offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Int32>(ref bytes, startOffset, offset, 12, value.vipPtsForLogin);
			return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 12);
		}

		public override global::Model.Game.CfgVip Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
		{
			// The record's total byte size, or -1 for null.
			byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
			if (byteSize == -1)
			{
				// A null record consumed only its 4-byte marker.
				byteSize = 4;
				return null;
			}
			// Returns a view over byteSize bytes; byteSize keeps the value read so the caller
			// advances past the whole record.
			return new CfgVipObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
		}
	}
}
