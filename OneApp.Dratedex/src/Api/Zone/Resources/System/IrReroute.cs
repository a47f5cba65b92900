/*
 * Lists IR rerouting modes with wire names; light and control can be combined.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.System;

public enum IrReroute
{
  /// <summary>
  /// Unknown is the zero default and has no wire name, while None maps to the real value "none".
  /// </summary>
  Unknown,

  [JsonPropertyName("none")]
  [EnumMember(Value = "none")]
  None,

  [JsonPropertyName("light")]
  [EnumMember(Value = "light")]
  Light,

  [JsonPropertyName("control")]
  [EnumMember(Value = "control")]
  Control,

  [JsonPropertyName("lightAndControl")]
  [EnumMember(Value = "lightAndControl")]
  LightAndControl
}
