/*
 * Deezer-specific data attached to a track, holding a numeric id, an availability string, a
 * favorite flag and a type string as read from JSON.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Deezer
    {
        /// <summary>
        /// Used by the serializer, so the id stays null unless the payload sets it.
        /// </summary>
        [JsonConstructor]
        public Deezer()
        {
        }

        public Deezer(long id)
        {
            Id = id;
        }

        public Deezer(long id, string type)
        {
            Id = id;
            Type = type;
        }

        /// <summary>
        /// Nullable even though both constructors that take an id set it, because the parameterless
        /// one leaves it null.
        /// </summary>
        [JsonPropertyName("id")]
        public long? Id { get; set; }

        [JsonPropertyName("availability")]
        public string Availability { get; set; }

        [JsonPropertyName("Favorite")]
        public bool? Favorite { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }
    }
}
