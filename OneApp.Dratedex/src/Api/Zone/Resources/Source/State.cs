/*
 * Lists playback states with lowercase wire names; Unknown, with no attribute, is the zero
 * default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public enum State
{
  Unknown,

  [JsonPropertyName("play")]
  [EnumMember(Value = "play")]
  Play,

  [JsonPropertyName("pause")]
  [EnumMember(Value = "pause")]
  Pause,

  [JsonPropertyName("stop")]
  [EnumMember(Value = "stop")]
  Stop,

  /// <summary>
  /// "wind" and "rewind" are separate states with separate values.
  /// </summary>
  [JsonPropertyName("wind")]
  [EnumMember(Value = "wind")]
  Wind,

  [JsonPropertyName("rewind")]
  [EnumMember(Value = "rewind")]
  Rewind,

  [JsonPropertyName("preparing")]
  [EnumMember(Value = "preparing")]
  Preparing
}
