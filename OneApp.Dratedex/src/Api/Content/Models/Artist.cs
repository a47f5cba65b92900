/*
 * Artist model read from JSON by name, normalized name, image and a "_links" object.
 * BindBnrContext forwards the protocol API and path to those links; with no links it does nothing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.Artists;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Artist : PlayableContent
    {
        /// <summary>
        /// Marked as the constructor the JSON serializer must use, so deserialized artists start
        /// empty and get their values from the setters.
        /// </summary>
        [JsonConstructor]
        public Artist()
        {
        }

        protected Artist(
            string id, 
            string name, 
            string nameNormalized, 
            BnrImage bnrImage, 
            ArtistLinks links)
            : base(id)
        {
            Name = name;
            NameNormalized = nameNormalized;
            BnrImage = bnrImage;
            Links = links;
        }

        /// <summary>
        /// Public and settable, unlike the private links on Album, so callers can read or replace
        /// it directly.
        /// </summary>
        [JsonPropertyName("_links")]
        public ArtistLinks Links { get; set; }
        
        [JsonPropertyName("name")]
        public string Name { get; set; }
        
        [JsonPropertyName("nameNormalized")]
        public string NameNormalized { get; set; }
        
        [JsonPropertyName("image")]
        public BnrImage? BnrImage { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Unknown;
        }

        /// <summary>
        /// The null-conditional call lets artists without links pass through binding.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindParentContext(protocolApi, path);
        }
    }
}
