using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models
{
    /// <summary>
    /// Identifies a net radio station by id.
    /// </summary>
    public class NetRadio
    {
        public NetRadio(string stationId)
        {
            StationId = stationId;
        }
        
        [JsonPropertyName("stationId")]
        public string StationId { get; set; }
    }
}
