/*
 * Station model holding a name and an image beside the id from its base type. It has no links, so
 * BindBnrContext has nothing to bind, and the provider is always Unknown.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Station : PlayableContent
    {
        public Station()
        {
        }

        /// <summary>
        /// For derived types building a station in code; it sets the id through the base
        /// constructor and then fills the name and image.
        /// </summary>
        protected Station(string id, string name, BnrImage bnrImage)
            : base(id)
        {
            Name = name;
            BnrImage = bnrImage;
        }

        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [JsonPropertyName("image")]
        public BnrImage? BnrImage { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Unknown;
        }

        /// <summary>
        /// Empty because a station carries no links to bind.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
        }
    }
}
