/*
 * Primary-experience activation settings: the activation strategy and the local UI behaviour.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;

public class SourceActivationExperience
{
    [JsonPropertyName("activationStrategy")]
    public ActivationStrategy ActivationStrategy { get; set; }

    [JsonPropertyName("localUIBehaviour")]
    public LocalUIBehaviour LocalUIBehaviour { get; set; }
}
