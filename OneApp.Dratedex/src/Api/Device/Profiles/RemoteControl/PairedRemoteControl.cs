using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.RemoteControl;

/// <summary>
/// A Bluetooth remote control paired with the product; it is unpaired through its delete link.
/// </summary>
public class PairedRemoteControl : IBnrObject
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("deviceAddress")]
    public string? DeviceAddress { get; set; }

    [JsonPropertyName("deviceName")]
    public string? DeviceName { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyDeleteLinks<EmptyBody>? Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no delete link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildDeleteRequest()
    {
        return Links?.GetDeleteRequestBuilder()?.UnwrapResponse(false).UseDelete().Build();
    }
}
