using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    /// <summary>
    /// Queue options; AllowLocalRendering has no setter, so on deserialization it stays false.
    /// </summary>
    public class PlayQueueOptionsInfo
    {
        [JsonConstructor]
        public PlayQueueOptionsInfo()
        {
        }

        public PlayQueueOptionsInfo(bool allowLocalRendering)
        {
            AllowLocalRendering = allowLocalRendering;
        }

        public bool AllowLocalRendering { get; }
    }
}
