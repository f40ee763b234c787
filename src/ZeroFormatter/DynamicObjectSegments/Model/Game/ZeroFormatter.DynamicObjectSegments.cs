/*
 * Maps two game config models onto ZeroFormatter's lazy binary layout: a segment class per model
 * reads and writes fields straight from a byte buffer, and a formatter class turns plain objects
 * into that layout and wraps incoming bytes in a segment. Each object buffer starts with a 4-byte
 * total size and a 4-byte last field index, followed by one 4-byte offset per index and then the
 * field data. Variable-length fields are cached in CacheSegment wrappers, while fixed-length
 * fields are read and written in place at their index. Each segment shares a child DirtyTracker
 * between its cache segments and fixed-field setters. Serialize uses that tracker to choose
 * between copying the original bytes and rebuilding the buffer field by field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Game
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using ZeroFormatter;
	using ZeroFormatter.Internal;
	using ZeroFormatter.Segments;
	using ZeroFormatter.Formatters;



	///<summary>class Model.Game.CfgRewardBundle</summary>
	public class CfgRewardBundleObjectSegment<TTypeResolver> : global::Model.Game.CfgRewardBundle, IZeroFormatterSegment
		where TTypeResolver : ITypeResolver, new()
	{
		readonly ArraySegment<byte> __originalBytes;
		readonly DirtyTracker __tracker;

		readonly int __binaryLastIndex;

		readonly byte[] __extraFixedBytes;

		static readonly int[] __elementSizes = new int[]{0,0,12,1,0,4,0,0,8,8,8,8,8,4,4,4,0,0,0,0};

		CacheSegment<TTypeResolver, string> _id;
		CacheSegment<TTypeResolver, string> _type;
		CacheSegment<TTypeResolver, string> _dataId;
		CacheSegment<TTypeResolver, List<string>> _consumableList;
		CacheSegment<TTypeResolver, List<string>> _itemList;
		CacheSegment<TTypeResolver, List<float>> _consumableChances;
		CacheSegment<TTypeResolver, List<float>> _itemChances;
		CacheSegment<TTypeResolver, List<string>> _modifierList;
		CacheSegment<TTypeResolver, List<float>> _modifierChances;

		public CfgRewardBundleObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
		{
			// The constructor copies no bytes: it keeps a view on the caller's array and builds
			// one CacheSegment per variable-length field from that same view.
			var originalBytesArray = originalBytes.Array;
			__originalBytes = originalBytes;
			// Each segment gets its own child tracker, so only this object's field changes
			// register here. All cache segments and fixed setters below share this one instance,
			// and CanDirectCopy and Serialize read it.
			__tracker = dirtyTracker = dirtyTracker.CreateChild();
			// The header is read from the backing array at the segment's own offset. The total
			// size is at Offset, and the highest field index the writer stored is at Offset + 4.
			__binaryLastIndex = BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
			// __elementSizes has one entry per index 0..19. Zero marks a variable-length field; a
			// non-zero value is the byte width of a fixed field, such as 12 for the DateTime at
			// index 2 or 8 for the longs at 8..12. The helper gets the buffer's last index and 19,
			// this schema's last index. A non-null result later forces Serialize to rebuild
			// instead of copying.
			__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 19, __elementSizes);
			// Only the indices with size 0 in __elementSizes get cache segments: 0, 1, 4, 6, 7 and
			// 16..19. The fixed fields have no cached copy and are read from the buffers on every
			// access.
			this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
			this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
			this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
			this._consumableList = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
			this._itemList = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
			this._consumableChances = new CacheSegment<TTypeResolver, List<float>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
			this._itemChances = new CacheSegment<TTypeResolver, List<float>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
			this._modifierList = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
			this._modifierChances = new CacheSegment<TTypeResolver, List<float>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 19, __binaryLastIndex, __tracker));
		}

		public override string id
		{
			// The string lives in the CacheSegment for index 0. Get and set both go through it, so
			// a value assigned here is the one SerializeCacheSegment later writes for index 0.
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
		public override DateTime updatedAt
		{
			get
			{
				// Index 2 is fixed-length, 12 bytes per __elementSizes. The value is decoded from
				// __originalBytes or __extraFixedBytes each time it is read, never from a cached
				// field.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				// The setter passes the same index, buffers and tracker as the getter, so a
				// written value is the one a later get returns.
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override bool deleted
		{
			get
			{
				// Index 3 takes one byte in the fixed layout.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
				// Index 5 is a 4-byte fixed slot.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override List<string> consumableList
		{
			get
			{
				// This list and the other list properties hand back the object held by the cache
				// segment. Changes made to that list object go through no setter here.
				return _consumableList.Value;
			}
			set
			{
				_consumableList.Value = value;
			}
		}
		public override List<string> itemList
		{
			get
			{
				return _itemList.Value;
			}
			set
			{
				_itemList.Value = value;
			}
		}
		public override long money
		{
			get
			{
				// Indices 8 through 12 are five consecutive 8-byte fixed slots, accessed the same
				// way as the other fixed fields.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override long resource1
		{
			get
			{
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override long resource2
		{
			get
			{
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override long resource3
		{
			get
			{
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override long gemCount
		{
			get
			{
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override int exp
		{
			get
			{
				// Indices 13 to 15 are 4-byte int slots, the last fixed-length fields before the
				// variable-length lists at 16..19.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override int fame
		{
			get
			{
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override int vipPoint
		{
			get
			{
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override List<float> consumableChances
		{
			get
			{
				// Index 16 is variable-length and cached; it is one of the four fields after the
				// fixed block.
				return _consumableChances.Value;
			}
			set
			{
				_consumableChances.Value = value;
			}
		}
		public override List<float> itemChances
		{
			get
			{
				return _itemChances.Value;
			}
			set
			{
				_itemChances.Value = value;
			}
		}
		public override List<string> modifierList
		{
			get
			{
				return _modifierList.Value;
			}
			set
			{
				_modifierList.Value = value;
			}
		}
		public override List<float> modifierChances
		{
			get
			{
				return _modifierChances.Value;
			}
			set
			{
				_modifierChances.Value = value;
			}
		}

		public bool CanDirectCopy()
		{
			// True while nothing has marked this segment's child tracker dirty. This ignores
			// __extraFixedBytes, which Serialize also checks before it copies.
			return !__tracker.IsDirty;
		}

		public ArraySegment<byte> GetBufferReference()
		{
			// Returns the view given to the constructor, which shares the caller's array rather
			// than holding a copy.
			return __originalBytes;
		}

		public int Serialize(ref byte[] targetBytes, int offset)
		{
			// The buffer is rebuilt when any field was changed or when __extraFixedBytes exists.
			// Otherwise the original bytes are still an exact encoding and are copied unchanged.
			if (__extraFixedBytes != null || __tracker.IsDirty)
			{
				int basePosition = offset;
				// Reserves the header before any field data: 4 bytes of size, 4 bytes of last
				// index and 20 offset slots for indices 0..19 at 4 bytes each, 4 + 4 + 80 = 88.
				// Adding a field means raising this by 4.
				offset += 88;
				// Fields must be written in ascending index order. Each call records the field's
				// position in its header slot relative to basePosition, writes the data at offset
				// and returns the bytes used, so each offset builds on the previous step.
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePosition, offset, 0, ref _id);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePosition, offset, 1, ref _type);
				// Fixed fields take their bytes from __extraFixedBytes or the original buffer
				// through the tracker, so values set through the properties are included.
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, basePosition, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, basePosition, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePosition, offset, 4, ref _dataId);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, basePosition, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, basePosition, offset, 6, ref _consumableList);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, basePosition, offset, 7, ref _itemList);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, basePosition, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, basePosition, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, basePosition, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, basePosition, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, basePosition, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, basePosition, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, basePosition, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, basePosition, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<float>>(ref targetBytes, basePosition, offset, 16, ref _consumableChances);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<float>>(ref targetBytes, basePosition, offset, 17, ref _itemChances);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, basePosition, offset, 18, ref _modifierList);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<float>>(ref targetBytes, basePosition, offset, 19, ref _modifierChances);
				// Writes the total length and last index 19 into the reserved header and returns
				// the byte count. Nothing after this adds to the object.
				return ObjectSegmentHelper.WriteSize(ref targetBytes, basePosition, offset, 19);
			}
			else
			{
				// The unchanged path writes the stored bytes as they are, header included, and
				// returns their length.
				return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}

	}


	///<summary>class Model.Game.CfgRewardVal</summary>
	public class CfgRewardValFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.CfgRewardVal>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
		public override int? GetLength()
		{
			// Null means the length is variable, so callers must take the size from Serialize or
			// Deserialize rather than assume a fixed width.
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgRewardVal value)
		{
			// A value that is already a segment serializes itself. This lets an unmodified
			// deserialized object take its direct-copy path instead of being re-encoded.
			var ___zfSegment = value as IZeroFormatterSegment;
			if (___zfSegment != null)
			{
				return ___zfSegment.Serialize(ref bytes, offset);
			}
			else if (value == null)
			{
				// Null is encoded as a lone size of -1, 4 bytes in total. Deserialize checks for
				// exactly this marker.
				BinaryUtil.WriteInt32(ref bytes, offset, -1);
				return 4;
			}
			int startOffset = offset;
			// The header holds size, last index and offsets for indices 0..6: 4 + 4 + 7 × 4 = 36
			// bytes.
			offset += 36;
			// Each call writes one field through the resolver's formatter for its type and fills
			// that index's offset slot. Index order must match the segment class, or reads would
			// land on the wrong field.
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
			// The dictionary at index 6 is variable-length. It is the last field, so 6 is also the
			// last index written below.
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, Dictionary<global::Model.VarType, double>>(ref bytes, startOffset, offset, 6, value.vals);
			// Fills the header at startOffset with the final length and last index 6, then returns
			// the number of bytes written.
			return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 6);
		}

		public override global::Model.Game.CfgRewardVal Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
		{
			// The first int32 is either the object's total length or the -1 null marker written by
			// Serialize.
			byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
			if (byteSize == -1)
			{
				// A null entry occupies only its 4-byte marker, so byteSize is reset from -1 to 4
				// and the caller advances by 4.
				byteSize = 4; return null;
			}
			// No fields are decoded here. The result is a segment over the same array that reads
			// each field when it is first accessed, so later writes to that array region show
			// through it.
			return new global::ZeroFormatter.DynamicObjectSegments.Model.Game.CfgRewardValObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
		}
	}
	///<summary>class Model.Game.CfgRewardVal</summary>
	public class CfgRewardValObjectSegment<TTypeResolver> : global::Model.Game.CfgRewardVal, IZeroFormatterSegment
		where TTypeResolver : ITypeResolver, new()
	{
		readonly ArraySegment<byte> __originalBytes;
		readonly DirtyTracker __tracker;

		readonly int __binaryLastIndex;

		readonly byte[] __extraFixedBytes;

		static readonly int[] __elementSizes = new int[]{0,0,12,1,0,4,0};

		CacheSegment<TTypeResolver, string> _id;
		CacheSegment<TTypeResolver, string> _type;
		CacheSegment<TTypeResolver, string> _dataId;
		CacheSegment<TTypeResolver, Dictionary<global::Model.VarType, double>> _vals;

		public CfgRewardValObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
		{
			var originalBytesArray = originalBytes.Array;
			__originalBytes = originalBytes;
			// As in the reward bundle segment, this child tracker is shared by all cache segments
			// and fixed setters of this object.
			__tracker = dirtyTracker = dirtyTracker.CreateChild();
			// Reads the highest index actually present in the buffer, which can differ from 6 for
			// data written with a different field set.
			__binaryLastIndex = BinaryUtil.ReadInt32(ref originalBytesArray, originalBytes.Offset + 4);
			// The sizes table has 7 entries for indices 0..6: 2, 3 and 5 are fixed at 12, 1 and 4
			// bytes. A non-null result forces Serialize to rebuild.
			__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 6, __elementSizes);
			this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
			this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
			this._dataId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
			// The dictionary at index 6 is cached like the strings, because its size in
			// __elementSizes is 0.
			this._vals = new CacheSegment<TTypeResolver, Dictionary<global::Model.VarType, double>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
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
		public override DateTime updatedAt
		{
			get
			{
				// Index 2 is a fixed 12-byte DateTime slot, decoded on each read.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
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
				// Index 5 is a 4-byte slot shared by getter and setter.
				return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
			}
			set
			{
				ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
			}
		}
		public override Dictionary<global::Model.VarType, double> vals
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

		public bool CanDirectCopy()
		{
			// Mirrors the bundle segment: it reflects only the tracker, not __extraFixedBytes.
			return !__tracker.IsDirty;
		}

		public ArraySegment<byte> GetBufferReference()
		{
			return __originalBytes;
		}

		public int Serialize(ref byte[] targetBytes, int offset)
		{
			// The same rebuild-or-copy choice as the bundle segment, with the header sized for
			// seven indices.
			if (__extraFixedBytes != null || __tracker.IsDirty)
			{
				int basePosition = offset;
				// 4 + 4 + 7 × 4 = 36, the same header size CfgRewardValFormatter reserves, so both
				// paths produce one layout.
				offset += 36;
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePosition, offset, 0, ref _id);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePosition, offset, 1, ref _type);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, DateTime>(ref targetBytes, basePosition, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, basePosition, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, basePosition, offset, 4, ref _dataId);
				offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, basePosition, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
				// The dictionary goes last, matching the order CfgRewardValFormatter uses for
				// index 6.
				offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, Dictionary<global::Model.VarType, double>>(ref targetBytes, basePosition, offset, 6, ref _vals);
				return ObjectSegmentHelper.WriteSize(ref targetBytes, basePosition, offset, 6);
			}
			else
			{
				// The stored bytes still encode every field, so they are copied whole.
				return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
			}
		}

	}


	///<summary>class Model.Game.CfgServer</summary>
	public class CfgServerFormatter<TTypeResolver> : global::ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Game.CfgServer>
		where TTypeResolver : global::ZeroFormatter.Formatters.ITypeResolver, new()
	{
		public override int? GetLength()
		{
			// CfgServer is variable-length, like the other formatters here.
			return null;
		}

		public override int Serialize(ref byte[] bytes, int offset, global::Model.Game.CfgServer value)
		{
			// An object that came from Deserialize serializes through its own segment logic.
			var ___zfSegment = value as IZeroFormatterSegment;
			if (___zfSegment != null)
			{
				return ___zfSegment.Serialize(ref bytes, offset);
			}
			else if (value == null)
			{
				// The same -1 null marker that Deserialize below turns back into null.
				BinaryUtil.WriteInt32(ref bytes, offset, -1);
				return 4;
			}
			int startOffset = offset;
			// Nine indices, 0..8, give 4 + 4 + 9 × 4 = 44 header bytes before the first field's
			// data.
			offset += 44;
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
			// Indices 6 to 8 follow the same shared fields 0..5 as the other models, and the order
			// sets where each offset slot points.
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6, value.name);
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 7, value.cfgVer);
			// The enum is written by whatever formatter the resolver supplies for
			// global::Model.ServerStatus.
			offset += ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.ServerStatus>(ref bytes, startOffset, offset, 8, value.status);
			// Writes the length and last index 8 into the header and returns the bytes written.
			return ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 8);
		}

		public override global::Model.Game.CfgServer Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
		{
			// Reads the length prefix, where -1 stands for null.
			byteSize = BinaryUtil.ReadInt32(ref bytes, offset);
			if (byteSize == -1)
			{
				byteSize = 4; return null;
			}
			// Wraps the byteSize bytes at offset without decoding them; the returned segment reads
			// fields lazily from the shared array.
			return new global::ZeroFormatter.DynamicObjectSegments.Model.Game.CfgServerObjectSegment<TTypeResolver>(tracker, new ArraySegment<byte>(bytes, offset, byteSize));
		}
	}

}
