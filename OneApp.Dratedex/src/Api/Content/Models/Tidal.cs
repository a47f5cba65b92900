/*
 * Tidal-specific data for a content item: a nullable numeric id, an availability string, a
 * favorite flag and a type string.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Tidal
    {
        public Tidal(long? id)
        {
            Id = id;
        }

        /// <summary>
        /// The serializer calls this two-argument constructor, passing the JSON "id" and "type"
        /// values, which may be null, straight to the properties.
        /// </summary>
        [JsonConstructor]
        public Tidal(long? id, string? type)
        {
            Id = id;
            Type = type;
        }

        [JsonPropertyName("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Starts as an empty string so it is not null when the JSON leaves it out.
        /// </summary>
        [JsonPropertyName("availability")]
        public string Availability { get; set; } = string.Empty;

        [JsonPropertyName("Favorite")]
        public bool? Favorite { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; } = string.Empty;
    }
}
