using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

/// <summary>
/// Body for reading and writing a volume level. Level starts null when it is built for
/// deserialization.
/// </summary>
public class VolumeLevel : BnrLinklessObject
{
    public VolumeLevel()
    {
        Level = null;
    }

    public VolumeLevel(int level)
    {
        Level = level;
    }
    [JsonInclude]
    public int? Level { get; private set; }
}
