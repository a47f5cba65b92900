/*
 * Groups Tidal result pages, exposes all their items as one flattened list, and flags when
 * fetching content failed.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Sources.Tidal.Entities;

namespace OneApp.Sources.Tidal.Api;

public class AppPagingResult<TItem> where TItem : class
{
    public List<TidalPagedResult<TItem>> PagedResults { get; } = [];

    public List<TItem> Items
        => PagedResults.SelectMany(x => x.Items).ToList();

    public bool FailedGettingContent { get; set; }
}
