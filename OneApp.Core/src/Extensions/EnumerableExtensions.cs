using System.Collections.ObjectModel;

namespace OneApp.Core.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// Runs the action on each item of the sequence, in order.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }

    /// <summary>
    /// Copies the sequence, in order, into a new observable collection.
    /// </summary>
    public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
    {
        return new ObservableCollection<T>(source);
    }

    /// <summary>
    /// True when the sequence is null or holds no items.
    /// </summary>
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
    {
        return source == null || !source.Any();
    }
}
