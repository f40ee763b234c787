namespace ZeroFormatter.DynamicObjectSegments.Model.Battle
{

    public class CfgStageObjectSegment<TTypeResolver> : global::Model.Battle.CfgStage, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 0, 0, 0, 0, 4, 4, 0, 4, 4, 0, 0, 0 };

        private readonly System.ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        private readonly int __binaryLastIndex;
        private readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _desc;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>> _usrheroList;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Vector3MF>> _usrheroPos;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _rewardBundleId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>> _vals;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _icon;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>> _tactics;


        public CfgStageObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var originalTargetBytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalTargetBytes, (originalBytes.Offset + 4));
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 18, __elementSizes);

            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _desc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _usrheroList = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
            _usrheroPos = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Vector3MF>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 10, __binaryLastIndex, __tracker));
            _rewardBundleId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 13, __binaryLastIndex, __tracker));
            _vals = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 16, __binaryLastIndex, __tracker));
            _icon = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 17, __binaryLastIndex, __tracker));
            _tactics = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 18, __binaryLastIndex, __tracker));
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
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override int stageNo
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
        public override string desc
        {
            get
            {
                return _desc.Value;
            }
            set
            {
                _desc.Value = value;
            }
        }
        public override System.Collections.Generic.List<string> usrheroList
        {
            get
            {
                return _usrheroList.Value;
            }
            set
            {
                _usrheroList.Value = value;
            }
        }
        public override System.Collections.Generic.List<global::Model.Vector3MF> usrheroPos
        {
            get
            {
                return _usrheroPos.Value;
            }
            set
            {
                _usrheroPos.Value = value;
            }
        }
        public override int power
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 11, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override int apCost
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 12, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override string rewardBundleId
        {
            get
            {
                return _rewardBundleId.Value;
            }
            set
            {
                _rewardBundleId.Value = value;
            }
        }
        public override int exp
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 14, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override int difficulty
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 15, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override System.Collections.Generic.Dictionary<global::Model.VarType, double> vals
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
        public override System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic> tactics
        {
            get
            {
                return _tactics.Value;
            }
            set
            {
                _tactics.Value = value;
            }
        }


        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        public System.ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {

                var startOffset = offset;
                offset += 84;
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 7, ref this._name);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._desc);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<string>>(ref targetBytes, startOffset, offset, 9, ref this._usrheroList);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<global::Model.Vector3MF>>(ref targetBytes, startOffset, offset, 10, ref this._usrheroPos);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 11, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 12, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 13, ref this._rewardBundleId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 14, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 15, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.VarType, double>>(ref targetBytes, startOffset, offset, 16, ref this._vals);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 17, ref this._icon);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.Dictionary<global::Model.CharacterClass, global::Model.Tactic>>(ref targetBytes, startOffset, offset, 18, ref this._tactics);

                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 18);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }


    public class CfgTacticFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.CfgTactic>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return null;
        }

        public CfgTacticFormatter()
        {
        }


        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.CfgTactic value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            offset += 48;
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 4, value.dataId);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, int>(ref bytes, startOffset, offset, 5, value.ver);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::Model.Tactic>(ref bytes, startOffset, offset, 6, value.tactic);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, System.Collections.Generic.List<string>>(ref bytes, startOffset, offset, 7, value.buffIds);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 8, value.name);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 9, value.desc);

            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 9);
        }

        public override global::Model.Battle.CfgTactic Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            return new CfgTacticObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }

    public class CfgTacticObjectSegment<TTypeResolver> : global::Model.Battle.CfgTactic, ZeroFormatter.Segments.IZeroFormatterSegment
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        private static readonly int[] __elementSizes = new int[] { 0, 0, 12, 1, 0, 4, 4, 0, 0, 0 };

        private readonly System.ArraySegment<byte> __originalBytes;
        private readonly DirtyTracker __tracker;
        private readonly int __binaryLastIndex;
        private readonly byte[] __extraFixedBytes;

        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _id;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _type;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _dataId;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>> _buffIds;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _name;
        ZeroFormatter.Segments.CacheSegment<TTypeResolver, string> _desc;


        public CfgTacticObjectSegment(DirtyTracker dirtyTracker, System.ArraySegment<byte> originalBytes)
        {
            var originalTargetBytes = originalBytes.Array;
            this.__originalBytes = originalBytes;
            this.__tracker = dirtyTracker = dirtyTracker.CreateChild();
            this.__binaryLastIndex = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref originalTargetBytes, (originalBytes.Offset + 4));
            this.__extraFixedBytes = ZeroFormatter.Segments.ObjectSegmentHelper.CreateExtraFixedBytes(__binaryLastIndex, 9, __elementSizes);

            _id = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 0, __binaryLastIndex, __tracker));
            _type = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 1, __binaryLastIndex, __tracker));
            _dataId = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 4, __binaryLastIndex, __tracker));
            _buffIds = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, System.Collections.Generic.List<string>>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 7, __binaryLastIndex, __tracker));
            _name = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 8, __binaryLastIndex, __tracker));
            _desc = new ZeroFormatter.Segments.CacheSegment<TTypeResolver, string>(__tracker, ZeroFormatter.Segments.ObjectSegmentHelper.GetSegment(originalBytes, 9, __binaryLastIndex, __tracker));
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
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::System.DateTime>(this.__originalBytes, 2, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override bool deleted
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, bool>(this.__originalBytes, 3, __binaryLastIndex, __extraFixedBytes, value, __tracker);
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
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, int>(this.__originalBytes, 5, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override global::Model.Tactic tactic
        {
            get
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.GetFixedProperty<TTypeResolver, global::Model.Tactic>(this.__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, __tracker);
            }
            set
            {
                ZeroFormatter.Segments.ObjectSegmentHelper.SetFixedProperty<TTypeResolver, global::Model.Tactic>(this.__originalBytes, 6, __binaryLastIndex, __extraFixedBytes, value, __tracker);
            }
        }
        public override System.Collections.Generic.List<string> buffIds
        {
            get
            {
                return _buffIds.Value;
            }
            set
            {
                _buffIds.Value = value;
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
        public override string desc
        {
            get
            {
                return _desc.Value;
            }
            set
            {
                _desc.Value = value;
            }
        }


        public bool CanDirectCopy()
        {
            return !this.__tracker.IsDirty;
        }

        public System.ArraySegment<byte> GetBufferReference()
        {
            return this.__originalBytes;
        }

        public int Serialize(ref byte[] targetBytes, int offset)
        {
            if (this.__extraFixedBytes != null || this.__tracker.IsDirty)
            {

                var startOffset = offset;
                offset += 48;
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 0, ref this._id);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 1, ref this._type);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::System.DateTime>(ref targetBytes, startOffset, offset, 2, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, bool>(ref targetBytes, startOffset, offset, 3, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 4, ref this._dataId);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, int>(ref targetBytes, startOffset, offset, 5, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFixedLength<TTypeResolver, global::Model.Tactic>(ref targetBytes, startOffset, offset, 6, __binaryLastIndex, __originalBytes, __extraFixedBytes, __tracker);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, System.Collections.Generic.List<string>>(ref targetBytes, startOffset, offset, 7, ref this._buffIds);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 8, ref this._name);
                offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeCacheSegment<TTypeResolver, string>(ref targetBytes, startOffset, offset, 9, ref this._desc);

                return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref targetBytes, startOffset, offset, 9);
            }
            else
            {
                return ZeroFormatter.Segments.ObjectSegmentHelper.DirectCopyAll(__originalBytes, ref targetBytes, offset);
            }
        }
    }


    public class UsrBattleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Battle.UsrBattle>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return null;
        }

        public UsrBattleFormatter()
        {
        }


        public override int Serialize(ref byte[] bytes, int offset, global::Model.Battle.UsrBattle value)
        {
            var segment = value as ZeroFormatter.Segments.IZeroFormatterSegment;
            if (segment != null)
            {
                return segment.Serialize(ref bytes, offset);
            }
            if (value == null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, -1);
                return 4;
            }

            var startOffset = offset;
            offset += 28;
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 0, value.id);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, string>(ref bytes, startOffset, offset, 1, value.type);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 2, value.updatedAt);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, bool>(ref bytes, startOffset, offset, 3, value.deleted);
            offset += ZeroFormatter.Segments.ObjectSegmentHelper.SerializeFromFormatter<TTypeResolver, global::System.DateTime>(ref bytes, startOffset, offset, 4, value.createdAt);

            return ZeroFormatter.Segments.ObjectSegmentHelper.WriteSize(ref bytes, startOffset, offset, 4);
        }

        public override global::Model.Battle.UsrBattle Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
            if (byteSize == -1)
            {
                byteSize = 4;
                return null;
            }

            return new UsrBattleObjectSegment<TTypeResolver>(tracker, new System.ArraySegment<byte>(bytes, offset, byteSize));
        }
    }
}
