using System.Runtime.CompilerServices;

namespace OneApp.Utilities.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// A sequence holding only the item.
    /// </summary>
    public static IEnumerable<T> ToEnumerable<T>(this T item)
    {
        yield return item;
    }

    /// <summary>
    /// Returns the parameter, or throws <see cref="ArgumentNullException"/> naming it when null.
    /// </summary>
    public static T ThrowIfParameterIsNull<T>(this T parameter, [CallerArgumentExpression(nameof(parameter))] string? parameterName = null)
    {
        if (parameter is null)
        {
            throw new ArgumentNullException(parameterName);
        }

        return parameter;
    }

    /// <summary>
    /// Returns the object, or throws <see cref="InvalidOperationException"/> naming it when null (or with the given message).
    /// </summary>
    public static T ThrowIfObjectIsNull<T>(this T obj, [CallerArgumentExpression(nameof(obj))] string? objectName = null, string? message = null)
    {
        if (obj is null)
        {
            throw new InvalidOperationException(message ?? $"{objectName} is null");
        }

        return obj;
    }

    /// <summary>
    /// Hands the value to the action; used with ?. so the action runs only on a value.
    /// </summary>
    public static void Let<T>(this T value, Action<T> action)
    {
        action(value);
    }
}
