using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    /// <summary>
    /// Queue options; AllowLocalRendering is read from the device's payload and sent as given.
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

        public bool AllowLocalRendering { get; set; }
    }
}
