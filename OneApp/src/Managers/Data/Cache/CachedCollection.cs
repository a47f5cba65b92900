/*
 * A file-backed cache holding a collection, with an Add that calls Remove(items, item) first, then
 * appends the item and saves the whole collection again through Set.
 */
using System.Collections.Generic;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Managers.Data.Cache;

public partial class CachedCollection<T, TP> : Cache<TP>
    where T : class, System.IEquatable<T>
    where TP : class, ICollection<T>
{
    #region Constructors

    public CachedCollection(IStorageService storage, string? key = null)
        : base(storage, key)
    {
    }

    #endregion

    #region Iteration

    public void Add(T item)
    {
        var items = Get();
        // If nothing is cached, Add does nothing and does not create a collection.
        if (items != null)
        {
            Remove(items, item);
            items.Add(item);
            Set(items);
        }
    }

    #endregion
}
