using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Home.Trigger;

public class TimerListLinks
{
    [JsonPropertyName("/relation/create")]
    public BnrLink<Timer>? CreateLink { get; set; }
}
