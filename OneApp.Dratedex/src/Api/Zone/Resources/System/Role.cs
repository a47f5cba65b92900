/*
 * Product roles in an integrated setup, with wire names and an Unknown default.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.System;

public enum Role
{
  Unknown,

  [JsonPropertyName("none")]
  [EnumMember(Value = "none")]
  None,

  [JsonPropertyName("integratedMaster")]
  [EnumMember(Value = "integratedMaster")]
  IntegratedMaster,

  [JsonPropertyName("integratedSlave")]
  [EnumMember(Value = "integratedSlave")]
  IntegratedSlave,

  /// <summary>
  /// Follower shares IntegratedSlave's value, so the two compare equal, and turning that value back
  /// into a name may give either.
  /// </summary>
  Follower = IntegratedSlave
}
