/*
 * Carries seven float tone touch parameters and an enabled flag, each mapped to a fixed JSON name.
 * The casing is mixed: the "G" names are capitalized while "k5" and "k6" are lower case.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public class ToneTouch : IBnrObject
    {
        [JsonPropertyName("Gx1")]
        public float Gx1 { get; set; }
        [JsonPropertyName("Gx2")]
        public float Gx2 { get; set; }
        [JsonPropertyName("Gy1")]
        public float Gy1 { get; set; }
        [JsonPropertyName("Gy2")]
        public float Gy2 { get; set; }
        [JsonPropertyName("Gz")]
        public float Gz { get; set; }
        [JsonPropertyName("k5")]
        public float K5 { get; set; }
        [JsonPropertyName("k6")]
        public float K6 { get; set; }
        [JsonPropertyName("enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Empty because this object has no links to bind; it exists to satisfy IBnrObject.
        /// </summary>
        public void BindBnrContext(BnrProtocolApi product, string path)
        {
        }
    }
}
