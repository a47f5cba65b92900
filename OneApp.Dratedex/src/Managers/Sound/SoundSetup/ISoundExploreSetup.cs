/*
 * Reads sound explore data, possibly null; setting returns a plain Task without a success flag.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public interface ISoundExploreSetup
{
  Task<SoundExplore?> GetSoundExploreAsync();
  Task SetSoundExploreAsync(ToneTouch config);
}
