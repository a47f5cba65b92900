/*
 * PUT body that carries the sound-wall configuration as one already-stringified value under the
 * soundwallConfiguration key.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

internal class SoundWallConfigurationData
{
    [JsonPropertyName("soundwallConfiguration")]
    public string SoundWallConfiguration { get; set; }
}
