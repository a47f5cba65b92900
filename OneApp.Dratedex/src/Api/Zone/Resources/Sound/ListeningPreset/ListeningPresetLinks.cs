/*
 * Keeps a listening preset's modify and move links in private fields that JSON fills through
 * JsonInclude, and exposes only request builders for them. BindBnrContext binds both links to the
 * given context and path. Each builder getter returns null when its link was absent from the JSON.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset
{
    public class ListeningPresetLinks : IBnrObject
    {
        [JsonPropertyName("/relation/modify")]
        [JsonInclude]
        private BnrLink<ListeningPreset> _modifyLink;

        [JsonPropertyName("/relation/move")]
        [JsonInclude]
        private BnrLink<EmptyBody> _moveLink;

        [JsonConstructor]
        private ListeningPresetLinks()
        {
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _modifyLink?.BindParentContext(protocolApi, path);
            _moveLink?.BindParentContext(protocolApi, path);
        }

        public Builder<ListeningPreset> GetModifyRequestBuilder() =>
            _modifyLink?.GetRequestBuilder();

        public Builder<EmptyBody> GetMoveRequestBuilder() =>
            _moveLink?.GetRequestBuilder();
    }
}
