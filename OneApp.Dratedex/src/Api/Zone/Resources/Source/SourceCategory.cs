/*
 * Groups sources into four wire-named categories, with an unattributed Unknown fallback.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public enum SourceCategory
{
  /// <summary>
  /// Unknown is value zero, so an unset category defaults to it.
  /// </summary>
  Unknown,

  [JsonPropertyName("TV")]
  [EnumMember(Value = "TV")]
  Tv,

  [JsonPropertyName("RADIO")]
  [EnumMember(Value = "RADIO")]
  Radio,

  [JsonPropertyName("MUSIC")]
  [EnumMember(Value = "MUSIC")]
  Music,

  [JsonPropertyName("MEDIA")]
  [EnumMember(Value = "MEDIA")]
  Media
}
