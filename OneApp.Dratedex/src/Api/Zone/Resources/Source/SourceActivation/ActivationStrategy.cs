/*
 * Names the single activation strategy, giving it the lowercase wire name "automatic" in two
 * attribute forms.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;

public enum ActivationStrategy
{
  [JsonPropertyName("automatic")]
  [EnumMember(Value = "automatic")]
  Automatic
}
