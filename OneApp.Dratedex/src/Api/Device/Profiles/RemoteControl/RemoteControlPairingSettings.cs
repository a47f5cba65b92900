using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.RemoteControl;

/// <summary>
/// Whether the product is open for pairing a new remote control.
/// </summary>
public class RemoteControlPairingSettings : IBnrObject
{
    private const string WrapperKey = "settings";

    [JsonPropertyName("pairingMode")]
    public bool PairingMode { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<EmptyBody>? BuildModifyRequest(bool pairingMode)
    {
        var body = new Wrapper<RemoteControlPairingSettings>(new RemoteControlPairingSettings { PairingMode = pairingMode }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
