/*
 * Holds the "/relation/create" link of a listener list, filled only by the JSON serializer through
 * a private constructor and a private field. Binding forwards to the link, and
 * GetCreateRequestBuilder returns its builder so ListenerList can attach a POST body.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources
{
    public class ListenerListLinks : IBnrObject
    {
        [JsonPropertyName("/relation/create")]
        [JsonInclude]
        private BnrLink<EmptyBody>? _createLink;

        [JsonConstructor]
        private ListenerListLinks()
        {
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _createLink?.BindParentContext(protocolApi, path);
        }
        
        public Builder<EmptyBody>? GetCreateRequestBuilder()
        {
            return _createLink?.GetRequestBuilder();
        }
    }
}
