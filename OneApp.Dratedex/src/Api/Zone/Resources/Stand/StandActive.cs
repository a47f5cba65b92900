/*
 * Deserializes the "active" number of a stand response; the parameterless constructor lets
 * System.Text.Json create it.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand
{
    public class StandActive
    {
        public StandActive()
        {

        }

        [JsonPropertyName("active")]
        public int Active { get; set; }
    }
}
