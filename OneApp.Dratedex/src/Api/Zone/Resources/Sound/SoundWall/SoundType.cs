using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

/// <summary>
/// The test tone a sound-wall speaker plays: pink noise to find the speaker, or a sweep. The wire
/// names are not in the code; they are derived from the member names.
/// </summary>
public enum SoundType
{
    [JsonPropertyName("pink")]
    [EnumMember(Value = "pink")]
    Pink,

    [JsonPropertyName("sweep")]
    [EnumMember(Value = "sweep")]
    Sweep
}
