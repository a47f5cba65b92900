/*
 * Channel model holding only an id, through the base type, and a name; it has no links, so binding
 * it has no effect.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Channel : PlayableContent
    {
        public Channel()
        {
        }

        protected Channel(string id, string name)
            : base(id)
        {
            Name = name;
        }
        
        [JsonPropertyName("name")]
        public string Name { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Unknown;
        }

        /// <summary>
        /// Left empty because a channel has no links or nested objects to bind.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
        }
    }
}
