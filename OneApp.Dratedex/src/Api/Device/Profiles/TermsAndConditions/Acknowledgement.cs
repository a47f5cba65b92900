using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;

/// <summary>
/// Whether the user accepted the terms and conditions on the product.
/// </summary>
public class Acknowledgement : IBnrObject
{
    private const string WrapperKey = "acknowledgement";

    [JsonPropertyName("state")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<AcknowledgementState>))]
    public AcknowledgementState State { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(AcknowledgementState state)
    {
        var body = new Wrapper<Acknowledgement>(new Acknowledgement { State = state }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
