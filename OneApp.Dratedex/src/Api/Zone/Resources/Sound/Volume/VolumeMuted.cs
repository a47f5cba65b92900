/*
 * Mute flag body: null from the empty constructor, set by the bool constructor for PUT requests.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeMuted : BnrLinklessObject
{
    public VolumeMuted()
    {
        Muted = null;
    }

    public VolumeMuted(bool muted)
    {
        Muted = muted;
    }
    public bool? Muted { get; set; }
}
