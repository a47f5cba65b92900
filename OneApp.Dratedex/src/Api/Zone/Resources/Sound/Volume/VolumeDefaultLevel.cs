/*
 * Body for a default volume level: the parameterless constructor leaves DefaultLevel null, and the
 * int one sets it for requests.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeDefaultLevel : BnrLinklessObject
{
    public VolumeDefaultLevel()
    {
        DefaultLevel = null;
    }

    public VolumeDefaultLevel(int level)
    {
        DefaultLevel = level;
    }
    public int? DefaultLevel { get; private set; }
}
