using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.RemoteControl;

/// <summary>
/// The paired remote controls and the pairing settings.
/// </summary>
public class RemoteControlPairing : IBnrObject
{
    [JsonPropertyName("paired")]
    public List<PairedRemoteControl>? Paired { get; set; }

    [JsonPropertyName("settings")]
    public RemoteControlPairingSettings? Settings { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Paired?.ForEach(p => p?.BindBnrContext(protocolApi, path));
        Settings?.BindBnrContext(protocolApi, path);
    }
}
