/*
 * Holds the delete, modify and reset relations of a speaker group, read from keys such as
 * /relation/delete. BindBnrContext binds each link present with the same context. Each getter
 * returns a builder for its link, or null when the device sent no such relation, and the caller
 * picks the HTTP verb.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class SpeakerGroupLinks : IBnrObject
{
    [JsonPropertyName("/relation/delete")]
    public BnrLink<SpeakerGroup> _deleteLink { get; set; }

    [JsonPropertyName("/relation/modify")]
    public BnrLink<SpeakerGroup> _modifyLink { get; set; }

    [JsonPropertyName("/relation/reset")]
    public BnrLink<EmptyBody> _resetLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _deleteLink?.BindParentContext(protocolApi, path);
        _modifyLink?.BindParentContext(protocolApi, path);
        _resetLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Delete and modify builders are typed to SpeakerGroup, while the reset builder expects an
    /// empty body.
    /// </summary>
    public Builder<SpeakerGroup> GetDeleteRequestBuilder()
    {
        return _deleteLink?.GetRequestBuilder();
    }

    public Builder<SpeakerGroup> GetModifyRequestBuilder()
    {
        return _modifyLink?.GetRequestBuilder();
    }

    public Builder<EmptyBody> GetResetRequestBuilder()
    {
        return _resetLink?.GetRequestBuilder();
    }
}
