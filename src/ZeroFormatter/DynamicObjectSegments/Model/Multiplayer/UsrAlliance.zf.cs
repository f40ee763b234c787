/*
 * Exposes a UsrAlliance whose values stay in a serialized byte buffer, so an object that was not
 * changed can be written back by copying its bytes. Variable-length members (strings, lists,
 * dictionaries) each go through a CacheSegment created in the constructor. Fixed-width members
 * (dates, bools, longs, the int and the language value) are decoded from the buffer by
 * ObjectSegmentHelper on every access, using their index and the static width table. All of these
 * parts report to one child DirtyTracker. Serialize either copies the original buffer whole or
 * rebuilds the object index by index from 0 to 33.
 */
using System;
using System.Collections.Generic;
using ZeroFormatter;
using ZeroFormatter.Formatters;
using ZeroFormatter.Internal;
using ZeroFormatter.Segments;

namespace ZeroFormatter.DynamicObjectSegments.Model.Multiplayer
{
    /// <summary>
    /// Derives from the model type and overrides each property listed below, so callers use it as
    /// an ordinary UsrAlliance. TTypeResolver goes into every helper and cache segment call and
    /// must have a parameterless constructor.
    /// </summary>
    public class UsrAllianceObjectSegment<TTypeResolver> : global::Model.Multiplayer.UsrAlliance, IZeroFormatterSegment
        where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// View of this object's serialized form, with the stored last index at Offset + 4. The
        /// fixed-width getters and setters index into it, and the clean Serialize path copies it
        /// out unchanged.
        /// </summary>
        readonly ArraySegment<byte> __originalBytes;
        /// <summary>
        /// Child of the tracker handed to the constructor. Every CacheSegment and every fixed-width
        /// setter receives this one instance, and its IsDirty flag decides between copying and
        /// rebuilding.
        /// </summary>
        readonly DirtyTracker __tracker;
        /// <summary>
        /// Highest index recorded in the buffer itself, which can differ from 33, the highest index
        /// this class knows. It goes into every segment lookup, every fixed-width access and the
        /// extra-bytes calculation.
        /// </summary>
        readonly int __binaryLastIndex;
        /// <summary>
        /// Result of CreateExtraFixedBytes for the stored last index measured against 33. Every
        /// fixed-width getter and setter receives it, and Serialize rebuilds whenever it is
        /// non-null, even if nothing is dirty.
        /// </summary>
        readonly byte[] __extraFixedBytes;

        /// <summary>
        /// One cache per variable-length member. The fixed-width members (indexes 2-4, 13, 15-22,
        /// 24, 28 and 29) have no field here and are decoded from the buffer on each access.
        /// </summary>
        CacheSegment<TTypeResolver, string> _id;
        CacheSegment<TTypeResolver, string> _type;
        CacheSegment<TTypeResolver, string> _name;
        CacheSegment<TTypeResolver, string> _tag;
        CacheSegment<TTypeResolver, string> _logoCrest;
        CacheSegment<TTypeResolver, string> _logoBase;
        CacheSegment<TTypeResolver, string> _leader;
        CacheSegment<TTypeResolver, List<string>> _officerList;
        CacheSegment<TTypeResolver, List<string>> _memberList;
        CacheSegment<TTypeResolver, List<global::Model.Item.UsrEquipment>> _buffList;
        CacheSegment<TTypeResolver, string> _publicMessage;
        CacheSegment<TTypeResolver, string> _internalMessage;
        CacheSegment<TTypeResolver, string> _serverId;
        CacheSegment<TTypeResolver, List<string>> _joinRequests;
        CacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.UsrVal>> _planetVals;
        CacheSegment<TTypeResolver, List<string>> _usrEntityIds;
        CacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.AllianceHelp>> _buildingHelps;
        CacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.AllianceHelp>> _researchHelps;
        CacheSegment<TTypeResolver, Dictionary<string, int>> _reputations;

        /// <summary>
        /// Records the buffer, reads the stored last index and prepares the extra fixed bytes. It
        /// then wraps each variable-length index in a CacheSegment over the slice that GetSegment
        /// returns for that index.
        /// </summary>
        public UsrAllianceObjectSegment(DirtyTracker dirtyTracker, ArraySegment<byte> originalBytes)
        {
            // Taken as a local because BinaryUtil.ReadInt32 needs a byte[] passed by ref, and a
            // property of the ArraySegment cannot be passed that way.
            var bytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            // The assignment chain stores the child tracker in both the field and the parameter.
            // All later calls in the constructor use the field.
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            // The int at Offset + 4 is the stored last index. For a buffer whose last index is 29,
            // this yields 29, and indexes 30-33 lie beyond what that buffer records.
            this.__binaryLastIndex = BinaryUtil.ReadInt32(ref bytes, originalBytes.Offset + 4);
            // Must run after __binaryLastIndex is set, because that field is an input. The static
            // __elementSizes table is initialised before any instance is built, so its position at
            // the end of the class does not matter.
            this.__extraFixedBytes = ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 33, __elementSizes);

            // The index passed here is the position in the binary layout. It must stay equal to
            // the index used for the same member in Serialize, or stored data will be read into
            // the wrong member.
            this._id = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            this._type = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            this._name = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 5, __binaryLastIndex, __tracker));
            this._tag = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 6, __binaryLastIndex, __tracker));
            this._logoCrest = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            this._logoBase = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            this._leader = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            this._officerList = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            this._memberList = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 11, __binaryLastIndex, __tracker));
            this._buffList = new CacheSegment<TTypeResolver, List<global::Model.Item.UsrEquipment>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 12, __binaryLastIndex, __tracker));
            // Index 13 is skipped because it belongs to the fixed-width long member "might".
            this._publicMessage = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 14, __binaryLastIndex, __tracker));
            // Jumps from 14 to 23 because indexes 15-22 are the fixed longs, the bool and the
            // language value, which are read straight from the buffer.
            this._internalMessage = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 23, __binaryLastIndex, __tracker));
            this._serverId = new CacheSegment<TTypeResolver, string>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 25, __binaryLastIndex, __tracker));
            this._joinRequests = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 26, __binaryLastIndex, __tracker));
            this._planetVals = new CacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.UsrVal>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 27, __binaryLastIndex, __tracker));
            this._usrEntityIds = new CacheSegment<TTypeResolver, List<string>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 30, __binaryLastIndex, __tracker));
            this._buildingHelps = new CacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.AllianceHelp>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 31, __binaryLastIndex, __tracker));
            this._researchHelps = new CacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.AllianceHelp>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 32, __binaryLastIndex, __tracker));
            // 33 is the highest index and matches the value given to CreateExtraFixedBytes and to
            // WriteSize.
            this._reputations = new CacheSegment<TTypeResolver, Dictionary<string, int>>(__tracker, ObjectSegmentHelper.GetSegment(originalBytes, 33, __binaryLastIndex, __tracker));
        }
        /// <summary>
        /// Each variable-length property only forwards to its CacheSegment's Value. Reads and
        /// writes therefore go through that cache and the shared tracker rather than touching the
        /// buffer here.
        /// </summary>
        public override string id
        {
            get
            {
                return this._id.Value;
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
                return this._type.Value;
            }
            set
            {
                this._type.Value = value;
            }
        }

        /// <summary>
        /// Fixed-width pattern: each get calls GetFixedProperty with the member's index (2 here, 12
        /// bytes wide in __elementSizes). Repeated reads decode the value again rather than keeping
        /// it in a field.
        /// </summary>
        public override System.DateTime updatedAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                // The setter passes the same index and buffers as the getter, together with the
                // tracker. Both must use the index that Serialize uses, or the date will not
                // round-trip.
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// Index 3, width 1 in __elementSizes. The members open (21) and autoApprove (24) use the
        /// same bool layout.
        /// </summary>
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

        public override System.DateTime createdAt
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, System.DateTime>(__originalBytes, 4, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string name
        {
            get
            {
                return this._name.Value;
            }
            set
            {
                this._name.Value = value;
            }
        }

        public override string tag
        {
            get
            {
                return this._tag.Value;
            }
            set
            {
                this._tag.Value = value;
            }
        }

        public override string logoCrest
        {
            get
            {
                return this._logoCrest.Value;
            }
            set
            {
                this._logoCrest.Value = value;
            }
        }

        public override string logoBase
        {
            get
            {
                return this._logoBase.Value;
            }
            set
            {
                this._logoBase.Value = value;
            }
        }

        public override string leader
        {
            get
            {
                return this._leader.Value;
            }
            set
            {
                this._leader.Value = value;
            }
        }

        public override List<string> officerList
        {
            get
            {
                return this._officerList.Value;
            }
            set
            {
                this._officerList.Value = value;
            }
        }

        public override List<string> memberList
        {
            get
            {
                return this._memberList.Value;
            }
            set
            {
                this._memberList.Value = value;
            }
        }

        public override List<global::Model.Item.UsrEquipment> buffList
        {
            get
            {
                return this._buffList.Value;
            }
            set
            {
                this._buffList.Value = value;
            }
        }

        /// <summary>
        /// Index 13, width 8. The long members at 15-20 and 28 follow the same pattern, each with
        /// its own index.
        /// </summary>
        public override long might
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 13, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string publicMessage
        {
            get
            {
                return this._publicMessage.Value;
            }
            set
            {
                this._publicMessage.Value = value;
            }
        }

        public override long gemCount
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override long money
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 16, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override long resource1
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 17, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override long resource2
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 18, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override long resource3
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 19, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override long alliancePoints
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 20, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override bool open
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 21, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The enum is stored as a fixed member at index 22 and is listed with width 4 in
        /// __elementSizes.
        /// </summary>
        public override global::Model.DefaultLang language
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.DefaultLang>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.DefaultLang>(__originalBytes, 22, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string internalMessage
        {
            get
            {
                return this._internalMessage.Value;
            }
            set
            {
                this._internalMessage.Value = value;
            }
        }

        public override bool autoApprove
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(__originalBytes, 24, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override string serverId
        {
            get
            {
                return this._serverId.Value;
            }
            set
            {
                this._serverId.Value = value;
            }
        }

        public override List<string> joinRequests
        {
            get
            {
                return this._joinRequests.Value;
            }
            set
            {
                this._joinRequests.Value = value;
            }
        }

        public override Dictionary<string, global::Model.Multiplayer.UsrVal> planetVals
        {
            get
            {
                return this._planetVals.Value;
            }
            set
            {
                this._planetVals.Value = value;
            }
        }

        public override long exp
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, long>(__originalBytes, 28, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, long>(__originalBytes, 28, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        /// <summary>
        /// The only int member, at index 29 with width 4. Its entry in __elementSizes has to agree
        /// with the type used here.
        /// </summary>
        public override int level
        {
            get
            {
                return ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(__originalBytes, 29, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }

        public override List<string> usrEntityIds
        {
            get
            {
                return this._usrEntityIds.Value;
            }
            set
            {
                this._usrEntityIds.Value = value;
            }
        }

        public override Dictionary<string, global::Model.Multiplayer.AllianceHelp> buildingHelps
        {
            get
            {
                return this._buildingHelps.Value;
            }
            set
            {
                this._buildingHelps.Value = value;
            }
        }

        public override Dictionary<string, global::Model.Multiplayer.AllianceHelp> researchHelps
        {
            get
            {
                return this._researchHelps.Value;
            }
            set
            {
                this._researchHelps.Value = value;
            }
        }

        public override Dictionary<string, int> reputations
        {
            get
            {
                return this._reputations.Value;
            }
            set
            {
                this._reputations.Value = value;
            }
        }

        /// <summary>
        /// True only while the shared child tracker reports no change. Unlike Serialize, it does
        /// not look at __extraFixedBytes.
        /// </summary>
        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        /// <summary>
        /// Returns the original ArraySegment, which refers to the same backing array rather than to
        /// a copy of its bytes.
        /// </summary>
        public ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        /// <summary>
        /// Writes this object at offset in targetBytes and returns the number of bytes written. The
        /// array is passed by ref through to every helper call.
        /// </summary>
        public int Serialize(ref byte[] targetBytes, int offset)
        {
            // A rebuild happens when any member changed or when extra fixed bytes exist. Only a
            // clean object with no extras is copied verbatim.
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {
                var startOffset = offset;
                // Skips the header before writing any value. 144 = 8 bytes (the first int plus the
                // last-index int read at +4) + 34 four-byte slots, one for each index 0 to 33.
                offset += 144;
                // Each call receives startOffset, the current write position and its index. It
                // returns the bytes it wrote, and adding that to offset moves the write position
                // forward.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref _id);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref _type);
                // Fixed-width members have no cache object. Instead they take the stored last
                // index, the original buffer, the extra bytes and the tracker; index 2 is 12 bytes
                // wide per the table.
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, System.DateTime>(ref targetBytes, startOffset, offset, 4, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 5, ref _name);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 6, ref _tag);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref _logoCrest);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref _logoBase);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref _leader);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 10, ref _officerList);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 11, ref _memberList);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<global::Model.Item.UsrEquipment>>(ref targetBytes, startOffset, offset, 12, ref _buffList);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 13, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 14, ref _publicMessage);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 16, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 17, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 18, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 19, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 20, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 21, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.DefaultLang>(ref targetBytes, startOffset, offset, 22, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 23, ref _internalMessage);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 24, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 25, ref _serverId);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 26, ref _joinRequests);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.UsrVal>>(ref targetBytes, startOffset, offset, 27, ref _planetVals);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, long>(ref targetBytes, startOffset, offset, 28, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 29, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, List<string>>(ref targetBytes, startOffset, offset, 30, ref _usrEntityIds);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.AllianceHelp>>(ref targetBytes, startOffset, offset, 31, ref _buildingHelps);
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, Dictionary<string, global::Model.Multiplayer.AllianceHelp>>(ref targetBytes, startOffset, offset, 32, ref _researchHelps);
                // The calls run strictly from index 0 to 33. Inserting or reordering a line
                // changes the layout that the constructor and properties read back.
                offset += ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, Dictionary<string, int>>(ref targetBytes, startOffset, offset, 33, ref _reputations);

                // WriteSize finishes the object using startOffset, the end position and last index
                // 33. Its result is the value this method returns.
                return ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 33);
            }
            else
            {
                // Clean path: hands the untouched original bytes to DirectCopyAll, so no member is
                // decoded or re-encoded.
                return ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }

        /// <summary>
        /// Width in bytes for each index 0-33. A 0 marks a variable-length member handled by a
        /// CacheSegment, while 12 (DateTime), 8 (long), 4 (int and language) and 1 (bool) match the
        /// fixed properties. The table must keep 34 entries in index order.
        /// </summary>
        static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 12, 0, 0, 0, 0, 0, 0, 0, 0, 8, 0, 8, 8, 8, 8, 8, 8, 1, 4, 0, 1, 0, 0, 0, 8, 4, 0, 0, 0, 0 };
    }
}
