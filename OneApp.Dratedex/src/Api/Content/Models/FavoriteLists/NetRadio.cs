/*
 * Net radio entry as read from JSON, holding only its name.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.FavoriteLists;

public class NetRadio
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
}
