// Stand-in for Plugin.MediaManager (not served): a shuffle that a key repeats and undoes.
namespace MediaManager;

public static class CollectionExtensions
{
    /// <summary>Reorders the list by swaps drawn from the key; the same key gives the same order.</summary>
    public static void Shuffle<T>(this IList<T> list, int key)
    {
        var swaps = GetSwaps(list.Count, key);
        for (var i = 0; i < swaps.Length; i++)
        {
            Swap(list, list.Count - 1 - i, swaps[i]);
        }
    }

    /// <summary>Undoes Shuffle with the same key, by doing its swaps backwards.</summary>
    public static void DeShuffle<T>(this IList<T> list, int key)
    {
        var swaps = GetSwaps(list.Count, key);
        for (var i = swaps.Length - 1; i >= 0; i--)
        {
            Swap(list, list.Count - 1 - i, swaps[i]);
        }
    }

    /// <summary>Fisher-Yates: the n-th swap exchanges position count-1-n with one at or below it.</summary>
    private static int[] GetSwaps(int count, int key)
    {
        var random = new Random(key);
        var swaps = new int[Math.Max(0, count - 1)];
        for (var i = 0; i < swaps.Length; i++)
        {
            swaps[i] = random.Next(0, count - i);
        }

        return swaps;
    }

    private static void Swap<T>(IList<T> list, int first, int second)
    {
        if (first == second) return;
        (list[first], list[second]) = (list[second], list[first]);
    }
}
