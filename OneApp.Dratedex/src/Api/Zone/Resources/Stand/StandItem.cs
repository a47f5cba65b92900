/*
 * Models one stand entry read from JSON: its id, digit, friendly name, type and links. The private
 * setters are filled because of JsonInclude, and binding passes the protocol context on to the
 * links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand
{
    public class StandItem : IBnrObject
    {
        public StandItem() { }

        [JsonPropertyName("id")]
        [JsonInclude]
        public int Id { get; private set; }

        [JsonPropertyName("digit")]
        [JsonInclude]
        public int Digit { get; private set; }

        [JsonPropertyName("friendlyName")]
        [JsonInclude]
        public string? FriendlyName { get; private set; }

        [JsonPropertyName("type")]
        [JsonInclude]
        public StandItemType ItemType { get; private set; }

        [JsonPropertyName("_links")]
        [JsonInclude]
        public StandItemLinks? Links { get; private set; }

        /// <summary>
        /// Only the links need the protocol context. When "_links" is absent, nothing is bound.
        /// </summary>
        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindBnrContext(protocolApi, path);
        }

    }
}
