/*
 * Profile entry for a content provider, holding a profile name, optional version, rank and
 * revision read from JSON; it has nothing to bind.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Profiles
{
    public class ProviderProfile : IBnrObject
    {
        [JsonPropertyName("name")]
        public ContentProfileName Name { get; set; }

        [JsonPropertyName("version")]
        public int? Version { get; set; }

        [JsonPropertyName("rank")]
        public int Rank { get; set; }

        [JsonPropertyName("revision")]
        public int Revision { get; set; }

        /// <summary>
        /// Virtual and empty, so derived profiles with links can override it to bind them.
        /// </summary>
        public virtual void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
        }
    }
}
