/*
 * Reads the product's sound adjustment, possibly null, and writes one, returning success.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public interface ISoundAdjustmentSetup
{
  Task<Adjustment?> GetSoundAdjustmentAsync();

  Task<bool> SetSoundAdjustmentAsync(Adjustment adjustment);
}
