namespace OneApp.Core.Models.Playback;

/// <summary>
/// The dynamic audio parameters of a track; the app names the type but reads none of its members.
/// </summary>
public class DynamicAudioParameters
{
}
