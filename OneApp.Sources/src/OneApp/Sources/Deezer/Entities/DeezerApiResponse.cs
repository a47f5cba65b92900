using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

/// <summary>
/// A list reply: one page of items, with the absolute URL of the next page when there is one.
/// </summary>
public class DeezerApiResponse<T>
{
    [JsonPropertyName("data")]
    public List<T> Data { get; set; } = new();

    [JsonPropertyName("total")]
    public int? Total { get; set; }

    [JsonPropertyName("next")]
    public string Next { get; set; }
}
