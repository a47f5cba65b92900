using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// One page of a list reply: the items from Offset on, at most Limit, out of TotalNumberOfItems.
/// </summary>
public class TidalPagedResult<T>
{
    [JsonPropertyName("limit")]
    public int Limit { get; set; }

    [JsonPropertyName("offset")]
    public int Offset { get; set; }

    [JsonPropertyName("totalNumberOfItems")]
    public int TotalNumberOfItems { get; set; }

    [JsonPropertyName("items")]
    public List<T> Items { get; set; } = new();
}
