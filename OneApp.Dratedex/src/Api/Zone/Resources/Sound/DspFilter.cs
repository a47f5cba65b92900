/*
 * Represents one DSP filter as deserialized from the list payload: its name, on/off state, id,
 * category and relation links. BindBnrContext has to run before BuildActivateRequest, because it
 * rewrites and binds the links that the activate request is built from.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public class DspFilter : IBnrObject
    {
        private const string _relationPath = "/relation/activate";

        /// A user-friendly name
        [JsonPropertyName("friendlyName")]
        [JsonInclude]
        public string? FriendlyName { get; protected set; }
        
        /// Whether the DSP filter is currently ON/OFF
        [JsonPropertyName("active")]
        [JsonInclude]
        public bool Active { get; protected set; }
        
        /// A unique identifier
        [JsonPropertyName("id")]
        [JsonInclude]
        public string Id { get; private set; } = null!;

        [JsonPropertyName("category")]
        [JsonInclude]
        public string Category { get; private set; } = null!;

        [JsonPropertyName("_links")]
        [JsonInclude]
        public Dictionary<string, BnrLink<EmptyBody>> Links { get; private set; } = null!;

        public DspFilter()
        {
        }

        /// <summary>
        /// Every "/DspFilterList" substring is removed from each link path before binding, so
        /// "/x/DspFilterList/f1" becomes "/x/f1". The replace changes the stored link, and a second
        /// call finds nothing left to remove.
        /// </summary>
        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (Links is not null)
            {
                foreach (var link in Links.Values)
                {
                    link.Path = link.Path.Replace("/DspFilterList", string.Empty);
                    link.BindParentContext(protocolApi, path);
                }
            }
        }

        /// <summary>
        /// Sends an empty POST through the "/relation/activate" link; null when Links is null or
        /// has no such entry.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildActivateRequest()
        {
            BnrLink<EmptyBody>? activateLink = null;
            if (Links?.TryGetValue(_relationPath, out activateLink) == true)
            {
                return activateLink?.GetRequestBuilder()?.UsePost(new EmptyBody()).UnwrapResponse(false).Build();
            }

            return null;
        }
    }
}
