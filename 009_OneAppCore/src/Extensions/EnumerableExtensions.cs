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
}
