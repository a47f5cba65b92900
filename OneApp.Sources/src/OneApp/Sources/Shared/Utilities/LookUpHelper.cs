/*
 * Tracks a set of media ids for fast membership checks; add and remove report true only when the
 * set actually changed, and a null id list is ignored.
 */
using System.Collections.Generic;

namespace OneApp.Sources.Shared.Utilities;

public class LookUpHelper
{
    public LookUpHelper()
    {
        Ids = new HashSet<string>();
    }

    public HashSet<string> Ids { get; private set; }

    public bool DoesIdExist(string id)
    {
        return Ids.Contains(id);
    }

    public void ClearIds()
    {
        Ids.Clear();
    }

    public void AddListOfIds(IEnumerable<string> ids)
    {
        if (ids == null)
        {
            return;
        }

        Ids.UnionWith(ids);
    }

    public bool AddIdToIds(string id)
    {
        return !Ids.Contains(id) && Ids.Add(id);
    }

    public bool RemoveIdFromIds(string id)
    {
        return Ids.Contains(id) && Ids.Remove(id);
    }
}
