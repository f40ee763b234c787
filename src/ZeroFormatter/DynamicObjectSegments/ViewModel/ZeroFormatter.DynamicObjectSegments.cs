/*
 * Binary formatters and equality comparers for four view-model enums used with ZeroFormatter. Each
 * enum has a plain formatter that stores the value as a 4-byte Int32 and a nullable formatter that
 * always takes 5 bytes: a boolean flag at offset, then the Int32 at offset + 1. Each enum also has
 * a comparer that compares and hashes the underlying integer. The casts to and from int assume
 * each enum's values fit in an Int32.
 */
namespace ZeroFormatter.DynamicObjectSegments.ViewModel

{
    using System;
    using System.Collections.Generic;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Segments;
    using ZeroFormatter.Internal;

    /// <summary>
    /// Writes a counter type as its integer value in a fixed 4-byte slot, with no header.
    /// </summary>
    public class CounterVM_CounterTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.CounterVM.CounterType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The constant length matches the 4 bytes that both Serialize and Deserialize use.
        /// </summary>
        public override int? GetLength() => 4;

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.CounterVM.CounterType value)
        {
            // The byte count reported by WriteInt32 is passed straight back as the bytes written.
            // For example, a value of 3 at offset 10 fills bytes 10 to 13.
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.CounterVM.CounterType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The size is fixed, so it is set without inspecting the data; the tracker argument is
            // not used.
            byteSize = 4;
            return ((global::ViewModel.CounterVM.CounterType)BinaryUtil.ReadInt32(ref bytes, offset));
        }
    }

    /// <summary>
    /// Encodes a nullable counter type as a one-byte presence flag followed by the Int32 value.
    /// Both states take 5 bytes.
    /// </summary>
    public class NullableCounterVM_CounterTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.CounterVM.CounterType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 5;

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.CounterVM.CounterType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // With a value at offset 10, the flag sits at 10 and the integer at 11 to 14, and the
            // method returns 5.
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // When the value is null, no integer is written, but the buffer is still grown to
                // offset + 5. This keeps the slot at the fixed length that GetLength reports.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::ViewModel.CounterVM.CounterType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 even for null, so the caller skips the unused integer bytes too.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null without reading offset + 1, whatever those bytes hold.
            if (!hasValue)
            {
                return null;
            }
            return ((global::ViewModel.CounterVM.CounterType)BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    /// <summary>
    /// Compares counter types by integer value, so equal values produce equal hashes as dictionary
    /// keys require.
    /// </summary>
    public class CounterVM_CounterTypeEqualityComparer : IEqualityComparer<global::ViewModel.CounterVM.CounterType>
    {
        public bool Equals(global::ViewModel.CounterVM.CounterType x, global::ViewModel.CounterVM.CounterType y)
        {
            return ((int)x) == ((int)y);
        }

        public int GetHashCode(global::ViewModel.CounterVM.CounterType x)
        {
            // The hash is the integer itself; for example, a value of 2 hashes to 2.
            return (int)x;
        }
    }

    public class PanelFadeVM_ModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.PanelFadeVM.Mode>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 4;

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelFadeVM.Mode value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelFadeVM.Mode Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Reads the 4 bytes at offset back as an integer and casts it to the enum, with no
            // range check, so an integer that matches no named member still comes back as that
            // value.
            return ((global::ViewModel.PanelFadeVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset));
        }
    }

    /// <summary>
    /// Nullable fade mode: a flag byte at offset, then the Int32 at offset + 1, always 5 bytes in
    /// total.
    /// </summary>
    public class NullablePanelFadeVM_ModeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelFadeVM.Mode>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 5;

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelFadeVM.Mode> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Reserves the full 5 bytes even for null, so the next value's offset does not
                // depend on whether this one was present.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::ViewModel.PanelFadeVM.Mode> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return ((global::ViewModel.PanelFadeVM.Mode)BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    /// <summary>
    /// Fade modes are equal exactly when their integer values are equal, and the hash reuses that
    /// integer.
    /// </summary>
    public class PanelFadeVM_ModeEqualityComparer : IEqualityComparer<global::ViewModel.PanelFadeVM.Mode>
    {
        public bool Equals(global::ViewModel.PanelFadeVM.Mode x, global::ViewModel.PanelFadeVM.Mode y)
        {
            return ((int)x) == ((int)y);
        }

        public int GetHashCode(global::ViewModel.PanelFadeVM.Mode x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Stores an icon type as a 4-byte Int32, the same layout as the other plain enum formatters
    /// here.
    /// </summary>
    public class PlayerIconVM_IconTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.PlayerIconVM.IconType>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 4;

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PlayerIconVM.IconType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PlayerIconVM.IconType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return ((global::ViewModel.PlayerIconVM.IconType)BinaryUtil.ReadInt32(ref bytes, offset));
        }
    }

    /// <summary>
    /// Nullable icon type: a presence flag byte followed by the 4-byte value, with a constant
    /// 5-byte footprint.
    /// </summary>
    public class NullablePlayerIconVM_IconTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PlayerIconVM.IconType>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 5;

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PlayerIconVM.IconType> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::ViewModel.PlayerIconVM.IconType> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The size is set before the flag is read, so both outcomes report 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return ((global::ViewModel.PlayerIconVM.IconType)BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    /// <summary>
    /// Equality and hashing for icon types both work on the underlying integer.
    /// </summary>
    public class PlayerIconVM_IconTypeEqualityComparer : IEqualityComparer<global::ViewModel.PlayerIconVM.IconType>
    {
        public bool Equals(global::ViewModel.PlayerIconVM.IconType x, global::ViewModel.PlayerIconVM.IconType y)
        {
            return ((int)x) == ((int)y);
        }

        public int GetHashCode(global::ViewModel.PlayerIconVM.IconType x)
        {
            return (int)x;
        }
    }

    /// <summary>
    /// Stores a submap player role as a 4-byte Int32 at the given offset.
    /// </summary>
    public class PanelSubmapPlayerVM_RoleFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ViewModel.PanelSubmapPlayerVM.Role>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 4;

        public override int Serialize(ref byte[] bytes, int offset, global::ViewModel.PanelSubmapPlayerVM.Role value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ViewModel.PanelSubmapPlayerVM.Role Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return ((global::ViewModel.PanelSubmapPlayerVM.Role)BinaryUtil.ReadInt32(ref bytes, offset));
        }
    }

    /// <summary>
    /// Nullable role: a flag at offset and the value at offset + 1. A null role still occupies all
    /// 5 bytes.
    /// </summary>
    public class NullablePanelSubmapPlayerVM_RoleFormatter<TTypeResolver> : Formatter<TTypeResolver, global::System.Nullable<global::ViewModel.PanelSubmapPlayerVM.Role>>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength() => 5;

        public override int Serialize(ref byte[] bytes, int offset, global::System.Nullable<global::ViewModel.PanelSubmapPlayerVM.Role> value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Only capacity is ensured here; the four bytes after the false flag are not
                // written.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }
        public override global::System.Nullable<global::ViewModel.PanelSubmapPlayerVM.Role> Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return ((global::ViewModel.PanelSubmapPlayerVM.Role)BinaryUtil.ReadInt32(ref bytes, offset + 1));
        }
    }

    /// <summary>
    /// Roles compare by integer value, and the hash is that same integer.
    /// </summary>
    public class PanelSubmapPlayerVM_RoleEqualityComparer : IEqualityComparer<global::ViewModel.PanelSubmapPlayerVM.Role>
    {
        public bool Equals(global::ViewModel.PanelSubmapPlayerVM.Role x, global::ViewModel.PanelSubmapPlayerVM.Role y)
        {
            return ((int)x) == ((int)y);
        }

        public int GetHashCode(global::ViewModel.PanelSubmapPlayerVM.Role x)
        {
            return (int)x;
        }
    }
}
