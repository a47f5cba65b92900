/*
 * DLNA source data for a track: an id and a URL, both set by its only constructor.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Dlna
    {
        /// <summary>
        /// The only constructor; the serializer binds the "id" and "url" properties to these
        /// parameters by name.
        /// </summary>
        public Dlna(string id, string url)
        {
            Id = id;
            Url = url;
        }
        
        [JsonPropertyName("id")]
        public string Id { get; set; }
        
        [JsonPropertyName("url")]
        public string Url { get; set; }
    }
}
