using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// One timer (alarm) of the product: the time of day as "HH:mm", the days it recurs on and the
/// action it runs; changed and removed through its own links.
/// </summary>
public class Timer : IBnrObject
{
    private const string WrapperKey = "timer";

    [JsonPropertyName("id")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Id { get; set; }

    [JsonPropertyName("friendlyName")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? FriendlyName { get; set; }

    [JsonPropertyName("time")]
    public string? Time { get; set; }

    [JsonPropertyName("recurring")]
    public List<Day>? Recurring { get; set; }

    [JsonPropertyName("active")]
    public ActiveState Active { get; set; }

    [JsonPropertyName("persistent")]
    public PersistentState Persistent { get; set; }

    [JsonPropertyName("actionValue")]
    [JsonConverter(typeof(ActionValueConverter))]
    public IActionValue? ActionValue { get; set; }

    [JsonPropertyName("_links")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public BnrModifyDeleteLinks<Timer>? Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Sends the new time, days and action; the name, state and persistence stay as they are.
    /// Returns null when the timer has no modify link.
    /// </summary>
    public BnrRequest<Timer>? BuildModifyRequest(string time, List<Day> recurring, IActionValue actionValue)
    {
        var timer = new Timer
        {
            FriendlyName = FriendlyName,
            Time = time,
            Recurring = recurring,
            ActionValue = actionValue,
            Active = Active,
            Persistent = Persistent
        };
        return Links?.GetModifyRequestBuilder()?.UsePutWrapped(timer, WrapperKey).UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Returns null when the timer has no delete link.
    /// </summary>
    public BnrRequest<Timer>? BuildDeleteRequest() => Links?.GetDeleteRequestBuilder()?.UseDelete().UnwrapResponse(false).Build();
}
