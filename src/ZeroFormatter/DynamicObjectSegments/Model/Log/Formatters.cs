/*
 * Converts Model.Log.UsrPvp and Model.Log.UsrScore objects to and from a ZeroFormatter binary
 * layout, and gives buffer-backed views of stored objects. Each formatter writes a header of total
 * size, last field index and one offset slot per field, then the fields in index order. Reading
 * does not copy values out: it wraps the object's byte range in an object segment that subclasses
 * the model type. The segment reads fixed-size properties through helpers on each access, keeps
 * string fields in cache wrappers, and shares one child DirtyTracker with them. When writing a
 * segment back, it copies its original bytes if nothing is recorded as changed and no extra fixed
 * storage exists; otherwise it rebuilds the layout using the same field indices as the formatter.
 */
using System;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Segments;
using ZeroFormatter.Internal;

#pragma warning disable 219
#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace ZeroFormatter.DynamicObjectSegments.Model.Log
{
    /// <summary>
    /// Formatter for UsrPvp. Its field indices 0 to 16 must stay in step with UsrPvpObjectSegment,
    /// which reads the same header slots. If an index or type changes in one place and not the
    /// other, stored data decodes into the wrong property.
    /// </summary>
    public class UsrPvpFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Log.UsrPvp>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        /// <summary>
        /// Holds no state; each call works only on the arguments it receives, so one instance can
        /// serve any number of objects.
        /// </summary>
        public UsrPvpFormatter()
        {
        }
        
        
        public override global::System.Nullable<int> GetLength()
        {
            // Null marks the encoded size as variable, because string fields and the null marker
            // give payloads of different lengths. Callers must rely on the size returned by
            // Serialize or read by Deserialize.
            return null;
        }
        
        /// <summary>
        /// Writes value at offset and returns the number of bytes written. bytes is passed by ref
        /// so the writing helpers may hand back a different array.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Log.UsrPvp value)
        {
            // An object that came from Deserialize is already a segment over encoded bytes. It
            // serializes itself and can copy those bytes unchanged instead of being rebuilt field
            // by field here.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // A null object is encoded as the single Int32 -1 in the size slot, so exactly 4 bytes
            // are used. Deserialize tests for this same marker.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            
            // startOffset stays at the object's first byte. Each field position stored in the
            // header is tied to it, and WriteSize later fills the size slot there.
            var startOffset = offset;
            // Skips the header before writing any field: 4 bytes of total size, 4 bytes of last
            // index, and 17 four-byte offset slots for indices 0 to 16, so 8 + 17 × 4 = 76.
            offset += 76;
            
            // Each call writes one property at offset, records it in the header slot for the given
            // index, and returns the bytes used so offset moves past it. The calls run in rising
            // index order, so the data follows the header in slot order.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0,  value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1,  value.type);
            // The DateTime fields at indices 2 and 4 take 12 bytes each, matching the segment's
            // size table, which the getters rely on when reading them back.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5,  value.usrGameAccountId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6,  value.name);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7,  value.currentPlanetId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 8, value.isAttacker);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 9, value.win);
            // fleetType is written through the resolver's formatter for Model.FleetType. The
            // segment's size table reserves 4 bytes for it, the same as the int fields that
            // follow.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.FleetType>(ref bytes, startOffset, offset, 10, value.fleetType);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.stagePower);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 12, value.opponentPower);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 13, value.scoreAdded);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 14, value.scoreOri);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 15, value.scoreNew);
            // Index 16 is the last slot reserved in the header. WriteSize below is given the same
            // 16, so the stored last index matches the 17 slots.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 16,  value.opponentId);
            
            // Stores the length offset - startOffset and the last index 16 in the first 8 header
            // bytes and returns that length. The fixed fields alone add 12 + 1 + 12 + 1 + 1 + 4 ×
            // 6 = 51 bytes, so a non-null UsrPvp takes at least 76 + 51 = 127 bytes plus whatever
            // its six string fields need.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 16);
        }
        
        /// <summary>
        /// Reads an object at offset without copying its fields. byteSize is both the out value
        /// telling the caller how far to advance and the length of the slice given to the segment.
        /// </summary>
        public override global::Model.Log.UsrPvp Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading Int32 is the total size written by WriteSize, or -1 for a null object.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Reset to 4 so the caller skips exactly the marker; left at -1, the caller would
                // move its position back by one.
                byteSize = 4;
                return null;
            }
            
            // ArraySegment refers to bytes without copying them, so the view reads from the
            // caller's array. The tracker passed in becomes the parent of the segment's own
            // tracker.
            return new UsrPvpObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
    
    /// <summary>
    /// View of one encoded UsrPvp that overrides the 17 properties written by the formatter, so
    /// code holding a UsrPvp can use it like the plain model while values come from the byte slice.
    /// </summary>
    public class UsrPvpObjectSegment<TTypeResolver> : global::Model.Log.UsrPvp, global::ZeroFormatter.Segments.IZeroFormatterSegment
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The whole encoded object, header included. Header offsets are read against its start,
        /// and DirectCopyAll copies it unchanged.
        /// </summary>
        readonly global::System.ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child of the tracker passed to Deserialize, shared by every cache wrapper and
        /// fixed-property helper call of this object. Its IsDirty state decides between a direct
        /// copy and a rebuild.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Last field index stored in the data's header. Data written with fewer fields has a value
        /// below 16.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Built from __binaryLastIndex and the size table for fixed fields beyond what the stored
        /// data holds. Whenever it is non-null, Serialize rebuilds instead of copying, because the
        /// original bytes lack those fields.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// Byte size of each field by index, with 0 for variable-length strings: 12 for each
        /// DateTime, 1 for each bool, 4 for fleetType and the int fields. The order must match the
        /// indices in both Serialize methods and in the property accessors.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 1, 1, 4, 4, 4, 4, 4, 4, 0 };
        /// <summary>
        /// String fields are kept in cache wrappers built from their slices. The fixed-size fields
        /// have no C# field at all and go through ObjectSegmentHelper on each access.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _usrGameAccountId;
        CacheSegment<TTypeResolver, string> _name;
        CacheSegment<TTypeResolver, string> _currentPlanetId;
        CacheSegment<TTypeResolver, string> _opponentId;



        /// <summary>
        /// Sets up the view in a fixed order: buffer and child tracker first, because the
        /// last-index read, the extra bytes and the wrappers below all use them.
        /// </summary>
        public UsrPvpObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // Uses a child of the caller's tracker, so the state recorded for this object is held
            // apart from the one passed in.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The last index sits right after the 4-byte size. originalBytes.Offset is added
            // because the slice may begin anywhere in the array.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Passes 16, the highest index this type defines, together with the size table, so the
            // helper can compare it with the stored last index.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 16, global::ZeroFormatter.DynamicObjectSegments.Model.Log.UsrPvpObjectSegment<TTypeResolver>.__elementSizes);
            
            // Each wrapper gets the slice for its index from the header offsets. Indices 0, 1, 5,
            // 6, 7 and 16 are the string fields, matching the zeros in __elementSizes.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._currentPlanetId = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._opponentId = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
            
        }
        
        /// <summary>
        /// Both get and set go through the cache wrapper rather than the buffer. Serialize hands
        /// this wrapper to SerializeCacheSegment at index 0.
        /// </summary>
        public override string id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                this._id.Value = value;
                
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
                this._type.Value = value;
                
            }
            
        }
        /// <summary>
        /// No C# field backs this property. The getter and setter pass index 2 and the same buffers
        /// to the helpers, so the 12-byte value lives in __originalBytes or __extraFixedBytes, and
        /// __tracker goes along with both calls.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// Same pattern as updatedAt, for a 1-byte bool at index 3. The index must equal the one
        /// the formatter wrote this property to.
        /// </summary>
        public override bool deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// 12-byte DateTime at index 4, read and written through the same helpers and buffers as
        /// updatedAt.
        /// </summary>
        public override global::System.DateTime createdAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// String field at index 5, held in its wrapper like id.
        /// </summary>
        public override string usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }
            set
            {
                this._usrGameAccountId.Value = value;
                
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
                this._name.Value = value;
                
            }
            
        }
        public override string currentPlanetId
        {
            get
            {
                return _currentPlanetId.Value;
            }
            set
            {
                this._currentPlanetId.Value = value;
                
            }
            
        }
        /// <summary>
        /// isAttacker and win at indices 8 and 9 are 1-byte bools. In UsrScore these indices hold
        /// activity and scoreAdded, so the two layouts cannot be read with each other's segment.
        /// </summary>
        public override bool isAttacker
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 8, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 8, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override bool win
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 9, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 9, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// 4-byte fleetType at index 10, read and written through the resolver's formatter for
        /// Model.FleetType.
        /// </summary>
        public override global::Model.FleetType fleetType
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 10, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.FleetType>(__originalBytes, 10, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// stagePower and opponentPower use indices 11 and 12, 4 bytes each.
        /// </summary>
        public override int stagePower
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override int opponentPower
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 12, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// scoreAdded, scoreOri and scoreNew use indices 13 to 15 here, but 9 to 11 in UsrScore.
        /// </summary>
        public override int scoreAdded
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 13, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 13, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override int scoreOri
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 14, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 14, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override int scoreNew
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 15, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 15, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// opponentId is the string at index 16, the last slot of the header.
        /// </summary>
        public override string opponentId
        {
            get
            {
                return _opponentId.Value;
            }
            set
            {
                this._opponentId.Value = value;
                
            }
            
        }

        /// <summary>
        /// Reports only the tracker state. Serialize also rebuilds when __extraFixedBytes is set.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the slice itself, so the caller sees the same array this view reads from.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this object at offset into targetBytes and returns its byte length, as the
        /// formatter's Serialize does.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds when a change is recorded or when the stored data lacked fields that got
            // extra storage; a plain copy would leave those out.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                offset += 76;
                
                // String fields go through SerializeCacheSegment with the wrapper passed by ref.
                // Fixed fields go through SerializeFixedLength, which is given the original slice,
                // the extra bytes and the last index for the same field index.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _usrGameAccountId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _name);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _currentPlanetId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 8, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.FleetType>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Index 16 ends the field list, in the same order the formatter uses.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 16, ref _opponentId);
                
                // Fills the total size and last index 16 into the header at startOffset and
                // returns the length.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 16);
            }
            else
            {
                // Nothing is recorded as changed and no extra storage exists, so the original
                // slice, header included, is copied and its length returned. The header stays
                // valid after the move because it is read against the object's start.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
namespace ZeroFormatter.DynamicObjectSegments.Model.Log
{
    /// <summary>
    /// Formatter for UsrScore, with 12 fields at indices 0 to 11 that must match
    /// UsrScoreObjectSegment. Indices 0 to 7 carry the same property names and types as in UsrPvp.
    /// </summary>
    public class UsrScoreFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Model.Log.UsrScore>
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        
        public UsrScoreFormatter()
        {
        }
        
        
        /// <summary>
        /// Variable size, for the same reasons as UsrPvpFormatter.GetLength.
        /// </summary>
        public override global::System.Nullable<int> GetLength()
        {
            return null;
        }
        
        /// <summary>
        /// Follows the same steps as UsrPvpFormatter.Serialize, with a smaller header and a
        /// different field list.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Log.UsrScore value)
        {
            // A UsrScore from Deserialize serializes itself and may copy its bytes unchanged.
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null) return segment.Serialize(ref bytes, offset);
            // Null becomes the 4-byte -1 marker.
            if (value == null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }
            
            var startOffset = offset;
            // Header is 4 + 4 + 12 × 4 = 56 bytes for indices 0 to 11.
            offset += 56;
            
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0,  value.id);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1,  value.type);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 5,  value.usrGameAccountId);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 6,  value.name);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 7,  value.currentPlanetId);
            // activity is a string at index 8, so it takes variable space, unlike the bool at
            // index 8 in UsrPvp.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8,  value.activity);
            // The three int scores take 4 bytes each. With the two DateTime and one bool fields,
            // the fixed fields total 12 + 1 + 12 + 4 × 3 = 37, so a non-null UsrScore is at least
            // 56 + 37 = 93 bytes plus its six string fields.
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 9, value.scoreAdded);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 10, value.scoreOri);
            offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 11, value.scoreNew);
            
            // Last index 11 matches the 12 slots reserved above.
            return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 11);
        }
        
        /// <summary>
        /// Returns a view over the encoded bytes, with byteSize telling the caller how far to
        /// advance.
        /// </summary>
        public override global::Model.Log.UsrScore Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The leading Int32 is the total size, or -1 for null.
            byteSize = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                // Reset from -1 to 4 so the caller moves past the marker.
                byteSize = 4;
                return null;
            }
            
            // The slice covers the whole object, header included, as the segment's constructor
            // expects.
            return new UsrScoreObjectSegment<TTypeResolver>(tracker, new global::System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
    
    /// <summary>
    /// View of one encoded UsrScore that overrides the 12 properties written by UsrScoreFormatter.
    /// </summary>
    public class UsrScoreObjectSegment<TTypeResolver> : global::Model.Log.UsrScore, global::ZeroFormatter.Segments.IZeroFormatterSegment
         where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        readonly global::System.ArraySegment<byte> __originalBytes;
        readonly DirtyTracker __tracker;
        readonly int __binaryLastIndex;
        /// <summary>
        /// Non-null when the stored data lacks fixed fields; Serialize then always rebuilds.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// The zeros at 0, 1, 5, 6, 7 and 8 mark the string fields. The values 12, 1, 12 and the
        /// three 4s are the DateTime, bool and int fields.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 0, 4, 4, 4 };
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _usrGameAccountId;
        CacheSegment<TTypeResolver, string> _name;
        CacheSegment<TTypeResolver, string> _currentPlanetId;
        /// <summary>
        /// The six string fields get wrappers; the fixed fields have none.
        /// </summary>
        CacheSegment<TTypeResolver, string> _activity;



        /// <summary>
        /// Same order as the UsrPvp segment: buffer, child tracker, last index, extra bytes, then
        /// wrappers.
        /// </summary>
        public UsrScoreObjectSegment(DirtyTracker dirtyTracker, global::System.ArraySegment<byte> originalBytes)
        {
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // Last index is read from the 4 bytes after the size.
            this.__binaryLastIndex = global::ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // 11 is the highest index this type defines.
            this.__extraFixedBytes = global::ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(this.__binaryLastIndex, 11, global::ZeroFormatter.DynamicObjectSegments.Model.Log.UsrScoreObjectSegment<TTypeResolver>.__elementSizes);
            
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._usrGameAccountId = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._currentPlanetId = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            // activity uses slot 8, the sixth string wrapper.
            this._activity = new CacheSegment<TTypeResolver, string>(__tracker, global::ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            
        }
        
        public override string id
        {
            get
            {
                return _id.Value;
            }
            set
            {
                this._id.Value = value;
                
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
                this._type.Value = value;
                
            }
            
        }
        /// <summary>
        /// No C# field backs the fixed-size properties. Index 2 here holds the 12-byte value,
        /// either in the slice or in the extra bytes.
        /// </summary>
        public override global::System.DateTime updatedAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 2, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// 1-byte bool at index 3.
        /// </summary>
        public override bool deleted
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 3, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        /// <summary>
        /// 12-byte DateTime at index 4.
        /// </summary>
        public override global::System.DateTime createdAt
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(__originalBytes, 4, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override string usrGameAccountId
        {
            get
            {
                return _usrGameAccountId.Value;
            }
            set
            {
                this._usrGameAccountId.Value = value;
                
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
                this._name.Value = value;
                
            }
            
        }
        public override string currentPlanetId
        {
            get
            {
                return _currentPlanetId.Value;
            }
            set
            {
                this._currentPlanetId.Value = value;
                
            }
            
        }
        /// <summary>
        /// activity goes through its wrapper; Serialize writes it at index 8.
        /// </summary>
        public override string activity
        {
            get
            {
                return _activity.Value;
            }
            set
            {
                this._activity.Value = value;
                
            }
            
        }
        /// <summary>
        /// scoreAdded, scoreOri and scoreNew sit at indices 9, 10 and 11, 4 bytes each.
        /// </summary>
        public override int scoreAdded
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 9, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override int scoreOri
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 10, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }
        public override int scoreNew
        {
            get
            {
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, this.__extraFixedBytes, __tracker);
            }
            set
            {
                global::ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 11, __binaryLastIndex, this.__extraFixedBytes, value, __tracker);
                
            }
            
        }

        /// <summary>
        /// True while the tracker records no change.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !__tracker.IsDirty;
        }

        /// <summary>
        /// The same slice the view reads from, not a copy.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return __originalBytes;
        }

        /// <summary>
        /// Writes this object and returns its length.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // Rebuilds on a recorded change or when extra fixed storage exists; otherwise copies.
            if (this.__extraFixedBytes != null || __tracker.IsDirty)
            {
                var startOffset = offset;
                // 56-byte header for 12 slots.
                offset += 56;
                
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _usrGameAccountId);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _name);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _currentPlanetId);
                // The string at index 8 comes before the three fixed ints, keeping rising index
                // order.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _activity);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 9, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 10, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                // Index 11 is the last field.
                offset += global::ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                
                // Stores size and last index 11, and returns the length.
                return global::ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 11);
            }
            else
            {
                // Copies the unchanged encoded object, header included, and returns its length.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }
}
