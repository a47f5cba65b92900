using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.RemoteControl;

public class RemoteControlPairingProfile : BaseProfile
{
    [JsonPropertyName("remoteControlPairing")]
    public RemoteControlPairing? RemoteControlPairing { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        RemoteControlPairing?.BindBnrContext(protocolApi, path);
    }
}
