/*
 * Holds the "/relation/delete" link of a listener, which JSON fills through the private field and
 * the internal JsonConstructor. Binding forwards to the link, and GetDeleteRequestBuilder hands
 * out its builder so the caller picks the HTTP method.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources
{
    public class ExperienceListenerLinks : IBnrObject
    {
        [JsonPropertyName("/relation/delete")] [JsonInclude] private BnrLink<EmptyBody>? _deleteLink;

        [JsonConstructor]
        internal ExperienceListenerLinks()
        {
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _deleteLink?.BindParentContext(protocolApi, path);
        }

        public Builder<EmptyBody>? GetDeleteRequestBuilder()
        {
            return _deleteLink?.GetRequestBuilder();
        }
    }
}
