using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// The product's timers (alarms), with the link that creates a new one.
/// </summary>
public class TimerList : IBnrObject
{
    private const string WrapperKey = "timer";

    [JsonPropertyName("list")]
    public List<Timer>? Timers { get; set; }

    [JsonPropertyName("_links")]
    public TimerListLinks? Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.CreateLink?.BindParentContext(protocolApi, path);
        Timers?.ForEach(x => x.BindBnrContext(protocolApi, path));
    }

    /// <summary>
    /// Returns null when the product gave no create link. New timers are active and persistent.
    /// </summary>
    public BnrRequest<Timer>? BuildCreateRequest(string friendlyName, string time, List<Day> recurring, IActionValue actionValue)
    {
        var timer = new Timer
        {
            FriendlyName = friendlyName,
            Time = time,
            Recurring = recurring,
            ActionValue = actionValue,
            Active = ActiveState.Active,
            Persistent = PersistentState.Yes
        };
        return Links?.CreateLink?.GetRequestBuilder()?.UsePostWrapped(timer, WrapperKey).UnwrapResponse(false).Build();
    }
}
