namespace OneApp.Core.Models.Playback.NetRadio;

/// <summary>
/// One group (a location, genre or language) of the net radio browse tree; its id opens the
/// next level.
/// </summary>
public class NetRadioBrowseResult
{
    public string Id { get; set; }
    public string Name { get; set; }
}
