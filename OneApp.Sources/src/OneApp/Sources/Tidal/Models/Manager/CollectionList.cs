using System.Collections.Generic;
using System.Linq;
using OneApp.Sources.Shared.Models;

namespace OneApp.Sources.Tidal.Models.Manager;

/// <summary>
/// HasLoaded is derived from Items, so a list that loaded but came back empty still reads as not
/// loaded.
/// </summary>
public class CollectionList<TItem>(MediaDataTypesEnum mediaDataType)
{
    /// <summary>
    /// List of items of a same type
    /// </summary>
    public List<TItem> Items { get; set; } = [];

    /// <summary>
    /// Got the dataType of this collectionList
    /// </summary>
    public MediaDataTypesEnum MediaDataType { get; } = mediaDataType;

    /// <summary>
    /// Has this list loaded
    /// </summary>
    public bool HasLoaded => Items.Any();
}
