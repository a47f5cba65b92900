/*
 * A List whose equality ignores order: the counts must match and each item must be found somewhere
 * in the other list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Models;

public class ComparableList<T> : List<T>, IEquatable<ComparableList<T>>
    where T : IEquatable<T>
{
    public ComparableList() { }
    public ComparableList(IEnumerable<T> items) : base(items) { }

    public bool Equals(ComparableList<T>? other)
    {
        if (other == null) return false;
        if (other.Count != Count) return false;

        foreach (var item in this)
        {
            // Only presence is checked, not how often an item occurs, so [a, a, b] equals [a, b,
            // b].
            if (!other.Any(i => i.Equals(item)))
                return false;
        }

        return true;
    }
}
