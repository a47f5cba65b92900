using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

public class LogReportingProfile : BaseProfile
{
    [JsonPropertyName("logReporting")]
    public LogReportingInfo? LogReporting { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        LogReporting?.BindBnrContext(protocolApi, path);
    }
}
