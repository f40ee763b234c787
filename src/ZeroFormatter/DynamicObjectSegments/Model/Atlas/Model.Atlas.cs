/*
 * Converts three model types to and from a length-prefixed binary layout, and reading does not
 * decode fields up front. Each formatter's Serialize writes either a -1 null marker or a fixed
 * header followed by every property in ascending index order. Its Deserialize turns the leading
 * size into either null or a segment object over the same byte array, and that segment subclasses
 * the model. Segments keep variable-length properties in cache segments and read fixed-length ones
 * from the buffer on each access, with every accessor sharing one child dirty tracker. When such a
 * segment is serialized again, it copies its original bytes unchanged unless it is dirty or holds
 * extra fixed bytes, in which case it rebuilds the layout field by field.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    /// <summary>
    /// Formatter for UsrPlanets that writes seven properties at indices 0 through 6 and reads them
    /// back as a UsrPlanetsObjectSegment rather than a plain UsrPlanets.
    /// </summary>
    public class UsrPlanetsFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.UsrPlanets>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrPlanetsFormatter()
        {
        }

        /// <summary>
        /// Returning null marks the encoding as variable length, since the size depends on the
        /// strings and the dictionary being written.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }

        /// <summary>
        /// Returns the number of bytes written starting at offset, so a caller can advance its own
        /// offset by the result; bytes is passed by ref so helpers can replace the array with a
        /// larger one.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.UsrPlanets value)
        {
            // A value that came from Deserialize is already a segment over its own bytes, so it
            // serializes itself and may copy those bytes directly instead of re-encoding.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // Null becomes a single Int32 of -1 and takes exactly 4 bytes; Deserialize checks for
            // this same marker.
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            // startOffset is kept because each field helper needs the object's start in order to
            // fill in the header while offset moves past the field data.
            var startOffset = offset;
            // Skips past the header: 8 bytes for the size and last-index Int32s, which the reader
            // finds at offset and offset + 4, plus 4 bytes for each of the seven indices 0..6, so
            // 8 + 7 * 4 = 36. Adding a property means raising this count.
            offset += 36;
            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id); // 0
            }
            { // 1
                // Every property goes through the same helper with its index, and the indices must
                // match the ones the segment passes to GetSegment and GetFixedProperty, or reads
                // land on the wrong field.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            }
            { // 2
                // The DateTime at index 2 uses the same call as the strings; the segment treats it
                // as a fixed-length field of 12 bytes in __elementSizes.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            }
            { // 3
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            }
            { // 4
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            }
            { // 5
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.serverId);
            }
            { // 6
                // The dictionary at index 6 is the last field, and its index is the one passed to
                // WriteSize below.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>>(ref bytes, startOffset, offset, 6, value.planets);
            }

            // Finishes the header using the final offset and the highest index, 6; the result is
            // what this method returns as the total byte count.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 6);
        }

        /// <summary>
        /// Wraps the bytes without reading any property, and byteSize tells the caller how far to
        /// advance past this object.
        /// </summary>
        public override global::Model.Atlas.UsrPlanets Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading Int32 is the object's total length including the header, or -1 for null.
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // For null only the 4-byte marker was consumed, so byteSize is reset from -1 to 4
                // to keep the caller's offset arithmetic right.
                byteSize = 4;
                return null;
            }

            // For example, if byteSize reads 120, the segment covers bytes[offset] through
            // bytes[offset + 119] of the same array, with no copying, and decodes fields only when
            // they are accessed.
            return new ZeroFormatter.DynamicObjectSegments.Model.Atlas.UsrPlanetsObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Lazy UsrPlanets view over serialized bytes; each overridden property reads from the shared
    /// buffer or a cache segment, and writes are recorded on __tracker so Serialize knows whether
    /// the original bytes can be reused.
    /// </summary>
    public class UsrPlanetsObjectSegment<TTypeResolver> : global::Model.Atlas.UsrPlanets, ZeroFormatter.Segments.IZeroFormatterSegment
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The exact slice this object was read from, header included; it is returned by
        /// GetBufferReference and copied whole on the direct-copy path.
        /// </summary>
        readonly System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// A child of the tracker handed to the constructor, shared by every cache segment and
        /// fixed-property call here; its IsDirty decides between copying and rebuilding.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest property index present in the stored data, read from the header; it is passed to
        /// every helper so they know which indices exist in the buffer.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes, given to every fixed getter, setter and serializer;
        /// whenever it is non-null, Serialize always takes the rebuild path.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Byte size of each property by index: 12 at the DateTime indices 2 and 4, 1 at the bool
        /// index 3, and 0 at the string and dictionary indices, whose values live in cache segments
        /// instead.
        /// </summary>
        static readonly int[] __elementSizes = new int[]
        {
            0, 0, 12, 1, 12, 0, 0
        };
    
        /// <summary>
        /// Only the variable-length properties (indices 0, 1, 5 and 6) get cache segments; the
        /// fixed-length ones are decoded from the buffer on every access.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _serverId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>> _planets;

        /// <summary>
        /// Must receive a slice that starts at the object's size prefix, as Deserialize creates it,
        /// because the last index is read at Offset + 4.
        /// </summary>
        public UsrPlanetsObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            // Copied to a local because ReadInt32 takes the array by ref, and a property such as
            // ArraySegment.Array cannot be passed by ref.
            var parentBytes = originalBytes.Array;
            __originalBytes = originalBytes;
            // Creating a child tracker first matters: all cache segments built below receive this
            // same __tracker.
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Reads the second header Int32, which is the highest index written by WriteSize when
            // these bytes were produced.
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref parentBytes, originalBytes.Offset + 4);
            // Compares the stored last index with this type's own last index, 6, using the fixed
            // sizes above; this must run before any fixed property is read, since every accessor
            // uses the result.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 6, __elementSizes);

            // id:string
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));

            // type:string
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));

            // serverId:string
            _serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));

            // planets:Dictionary`2
            _planets = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
        }

    
        /// <summary>
        /// Reads and writes go through the cache segment built from index 0, so repeat reads use
        /// that segment rather than re-reading the buffer directly.
        /// </summary>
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
        /// <summary>
        /// Each get decodes the DateTime at index 2 from __originalBytes or __extraFixedBytes; each
        /// set goes through the helper with __tracker, the same tracker whose IsDirty state
        /// Serialize checks.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime createdAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string serverId
        {
            get
            {
                return _serverId.Value;
            }
            set
            {
                _serverId.Value = value;
            }
        }
        /// <summary>
        /// Returns the cache segment's dictionary; changes made inside the returned dictionary do
        /// not pass through this setter.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet> planets
        {
            get
            {
                return _planets.Value;
            }
            set
            {
                _planets.Value = value;
            }
        }

        /// <summary>
        /// True while nothing has been written through this object's tracker, so its original bytes
        /// can be reused as they are.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the slice this object reads from, which shares the original array rather than a
        /// copy.
        /// </summary>
        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the byte count written at offset, either by copying the original slice or by
        /// encoding all seven fields again.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilding is needed when any property was set (tracker dirty) or when extra fixed
            // bytes exist, because in either case the stored slice no longer matches what the
            // properties return.
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 36-byte header as the formatter writes (8 + 7 * 4); the field calls below
                // must keep ascending index order because each one writes at the running offset.
                offset += 36;
                // Cache-backed fields are passed by ref along with their index, so the helper
                // works on the field itself rather than a copy.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id); // 0
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type); // 1
                // Fixed-length fields are re-encoded from __originalBytes or __extraFixedBytes
                // with the same index and last-index information the getters use.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 2
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 3
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 4
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _serverId); // 5
                // Index 6 is the highest index and must match the value passed to WriteSize on the
                // next line.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<string, global::Model.Atlas.UsrPlanet>>(ref targetBytes, startOffset, offset, 6, ref _planets); // 6

                // Completes the header using the final offset and the last index, 6; the returned
                // size becomes this method's result.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 6);
            }
            else
            {
                // Unchanged data is copied from __originalBytes as a single block, header
                // included, with no per-field encoding.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    /// <summary>
    /// Formatter for UsrSchedule, with fifteen properties at indices 0 through 14, read back as a
    /// UsrScheduleObjectSegment.
    /// </summary>
    public class UsrScheduleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.UsrSchedule>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrScheduleFormatter()
        {
        }

        /// <summary>
        /// Null again means variable length, because the strings and the string array vary in size.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.UsrSchedule value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // Header size is 8 bytes for the size and last index plus 4 bytes for each of the
            // fifteen indices 0..14: 8 + 15 * 4 = 68.
            offset += 68;
            {
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id); // 0
            }
            { // 1
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            }
            { // 2
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            }
            { // 3
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            }
            { // 4
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            }
            { // 5
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5, value.serverId);
            }
            { // 6
                // The string array at index 6 is variable length, and the segment keeps it in a
                // cache segment instead of reading it from the buffer.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string[]>(ref bytes, startOffset, offset, 6, value.planetIds);
            }
            { // 7
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 7, value.cycleStartAt);
            }
            { // 8
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 8, value.cycleEndAt);
            }
            { // 9
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 9, value.noticeAt);
            }
            { // 10
                // rankStatus at index 10 is the only field with a 4-byte entry in the segment's
                // __elementSizes; the other fixed fields are DateTimes of 12 bytes and one bool of
                // 1 byte.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.EventStatus>(ref bytes, startOffset, offset, 10, value.rankStatus);
            }
            { // 11
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 11, value.rankStartAt);
            }
            { // 12
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 12, value.rankEndAt);
            }
            { // 13
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 13, value.buffExpiredAt);
            }
            { // 14
                // Index 14 is the last field, and that index must also be the one passed to
                // WriteSize.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 14, value.cfgScheduleId);
            }

            // Finishes the header with the highest index, 14, and returns the total bytes written
            // from startOffset.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 14);
        }

        /// <summary>
        /// The leading Int32 either is -1 (null, 4 bytes consumed) or gives the full object length,
        /// and that length bounds the segment slice.
        /// </summary>
        public override global::Model.Atlas.UsrSchedule Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // No field is decoded here; the segment reads fields from the shared array when they
            // are accessed.
            return new ZeroFormatter.DynamicObjectSegments.Model.Atlas.UsrScheduleObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    /// <summary>
    /// Lazy UsrSchedule view over serialized bytes, built like the UsrPlanets segment but with
    /// fifteen indices and ten fixed-length fields.
    /// </summary>
    public class UsrScheduleObjectSegment<TTypeResolver> : global::Model.Atlas.UsrSchedule, ZeroFormatter.Segments.IZeroFormatterSegment
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Sizes by index: 0 for the strings and string array (0, 1, 5, 6, 14), 12 for the
        /// DateTimes, 1 for the bool at index 3 and 4 for rankStatus at index 10.
        /// </summary>
        static readonly int[] __elementSizes = new int[]
        {
            0, 0, 12, 1, 12, 0, 0, 12, 12, 12, 4, 12, 12, 12, 0
        };
    
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _serverId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]> _planetIds;
        /// <summary>
        /// Indices 0, 1, 5, 6 and 14 are the variable-length ones; indices 2–4 and 7–13 are read
        /// through GetFixedProperty instead.
        /// </summary>
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _cfgScheduleId;

        /// <summary>
        /// Expects a slice that starts at the size prefix; the last index is read at Offset + 4 and
        /// the tracker becomes a child of the one passed in.
        /// </summary>
        public UsrScheduleObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var parentBytes = originalBytes.Array;
            __originalBytes = originalBytes;
            __tracker = dirtyTracker = dirtyTracker.CreateChild();
            __binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref parentBytes, originalBytes.Offset + 4);
            // Passes this type's last index, 14, with the fixed sizes; the result is shared by
            // every fixed accessor and decides whether Serialize can copy.
            __extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 14, __elementSizes);

            // id:string
            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));

            // type:string
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));

            // serverId:string
            _serverId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));

            // planetIds:String[]
            _planetIds = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string[]>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));

            // cfgScheduleId:string
            _cfgScheduleId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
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
        public override global::System.DateTime updatedAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime createdAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string serverId
        {
            get
            {
                return _serverId.Value;
            }
            set
            {
                _serverId.Value = value;
            }
        }
        /// <summary>
        /// The array comes from the index-6 cache segment; changing its elements does not go
        /// through the setter.
        /// </summary>
        public override string[] planetIds
        {
            get
            {
                return _planetIds.Value;
            }
            set
            {
                _planetIds.Value = value;
            }
        }
        public override global::System.DateTime cycleStartAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 7, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime cycleEndAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 8, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime noticeAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 9, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// rankStatus is read and written as a fixed 4-byte value at index 10, decoded on every get
        /// rather than cached.
        /// </summary>
        public override global::Model.EventStatus rankStatus
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.EventStatus>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.EventStatus>(__originalBytes, 10, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime rankStartAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime rankEndAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::System.DateTime buffExpiredAt
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        /// <summary>
        /// The last variable-length field, index 14, is backed by the cache segment built last in
        /// the constructor.
        /// </summary>
        public override string cfgScheduleId
        {
            get
            {
                return _cfgScheduleId.Value;
            }
            set
            {
                _cfgScheduleId.Value = value;
            }
        }

        /// <summary>
        /// Reports only whether any write reached this object's tracker.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        public System.ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Returns the bytes written: a full re-encoding when forced by extra fixed bytes or a
        /// dirty tracker, otherwise a direct copy of the original slice.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // Same 68-byte header as the formatter uses; the fifteen field calls below run in
                // index order and each advances offset by what it wrote.
                offset += 68;
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id); // 0
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type); // 1
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 2
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 3
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 4
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _serverId); // 5
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string[]>(ref targetBytes, startOffset, offset, 6, ref _planetIds); // 6
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 7, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 7
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 8
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 9
                // Index 10 is re-encoded as a fixed-length field with 4 bytes reserved in
                // __elementSizes, as the getter reads it.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.EventStatus>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 10
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 11
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 12
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker); // 13
                // The final field is index 14; a field added after it would need a new index and a
                // larger header.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 14, ref _cfgScheduleId); // 14

                // Writes the header using the last index, 14, and returns the total size measured
                // from startOffset.
                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 14);
            }
            else
            {
                // With no writes and no extra fixed bytes, the stored bytes already encode every
                // property, so they are copied unchanged.
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}

namespace ZeroFormatter.DynamicObjectSegments.Model.Atlas
{
    /// <summary>
    /// Formatter for UsrStageInfo with four properties at indices 0 through 3, read back as a
    /// UsrStageInfoObjectSegment.
    /// </summary>
    public class UsrStageInfoFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Atlas.UsrStageInfo>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public UsrStageInfoFormatter()
        {
        }

        /// <summary>
        /// Variable length, since the two strings vary in size.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }

        /// <summary>
        /// Same sequence as the other formatters: an existing segment serializes itself, null
        /// becomes -1, and anything else gets a header followed by its fields.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Atlas.UsrStageInfo value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            // A UsrStageInfo produced by Deserialize takes this path and controls its own
            // encoding.
            if (segment != null) return segment.Serialize(ref bytes, offset);
            if (value == null)
            {
                // The null marker is a single Int32 of -1, 4 bytes in total.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            var startOffset = offset;
            // 8 bytes for the size and last index plus 4 bytes for each of the four indices 0..3:
            // 8 + 4 * 4 = 24.
            offset += 24;
            { // 0
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.usrGameAccountId);
            }
            { // 1
                // fleetType at index 1 goes through the same helper as the strings; the field type
                // decides how it is written.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.FleetType>(ref bytes, startOffset, offset, 1, value.fleetType);
            }
            { // 2
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 2, value.usrStageId);
            }
            { // 3
                // power at index 3 is the last field and must agree with the index passed to
                // WriteSize.
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 3, value.power);
            }

            // Completes the header with the highest index, 3, and returns the total bytes written.
            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 3);
        }

        /// <summary>
        /// Reads only the size prefix and either returns null or wraps the slice without decoding
        /// any field.
        /// </summary>
        public override global::Model.Atlas.UsrStageInfo Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            // -1 marks null; byteSize becomes 4 so the caller advances only past the marker.
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            // The segment shares the caller's array over bytes[offset] through bytes[offset +
            // byteSize - 1].
            return new ZeroFormatter.DynamicObjectSegments.Model.Atlas.UsrStageInfoObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
