/*
 * Maps a JSON object with level, muted and range properties to a level, a mute flag and a Range.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications
{
    public class Headphone
    {
        [JsonPropertyName("level")]
        public int Level { get; set; }

        [JsonPropertyName("muted")]
        public bool Muted { get; set; }

        [JsonPropertyName("range")]
        public Range Range { get; set; }
    }
}
