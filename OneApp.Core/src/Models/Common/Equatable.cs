using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Common;

/// <summary>
/// Implements common methods for IEquatable for a reference type class. Also provides IEqualityComparer methods so the
/// object can be use as both a IEquatable and IEqualityComparer without the consumer needing to know the difference.
/// </summary>
/// <typeparam name="TClass">The implemented class type.</typeparam>
public abstract class Equatable<TClass> : IEquatable<TClass>, IEqualityComparer<TClass> where TClass : Equatable<TClass>
{
    /// <summary>
    /// Determines whether the specified <see cref="object" />, is equal to this instance.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
    public abstract bool Equals(TClass other);

    /// <summary>
    /// Determines whether two instances are both <see langword="null" /> or evaluate as equal.
    /// </summary>
    /// <param name="obj1">The object to the left of the equality operator.</param>
    /// <param name="obj2">The object to the right of the equality operator.</param>
    /// <returns><c>true</c> if the objects are equal; otherwise, <c>false</c>.</returns>
    public static bool operator ==(Equatable<TClass>? obj1, Equatable<TClass>? obj2)
    {
        // Covers both operands being null and both being the same instance, so neither case
        // reaches the subclass Equals, and null == null yields true.
        if (ReferenceEquals(obj1, obj2)) return true;
        // Only the left operand's Equals(TClass) decides the result. The cast picks that overload
        // over Equals(object). It also means the subclass gets a null argument whenever obj2 is
        // null, or is an Equatable<TClass> that is not a TClass. A null obj1 skips the call and
        // leaves result null.
        var result = obj1?.Equals(obj2 as TClass);
        // result is a nullable bool. A null result (left operand null, right not) counts as not
        // equal, so null == x is false for any non-null x.
        return result.HasValue && result.GetValueOrDefault();
    }

    /// <summary>
    /// Determines whether two instances are not <see langword="null" /> and evaluate as not equal.
    /// </summary>
    /// <param name="obj1">The object to the left of the equality operator.</param>
    /// <param name="obj2">The object to the right of the equality operator.</param>
    /// <returns><c>true</c> if the objects are not equal; otherwise, <c>false</c>.</returns>
    public static bool operator !=(Equatable<TClass> obj1, Equatable<TClass> obj2) => !(obj1 == obj2);

    /// <summary>
    /// Determines whether the specified <see cref="object" />, is equal to this instance.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
    public override bool Equals(object? other)
        => Equals(other as TClass);

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode() => base.GetHashCode();

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <param name="obj1">The first object to compare.</param>
    /// <param name="obj2">The second object to compare.</param>
    /// <returns><c>true</c> if the objects are equal; otherwise, <c>false</c>.</returns>
    public virtual bool Equals(TClass? obj1, TClass? obj2)
    {
        // Same null and identity shortcut as the == operator, so two null arguments compare equal
        // when this instance is used as an IEqualityComparer.
        if (ReferenceEquals(obj1, obj2)) return true;
        // Delegates to the first argument's own Equals(TClass). obj2 may still be null here, so
        // that implementation has to cope with a null argument.
        var result = obj1?.Equals(obj2);
        // A null first argument with a non-null second leaves result null, which is treated as not
        // equal.
        return result.HasValue && result.GetValueOrDefault();
    }

    /// <summary>
    /// Defines the hash code for the specified object.
    /// </summary>
    /// <param name="obj">The object to generate a hash code for.</param>
    /// <returns>A hash code for the specified object.</returns>
    public virtual int GetHashCode(TClass? obj)
        => obj?.GetHashCode() ?? 0;

    /// <summary>
    /// Allows a base class to implement the <see cref="Equals(TClass)" /> method and keep the
    /// <see langword="this" /> reference check and nullability check.
    /// </summary>
    /// <param name="other">The other object to compare.</param>
    /// <param name="equals">The equality method for exact comparison.</param>
    /// <returns><c>true</c> if the objects are equal; otherwise, <c>false</c>.</returns>
    protected virtual bool Equals(TClass other, Func<TClass, bool> equals)
    {
        // Identity shortcut: the supplied delegate is not called when an instance is compared with
        // itself.
        if (ReferenceEquals(this, other)) return true;
        // This instance is never null, so a null other is always unequal.
        if (other is null) return false;
        // The delegate only ever receives a non-null instance other than this one, so it can
        // compare members directly without its own guards. Subclasses that compare members here
        // also need to override GetHashCode(), since the base one hashes by reference and equal
        // objects must hash alike in dictionaries and sets.
        return equals(other);
    }

    /// <summary>
    /// Computes a hash code based on the specified value.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <returns>A hash code computed from the value.</returns>
    protected virtual int GetHashCode<T1>(T1? value1)
        => HashCode.Combine(value1);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2>(T1? value1, T2? value2)
        => HashCode.Combine(value1, value2);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <typeparam name="T3">The type of the third value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="value3">The third value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2, T3>(T1? value1, T2? value2, T3? value3)
        => HashCode.Combine(value1, value2, value3);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <typeparam name="T3">The type of the third value.</typeparam>
    /// <typeparam name="T4">The type of the fourth value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="value3">The third value.</param>
    /// <param name="value4">The fourth value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2, T3, T4>(T1? value1, T2? value2, T3? value3, T4? value4)
        => HashCode.Combine(value1, value2, value3, value4);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <typeparam name="T3">The type of the third value.</typeparam>
    /// <typeparam name="T4">The type of the fourth value.</typeparam>
    /// <typeparam name="T5">The type of the fifth value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="value3">The third value.</param>
    /// <param name="value4">The fourth value.</param>
    /// <param name="value5">The fifth value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2, T3, T4, T5>(T1? value1, T2? value2, T3? value3, T4? value4, T5? value5)
        => HashCode.Combine(value1, value2, value3, value4, value5);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <typeparam name="T3">The type of the third value.</typeparam>
    /// <typeparam name="T4">The type of the fourth value.</typeparam>
    /// <typeparam name="T5">The type of the fifth value.</typeparam>
    /// <typeparam name="T6">The type of the sixth value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="value3">The third value.</param>
    /// <param name="value4">The fourth value.</param>
    /// <param name="value5">The fifth value.</param>
    /// <param name="value6">The sixth value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2, T3, T4, T5, T6>(T1? value1, T2? value2, T3? value3, T4? value4, T5? value5, T6? value6)
        => HashCode.Combine(value1, value2, value3, value4, value5, value6);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <typeparam name="T3">The type of the third value.</typeparam>
    /// <typeparam name="T4">The type of the fourth value.</typeparam>
    /// <typeparam name="T5">The type of the fifth value.</typeparam>
    /// <typeparam name="T6">The type of the sixth value.</typeparam>
    /// <typeparam name="T7">The type of the seventh value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="value3">The third value.</param>
    /// <param name="value4">The fourth value.</param>
    /// <param name="value5">The fifth value.</param>
    /// <param name="value6">The sixth value.</param>
    /// <param name="value7">The seventh value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2, T3, T4, T5, T6, T7>(T1? value1, T2? value2, T3? value3, T4? value4, T5? value5, T6? value6, T7? value7)
        => HashCode.Combine(value1, value2, value3, value4, value5, value6, value7);

    /// <summary>
    /// Computes a hash code based on the specified values.
    /// </summary>
    /// <typeparam name="T1">The type of the first value.</typeparam>
    /// <typeparam name="T2">The type of the second value.</typeparam>
    /// <typeparam name="T3">The type of the third value.</typeparam>
    /// <typeparam name="T4">The type of the fourth value.</typeparam>
    /// <typeparam name="T5">The type of the fifth value.</typeparam>
    /// <typeparam name="T6">The type of the sixth value.</typeparam>
    /// <typeparam name="T7">The type of the seventh value.</typeparam>
    /// <typeparam name="T8">The type of the eighth value.</typeparam>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="value3">The third value.</param>
    /// <param name="value4">The fourth value.</param>
    /// <param name="value5">The fifth value.</param>
    /// <param name="value6">The sixth value.</param>
    /// <param name="value7">The seventh value.</param>
    /// <param name="value8">The eighth value.</param>
    /// <returns>A hash code computed from the values.</returns>
    protected virtual int GetHashCode<T1, T2, T3, T4, T5, T6, T7, T8>(T1? value1, T2? value2, T3? value3, T4? value4, T5? value5, T6? value6, T7? value7, T8? value8)
        => HashCode.Combine(value1, value2, value3, value4, value5, value6, value7, value8);
}
