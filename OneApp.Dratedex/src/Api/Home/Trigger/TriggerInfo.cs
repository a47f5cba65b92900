using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Home.Trigger;

public class TriggerInfo : IBnrObject
{
    [JsonPropertyName("timerList")]
    public TimerListRef? TimerList { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        TimerList?.BindBnrContext(protocolApi, path);
    }
}
