using System.Collections.Generic;
using System.Linq;

namespace OneApp.Managers.Data.Cache;

public partial class CachedCollection<T, TP>
{
    #region Removal

    /// <summary>
    /// Does nothing when nothing is cached yet. Removes every item equal to the given one and
    /// stores the collection again.
    /// </summary>
    public void Remove(T item)
    {
        var items = Get();
        if (items != null)
        {
            Remove(items, item);
            Set(items);
        }
    }

    private static void Remove(TP items, T item)
    {
        foreach (var equalItem in items.Where(x => x.Equals(item)).ToList())
        {
            items.Remove(equalItem);
        }
    }

    #endregion
}
