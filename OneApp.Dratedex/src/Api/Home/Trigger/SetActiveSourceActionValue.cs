using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// Makes the given source active; the alarm buzzer is the "alarm:{jid}" source.
/// </summary>
public class SetActiveSourceActionValue : IActionValue
{
    [JsonConstructor]
    public SetActiveSourceActionValue()
    {
    }

    public SetActiveSourceActionValue(string sourceId)
    {
        SourceId = sourceId;
    }

    [JsonIgnore]
    public ActionType ActionType => ActionType.SetActiveSource;

    [JsonPropertyName("sourceId")]
    public string? SourceId { get; set; }
}
