/*
 * Represents the listeners of an experience together with capabilities and a create link, all
 * filled from JSON into private fields. BindBnrContext binds each listener and the links block to
 * the same protocol API and path. After that, BuildCreateRequest can POST a new
 * ExperienceListener.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources
{
    public class ListenerList : IBnrObject
    {
        [JsonPropertyName("listener")] [JsonInclude]
        private List<ExperienceListener>? _listeners;

        [JsonPropertyName("_capabilities")] [JsonInclude]
        private BnrCapabilities? _capabilities;

        [JsonPropertyName("_links")] [JsonInclude]
        private ListenerListLinks? _links;

        /// <summary>
        /// Reads the enumerated values allowed for "listener.jid"; null when no capabilities came
        /// back.
        /// </summary>
        public List<string>? GetLinkableListenerIds()
        {
            return _capabilities?.GetAvailableEnumeratedValues("listener.jid");
        }

        /// <summary>
        /// Builds a new list of jids on each call; null when no listener array was received, and
        /// empty when the array was empty.
        /// </summary>
        public List<string>? GetListeners()
        {
            return _listeners?.Select(l => l.Jid).ToList();
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (_listeners is not null) foreach (var listener in _listeners) listener.BindBnrContext(protocolApi, path);
            _links?.BindBnrContext(protocolApi, path);
        }

        public BnrRequest<EmptyBody>? BuildCreateRequest(string jid)
        {
            return _links?.GetCreateRequestBuilder()?.UsePost(new ExperienceListener(jid)).UnwrapResponse(false)
                .Build();
        }
    }
}
