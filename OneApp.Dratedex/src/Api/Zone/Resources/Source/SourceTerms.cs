/*
 * Records the user's answer to a source's terms: undecided, accepted or declined, plus Unknown.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public enum SourceTerms
{
  /// <summary>
  /// Unknown is value zero and has no wire name, unlike the three answers below.
  /// </summary>
  Unknown,

  [JsonPropertyName("undecided")]
  [EnumMember(Value = "undecided")]
  Undecided,

  [JsonPropertyName("accepted")]
  [EnumMember(Value = "accepted")]
  Accepted,

  [JsonPropertyName("declined")]
  [EnumMember(Value = "declined")]
  Declined
}
