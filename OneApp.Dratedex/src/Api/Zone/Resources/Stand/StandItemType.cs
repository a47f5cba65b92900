/*
 * Types of stored stand items, each with wire names in two attribute forms.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand;

public enum StandItemType
{
  /// <summary>
  /// The two attributes disagree: JSON uses "wallstartUpBracket" while EnumMember uses "startUp",
  /// so the wire name depends on the serializer in use. StartUp is also the zero default here.
  /// </summary>
  [JsonPropertyName("wallstartUpBracket")]
  [EnumMember(Value = "startUp")]
  StartUp,

  [JsonPropertyName("standby")]
  [EnumMember(Value = "standby")]
  Standby,

  [JsonPropertyName("userDefined")]
  [EnumMember(Value = "userDefined")]
  UserDefined,

  [JsonPropertyName("snapshot")]
  [EnumMember(Value = "snapshot")]
  Snapshot
}
