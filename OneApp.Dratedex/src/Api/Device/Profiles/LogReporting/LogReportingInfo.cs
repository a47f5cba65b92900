using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

public class LogReportingInfo : IBnrObject
{
    [JsonPropertyName("automaticAnonymousLogReporting")]
    public LogToggle? AutomaticAnonymousLogReporting { get; set; }

    [JsonPropertyName("debugLogging")]
    public LogToggle? DebugLogging { get; set; }

    [JsonPropertyName("manualLogReporting")]
    public ManualLogReporting? ManualLogReporting { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        AutomaticAnonymousLogReporting?.BindBnrContext(protocolApi, path);
        DebugLogging?.BindBnrContext(protocolApi, path);
        ManualLogReporting?.BindBnrContext(protocolApi, path);
    }
}
