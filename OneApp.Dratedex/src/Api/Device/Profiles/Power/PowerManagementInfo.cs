using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Power;

public class PowerManagementInfo : IBnrObject
{
    [JsonPropertyName("standby")]
    public Standby? Standby { get; set; }

    [JsonPropertyName("proximitySensor")]
    public ProximitySensor? ProximitySensor { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Standby?.BindBnrContext(protocolApi, path);
        ProximitySensor?.BindBnrContext(protocolApi, path);
    }
}
