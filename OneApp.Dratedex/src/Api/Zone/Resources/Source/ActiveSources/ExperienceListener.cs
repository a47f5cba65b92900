/*
 * Represents one listener of an experience by its jid, with an optional links block that supplies
 * the delete relation. BindBnrContext forwards to that block, and BuildDeleteRequest returns null
 * when the block or its delete link is missing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources
{
    public class ExperienceListener : IBnrObject
    {
        [JsonInclude] public string Jid { get; private set; }

        [JsonPropertyName("_links")] [JsonInclude]
        private ExperienceListenerLinks? _links;

        public ExperienceListener(string jid)
        {
            Jid = jid;
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _links?.BindBnrContext(protocolApi, path);
        }

        public BnrRequest<EmptyBody>? BuildDeleteRequest()
        {
            return _links?.GetDeleteRequestBuilder()?.UseDelete().UnwrapResponse(false).Build();
        }
    }
}
