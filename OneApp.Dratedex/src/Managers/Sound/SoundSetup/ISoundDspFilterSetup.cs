/*
 * Lists DSP filters, possibly null, and activates a chosen filter, returning success.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public interface ISoundDspFilterSetup
{
  Task<DspFilterList?> GetSoundDspFiltersAsync();

  Task<bool> SetActiveDspfilterAsync(DspFilter dspFilter);
}
