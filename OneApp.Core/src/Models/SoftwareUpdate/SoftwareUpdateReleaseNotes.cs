/*
 * Maps a release-notes JSON object to strings; the JSON "content" field fills ReleaseNotes.
 * Version and creation time are left unparsed.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.SoftwareUpdate
{
    public class SoftwareUpdateReleaseNotes
    {
        [JsonPropertyName("officialVersion")]
        public string OfficialVersion
        {
            get;
            set;
        }
        [JsonPropertyName("content")]
        public string ReleaseNotes
        {
            get;
            set;
        }

        [JsonPropertyName("created")]
        public string Created
        {
            get;
            set;
        }
    }
}
