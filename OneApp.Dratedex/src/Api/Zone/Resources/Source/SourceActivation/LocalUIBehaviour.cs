/*
 * Lists local UI gestures, each paired with its camelCase wire name through both a JSON attribute
 * and a data-contract EnumMember attribute.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;

public enum LocalUIBehaviour
{
  [JsonPropertyName("longPressSilence")]
  [EnumMember(Value = "longPressSilence")]
  LongPressSilence,

  [JsonPropertyName("doubleTapCycle")]
  [EnumMember(Value = "doubleTapCycle")]
  DoubleTapCycle,

  [JsonPropertyName("longPressJoin")]
  [EnumMember(Value = "longPressJoin")]
  LongPressJoin
}
