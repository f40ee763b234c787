/*
 * Binary formatters and equality comparers for the Model enums, each working on the enum's numeric
 * value. Each plain formatter stores a value as a fixed 4-byte Int32, casting to int on write and
 * back to the enum on read. Each nullable formatter uses a fixed 5-byte slot: a Boolean presence
 * flag at the offset, then the Int32 at offset + 1. Comparers test with == and hash to the value
 * cast to int, so equal values always share a hash. None of these classes has fields. The byte
 * array is passed by ref so any array a BinaryUtil call assigns reaches the caller, and byteSize
 * tells the caller how far to advance.
 */
namespace ZeroFormatter.DynamicObjectSegments.Model
{
    using System.Collections.Generic;
    using ZeroFormatter;

    // Model.FleetType
    public class FleetTypeEqualityComparer : IEqualityComparer<global::Model.FleetType>
    {
        /// <summary>
        /// Equality is the enum's own == on the underlying number. Two values compare equal exactly
        /// when their numbers match, including numbers that name no declared member.
        /// </summary>
        public bool Equals(global::Model.FleetType x, global::Model.FleetType y)
        {
            return x == y;
        }

        /// <summary>
        /// The hash is the value cast to int, so a member numbered 3 hashes to 3. Values that are
        /// equal under Equals therefore always give the same hash.
        /// </summary>
        public int GetHashCode(global::Model.FleetType x)
        {
            return (int)x;
        }
    }

    // Model.Formation
    public class FormationEqualityComparer : IEqualityComparer<global::Model.Formation>
    {
        /// <summary>
        /// Uses the same numeric == rule as the other comparers. A dictionary keyed on Formation
        /// with this comparer groups its entries by number.
        /// </summary>
        public bool Equals(global::Model.Formation x, global::Model.Formation y)
        {
            return x == y;
        }

        /// <summary>
        /// Hashing to the cast int keeps the Equals/GetHashCode contract: equal Formation values
        /// give the same int.
        /// </summary>
        public int GetHashCode(global::Model.Formation x)
        {
            return (int)x;
        }
    }

    // Model.Formation
    public class FormationFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Formation> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The size is a fixed 4 bytes, the width of the Int32 that Serialize writes and
        /// Deserialize reads. It is known before any value is seen.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Casts the value to int and writes it at offset. Whatever WriteInt32 returns is passed
        /// straight back to the caller.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Formation value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads 4 bytes at offset and casts them back to Formation. C# allows casting any int to
        /// an enum, so a stored number with no matching member comes back unchanged rather than
        /// failing.
        /// </summary>
        public override global::Model.Formation Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before the read and is always 4, matching GetLength, so the caller
            // advances by the same amount for every value.
            byteSize = 4;
            return (global::Model.Formation)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.Formation?
    public class NullableFormationFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Formation?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The slot is a fixed 5 bytes, one flag byte plus the 4-byte Int32, for both null and
        /// non-null values.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Layout example at offset 10: the flag is at byte 10, the Int32 is at bytes 11 to 14, and
        /// the next item starts at 15. The return is 5 in both branches.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.Formation? value)
        {
            // The presence flag is written first and in every case, so Deserialize can decide from
            // the byte at offset alone.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // For a Nullable<T>, != null is the same test as HasValue, so this branch agrees with
            // the flag just written.
            if (value != null)
            {
                // The payload goes at offset + 1, right after the one-byte flag. Writing it at
                // offset would overwrite the flag.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value, nothing is written after the flag. EnsureCapacity is given the
                // slot end, offset + 5, the same 5-byte span the method reports.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // The constant 5 is returned rather than WriteInt32's result, keeping the size equal
            // to GetLength in both branches.
            return 5;
        }

        /// <summary>
        /// Reads the flag at offset and reads the Int32 at offset + 1 only when the flag is true.
        /// The four payload bytes of a null slot are never read.
        /// </summary>
        public override global::Model.Formation? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 even for null, so a caller stepping through a sequence also skips the
            // unused payload bytes. With offset 20, the next item starts at 25 either way.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Casts the Int32 after the flag back to Formation, with no check that the number
            // names a declared member.
            return (global::Model.Formation)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.GameActionType
    public class GameActionTypeEqualityComparer : IEqualityComparer<global::Model.GameActionType>
    {
        /// <summary>
        /// Compares by underlying value with ==, so two member names that share a number compare
        /// equal.
        /// </summary>
        public bool Equals(global::Model.GameActionType x, global::Model.GameActionType y)
        {
            return x == y;
        }

        /// <summary>
        /// A value of 2 hashes to 2, so equal values always collide, as a hashed collection
        /// requires.
        /// </summary>
        public int GetHashCode(global::Model.GameActionType x)
        {
            return (int)x;
        }
    }

    // Model.GameActionType
    public class GameActionTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.GameActionType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Every GameActionType takes 4 bytes, whatever its value.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Writes the Int32 form at offset and hands back WriteInt32's result unchanged.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.GameActionType value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Mirrors Serialize: the same 4 bytes at the same offset are read and cast, so a value
        /// round-trips as its number.
        /// </summary>
        public override global::Model.GameActionType Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.GameActionType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.GameActionType?
    public class NullableGameActionTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.GameActionType?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// A constant 5 bytes (flag plus Int32) for GameActionType?, null or not.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.GameActionType? value)
        {
            // The flag at offset is true when a value exists and false for null.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // On the null branch only the flag is written, then EnsureCapacity runs up to
                // offset + 5. The slot length stays at 5 even though the last four bytes carry no
                // payload.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            // Fixed return of 5 keeps the caller's offset arithmetic the same as for a non-null
            // value.
            return 5;
        }

        public override global::Model.GameActionType? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag ends the read with null, and the bytes from offset + 1 are not touched.
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // The payload is read from offset + 1, one byte past the flag.
            return (global::Model.GameActionType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.GameState
    public class GameStateEqualityComparer : IEqualityComparer<global::Model.GameState>
    {
        /// <summary>
        /// Uses == on GameState values, the same numeric-equality rule as the other comparers here.
        /// </summary>
        public bool Equals(global::Model.GameState x, global::Model.GameState y)
        {
            return x == y;
        }

        /// <summary>
        /// The hash equals the numeric value, so a GameState numbered 5 hashes to 5.
        /// </summary>
        public int GetHashCode(global::Model.GameState x)
        {
            return (int)x;
        }
    }

    // Model.GameState
    public class GameStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.GameState> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// A constant 4-byte size for the Int32 encoding.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.GameState value)
        {
            // Writes (int)value. For example, a GameState numbered 1 written at offset 0 occupies
            // bytes 0 to 3.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.GameState Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // byteSize is fixed at 4 whatever number is stored.
            byteSize = 4;
            return (global::Model.GameState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.GameState?
    public class NullableGameStateFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.GameState?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The size is 5: 1 flag byte + 4 Int32 bytes.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Writes the flag, then either the Int32 or, for null, only the capacity step. Either way
        /// the caller is told 5 bytes.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.GameState? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // The null path keeps the slot at offset to offset + 5, so the next item starts at
                // the same position as after a non-null value.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::Model.GameState? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // byteSize is set before the flag check so the early null return still reports 5.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // On the non-null path, the Int32 at offset + 1 is cast back to GameState.
            return (global::Model.GameState)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.Gender
    public class GenderEqualityComparer : IEqualityComparer<global::Model.Gender>
    {
        /// <summary>
        /// Numeric equality through the enum's ==.
        /// </summary>
        public bool Equals(global::Model.Gender x, global::Model.Gender y)
        {
            return x == y;
        }

        /// <summary>
        /// The int cast serves as the hash, so equal Gender values map to the same int.
        /// </summary>
        public int GetHashCode(global::Model.Gender x)
        {
            return (int)x;
        }
    }

    // Model.Gender
    public class GenderFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Gender> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Four bytes, the width of an Int32.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Gender value)
        {
            // Casts to int and writes at offset. There is no range check, so every Gender value is
            // written as its number.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads the Int32 at offset and casts it to Gender. A number with no named member is
        /// returned as is.
        /// </summary>
        public override global::Model.Gender Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.Gender)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.Gender?
    public class NullableGenderFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.Gender?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// Nullable layout size: one presence byte and four value bytes.
        /// </summary>
        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Model.Gender? value)
        {
            // The flag goes first at offset, and the value, if any, follows at offset + 1.
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::Model.Gender? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // When the flag says no value, null is returned while byteSize already says 5.
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.Gender)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.IsBuffNegative
    public class IsBuffNegativeEqualityComparer : IEqualityComparer<global::Model.IsBuffNegative>
    {
        /// <summary>
        /// Equality is decided by the underlying number alone.
        /// </summary>
        public bool Equals(global::Model.IsBuffNegative x, global::Model.IsBuffNegative y)
        {
            return x == y;
        }

        /// <summary>
        /// The hash is the cast int, consistent with the numeric Equals above.
        /// </summary>
        public int GetHashCode(global::Model.IsBuffNegative x)
        {
            return (int)x;
        }
    }

    // Model.IsBuffNegative
    public class IsBuffNegativeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsBuffNegative> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Writes the int form of the value at offset. The result is whatever WriteInt32 reports.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsBuffNegative value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Model.IsBuffNegative Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // Every read consumes 4 bytes.
            byteSize = 4;
            return (global::Model.IsBuffNegative)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.IsBuffNegative?
    public class NullableIsBuffNegativeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsBuffNegative?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Example with null at offset 0: byte 0 holds false, bytes 1 to 4 are not written, and 5
        /// is returned.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsBuffNegative? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        public override global::Model.IsBuffNegative? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            // A fixed 5 bytes are consumed regardless of the flag.
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            // Casts the Int32 read one byte after the flag.
            return (global::Model.IsBuffNegative)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.IsBuilding
    public class IsBuildingEqualityComparer : IEqualityComparer<global::Model.IsBuilding>
    {
        /// <summary>
        /// Compares IsBuilding values by number with ==.
        /// </summary>
        public bool Equals(global::Model.IsBuilding x, global::Model.IsBuilding y)
        {
            return x == y;
        }

        /// <summary>
        /// Equal numbers give equal hashes because the hash is the number itself.
        /// </summary>
        public int GetHashCode(global::Model.IsBuilding x)
        {
            return (int)x;
        }
    }

    // Model.IsBuilding
    public class IsBuildingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsBuilding> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Writes the 4-byte Int32 form at offset.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsBuilding value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// The read side of the same 4-byte encoding. Any int read back is cast without validation.
        /// </summary>
        public override global::Model.IsBuilding Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.IsBuilding)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.IsBuilding?
    public class NullableIsBuildingFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsBuilding?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// A flag byte at offset, then the Int32 at offset + 1 only when a value is present. The
        /// method always returns 5.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsBuilding? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                // The value is placed after the flag, never at offset itself.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        /// <summary>
        /// byteSize of 5 and the flag test mirror Serialize, so both sides agree on the slot width.
        /// </summary>
        public override global::Model.IsBuilding? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.IsBuilding)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.IsForHq
    public class IsForHqEqualityComparer : IEqualityComparer<global::Model.IsForHq>
    {
        /// <summary>
        /// == on the enum values, meaning equality by number.
        /// </summary>
        public bool Equals(global::Model.IsForHq x, global::Model.IsForHq y)
        {
            return x == y;
        }

        /// <summary>
        /// Hashing to the cast int keeps equal IsForHq values in one bucket.
        /// </summary>
        public int GetHashCode(global::Model.IsForHq x)
        {
            return (int)x;
        }
    }

    // Model.IsForHq
    public class IsForHqFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsForHq> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Int32 encoding at offset, with WriteInt32's return passed through.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsForHq value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// byteSize 4 plus a cast of the Int32 at offset, matching the write side.
        /// </summary>
        public override global::Model.IsForHq Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.IsForHq)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.IsForHq?
    public class NullableIsForHqFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsForHq?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Same 5-byte nullable slot as the other nullable formatters: flag at offset, Int32 at
        /// offset + 1.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsForHq? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null case: no Int32 is written, but EnsureCapacity still targets offset + 5 to
                // match the reported size.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        /// <summary>
        /// Returns null on a false flag; otherwise the Int32 after the flag is cast to IsForHq.
        /// </summary>
        public override global::Model.IsForHq? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.IsForHq)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.IsForLandBattle
    public class IsForLandBattleEqualityComparer : IEqualityComparer<global::Model.IsForLandBattle>
    {
        /// <summary>
        /// Equality through the numeric value.
        /// </summary>
        public bool Equals(global::Model.IsForLandBattle x, global::Model.IsForLandBattle y)
        {
            return x == y;
        }

        /// <summary>
        /// Uses the numeric value as the hash; a value of 0 hashes to 0.
        /// </summary>
        public int GetHashCode(global::Model.IsForLandBattle x)
        {
            return (int)x;
        }
    }

    // Model.IsForLandBattle
    public class IsForLandBattleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsForLandBattle> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Writes 4 bytes at offset holding (int)value.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsForLandBattle value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads the same 4 bytes back; byteSize is always 4.
        /// </summary>
        public override global::Model.IsForLandBattle Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.IsForLandBattle)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.IsForLandBattle?
    public class NullableIsForLandBattleFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsForLandBattle?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Fixed 5-byte output. The presence flag comes first so a reader can tell null from a
        /// value stored as 0.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsForLandBattle? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                // The Int32 sits at offset + 1, behind the flag byte.
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        /// <summary>
        /// Reports 5 consumed bytes in both outcomes, then branches on the flag at offset.
        /// </summary>
        public override global::Model.IsForLandBattle? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.IsForLandBattle)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.IsResearch
    public class IsResearchEqualityComparer : IEqualityComparer<global::Model.IsResearch>
    {
        /// <summary>
        /// IsResearch values are equal when their numbers are equal.
        /// </summary>
        public bool Equals(global::Model.IsResearch x, global::Model.IsResearch y)
        {
            return x == y;
        }

        /// <summary>
        /// The int cast gives the hash, so equal values always hash alike.
        /// </summary>
        public int GetHashCode(global::Model.IsResearch x)
        {
            return (int)x;
        }
    }

    // Model.IsResearch
    public class IsResearchFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsResearch> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Writes the Int32 at offset; the return value comes from WriteInt32.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsResearch value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Casts the 4-byte Int32 at offset back to IsResearch and reports 4 bytes consumed.
        /// </summary>
        public override global::Model.IsResearch Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.IsResearch)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.IsResearch?
    public class NullableIsResearchFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.IsResearch?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Writes a flag then a value, and returns the constant 5 that GetLength also gives.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.IsResearch? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Without a value, only the capacity call follows the flag, covering up to offset
                // + 5.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        /// <summary>
        /// A false flag yields null; a true flag yields the cast Int32 from offset + 1.
        /// </summary>
        public override global::Model.IsResearch? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.IsResearch)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.ItemStatus
    public class ItemStatusEqualityComparer : IEqualityComparer<global::Model.ItemStatus>
    {
        /// <summary>
        /// Compares ItemStatus values numerically with ==.
        /// </summary>
        public bool Equals(global::Model.ItemStatus x, global::Model.ItemStatus y)
        {
            return x == y;
        }

        /// <summary>
        /// Uses the underlying number as the hash code.
        /// </summary>
        public int GetHashCode(global::Model.ItemStatus x)
        {
            return (int)x;
        }
    }

    // Model.ItemStatus
    public class ItemStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ItemStatus> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Stores the value as its Int32 at offset, a fixed 4 bytes.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ItemStatus value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads the Int32 at offset and casts it back; byteSize is 4 for every value.
        /// </summary>
        public override global::Model.ItemStatus Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.ItemStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.ItemStatus?
    public class NullableItemStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ItemStatus?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Flag at offset, then the Int32 at offset + 1 when present. The result is 5 either way.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ItemStatus? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        /// <summary>
        /// byteSize is 5 whether or not a value follows the flag.
        /// </summary>
        public override global::Model.ItemStatus? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.ItemStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.ItemType
    public class ItemTypeEqualityComparer : IEqualityComparer<global::Model.ItemType>
    {
        /// <summary>
        /// Compares ItemType values by their numbers.
        /// </summary>
        public bool Equals(global::Model.ItemType x, global::Model.ItemType y)
        {
            return x == y;
        }

        /// <summary>
        /// The hash is the cast int, so a value numbered 7 hashes to 7.
        /// </summary>
        public int GetHashCode(global::Model.ItemType x)
        {
            return (int)x;
        }
    }

    // Model.ItemType
    public class ItemTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ItemType> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Writes (int)value at offset as a 4-byte Int32.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ItemType value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads 4 bytes at offset and casts them to ItemType, returning numbers that match no
        /// member unchanged.
        /// </summary>
        public override global::Model.ItemType Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.ItemType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    // Model.ItemType?
    public class NullableItemTypeFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.ItemType?> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public override int? GetLength()
        {
            return 5;
        }

        /// <summary>
        /// Nullable form of the ItemType encoding, with a one-byte flag before the Int32 and 5
        /// bytes in total.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.ItemType? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }
            return 5;
        }

        /// <summary>
        /// The flag decides between null and a cast of the Int32 at offset + 1; 5 bytes are
        /// reported consumed either way.
        /// </summary>
        public override global::Model.ItemType? Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            if (!hasValue)
            {
                return null;
            }
            return (global::Model.ItemType)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }

    // Model.MailStatus
    public class MailStatusFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, global::Model.MailStatus> where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        /// <summary>
        /// The same fixed 4-byte size as the other plain enum formatters.
        /// </summary>
        public override int? GetLength()
        {
            return 4;
        }

        /// <summary>
        /// Casts MailStatus to int and writes it at offset, passing WriteInt32's result back to the
        /// caller.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::Model.MailStatus value)
        {
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        /// <summary>
        /// Reads the Int32 at offset, casts it to MailStatus and reports 4 bytes consumed, with no
        /// check that the number is a declared member.
        /// </summary>
        public override global::Model.MailStatus Deserialize(ref byte[] bytes, int offset, ZeroFormatter.DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (global::Model.MailStatus)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
