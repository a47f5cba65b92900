namespace OneApp.Utilities.Extensions;

public static class CollectionExtensions
{
    /// <summary>
    /// Makes the list hold the source's items while keeping the instances it already has: items
    /// with no match in the source are removed, source items with no match in the list are
    /// inserted. With reorder the list ends in the source's order; without it the kept items stay
    /// where they are and new ones go in at their source position (or at the end).
    /// </summary>
    public static void Weave<T>(this IList<T> target, IEnumerable<T> source, Func<T, T, bool> isSame, bool reorder = true)
    {
        Weave(target, source, isSame, _ => { }, item => item, reorder);
    }

    /// <summary>
    /// Makes the list match the source: each list item with no match in the source is removed and
    /// handed to onRemove; for each source item with no match in the list, onAdd builds the item
    /// to insert (a null result is left out). The list ends in the source's order.
    /// </summary>
    public static void Weave<TItem, TSource>(this IList<TItem> target, IEnumerable<TSource> source, Func<TItem, TSource, bool> isSame,
        Action<TItem> onRemove, Func<TSource, TItem> onAdd)
    {
        Weave(target, source, isSame, onRemove, onAdd, true);
    }

    private static void Weave<TItem, TSource>(IList<TItem> target, IEnumerable<TSource> source, Func<TItem, TSource, bool> isSame,
        Action<TItem> onRemove, Func<TSource, TItem> onAdd, bool reorder)
    {
        var sourceItems = source.ToList();

        for (var index = target.Count - 1; index >= 0; index--)
        {
            var item = target[index];
            if (!sourceItems.Any(sourceItem => isSame(item, sourceItem)))
            {
                target.RemoveAt(index);
                onRemove(item);
            }
        }

        var position = 0;
        foreach (var sourceItem in sourceItems)
        {
            var existingIndex = IndexOf(target, sourceItem, isSame);
            if (existingIndex < 0)
            {
                var newItem = onAdd(sourceItem);
                if (newItem is null)
                {
                    continue;
                }

                target.Insert(Math.Min(position, target.Count), newItem);
                position++;
            }
            else if (reorder)
            {
                if (existingIndex != position)
                {
                    var item = target[existingIndex];
                    target.RemoveAt(existingIndex);
                    target.Insert(position, item);
                }

                position++;
            }
            else
            {
                position = existingIndex + 1;
            }
        }
    }

    /// <summary>
    /// Hands each list item and its match in the source to update, so the list's instances take
    /// the new values.
    /// </summary>
    public static void Update<T>(this IList<T> target, IEnumerable<T> source, Func<T, T, bool> isSame, Action<T, T> update)
    {
        foreach (var sourceItem in source)
        {
            var index = IndexOf(target, sourceItem, isSame);
            if (index >= 0)
            {
                update(target[index], sourceItem);
            }
        }
    }

    /// <summary>
    /// The value under the key; when there is none, create builds it and it is stored.
    /// </summary>
    public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> create)
    {
        if (!dictionary.TryGetValue(key, out var value))
        {
            value = create(key);
            dictionary[key] = value;
        }

        return value;
    }

    public static void EnqueueMany<T>(this Queue<T> queue, IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            queue.Enqueue(item);
        }
    }

    /// <summary>
    /// The value under the key, or defaultValue when there is none or the key is null.
    /// </summary>
    public static TValue GetOrDefaultValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
    {
        return key is not null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;
    }

    /// <summary>
    /// The value under the key, or defaultValue when there is none.
    /// </summary>
    public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default)
    {
        return dictionary.GetOrDefaultValue(key, defaultValue);
    }

    /// <summary>
    /// The item at the index, or default when the index is outside the list.
    /// </summary>
    public static T? IndexOrDefault<T>(this IReadOnlyList<T> list, int index)
    {
        return index >= 0 && index < list.Count ? list[index] : default;
    }

    private static int IndexOf<TItem, TSource>(IList<TItem> target, TSource sourceItem, Func<TItem, TSource, bool> isSame)
    {
        for (var index = 0; index < target.Count; index++)
        {
            if (isSame(target[index], sourceItem))
            {
                return index;
            }
        }

        return -1;
    }
}
