/*
 * Internal stand kinds with camelCase JSON names; None is zero, the default.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand;

internal enum StandType
{
  [JsonStringEnumMemberName("none")]
  None,

  [JsonStringEnumMemberName("wallBracket")]
  WallBracket,

  [JsonStringEnumMemberName("planetStand")]
  PlanetStand,

  [JsonStringEnumMemberName("floorStand")]
  FloorStand
}
