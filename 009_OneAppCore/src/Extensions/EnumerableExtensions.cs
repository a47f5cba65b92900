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
}
