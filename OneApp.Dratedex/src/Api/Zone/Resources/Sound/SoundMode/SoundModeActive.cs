/*
 * Carries the active sound mode id as an int, both as the GET response and as the PUT body; it
 * derives from BnrLinklessObject rather than binding links itself.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

public class SoundModeActive : BnrLinklessObject
{
    public SoundModeActive(int active)
    {
        this.Active = active;
    }

    public int Active { get; private set; }
}
