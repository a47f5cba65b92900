/*
 * Stand setup details from the stand list: stand type, whether it is configured, distance to the
 * wall, and hinging.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand
{
    internal class StandSetup
    {
        [JsonPropertyName("standType")]
        public StandType StandType { get; set; }

        [JsonPropertyName("configured")]
        public bool Configured { get; set; }

        [JsonPropertyName("distanceToWall")]
        public float DistanceToWall { get; set; }

        [JsonPropertyName("hinging")]
        public string? Hinging { get; set; }
    }
}
